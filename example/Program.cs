using System;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Does the engine's part: loads the menu scene, then reads typed commands, one a line, until
	/// the input ends or the game quits.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length == 2 && args[0] == "--seed") UnityEngine.Random.InitState(int.Parse(args[1]));
			Commands.Start();
			string line;
			while (!Engine.quit && (line = Console.ReadLine()) != null) Commands.Run(line);
			return 0;
		}
	}
}

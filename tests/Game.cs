using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

// The engine stand-in is one program-wide state, as the engine is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the example program with its own data folder; commands go in as typed.
/// </summary>
public sealed class Game : IDisposable
{
	public readonly StringWriter Log = new StringWriter();
	public readonly string Data = Path.Combine(Path.GetTempPath(), "antgame-" + Guid.NewGuid().ToString("N"));

	public Game()
	{
		Directory.CreateDirectory(Data);
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Data);
		Debug.output = Log;
		UnityEngine.Random.InitState(7);
		Commands.Start();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public string Run(params string[] lines)
	{
		int start = Log.GetStringBuilder().Length;
		foreach (string line in lines) Commands.Run(line);
		return Log.ToString().Substring(start);
	}

	public GameObject Obj(string name)
	{
		return GameObject.Find(name) ?? Engine.All.FirstOrDefault(o => o.name == name);
	}

	public T Get<T>(string name) where T : class { return Obj(name).GetComponent<T>(); }

	/// <summary>The direct child of that name, such as what an ant or the player carries.</summary>
	public static Transform Child(GameObject parent, string name)
	{
		return parent.transform.Cast<Transform>().FirstOrDefault(t => t.name == name);
	}

	public string Save { get { return Path.Combine(Data, "savegame"); } }

	/// <summary>From the menu into the colony scene, with no colony generated yet.</summary>
	public void Colony()
	{
		Run("click Loader colonysmall", "wait 1.1");
		Assert.Equal("antterrain", Engine.activeScene);
	}

	/// <summary>A new colony of the small size, of carpenter ants.</summary>
	public void NewColony()
	{
		Colony();
		Run("click Selector setcamponotusant", "wait 0.1");
	}

	public AntBrain[] Ants(string caste)
	{
		return GameObject.FindGameObjectsWithTag("ant").Select(a => a.GetComponent<AntBrain>()).Where(a => a.antcaste == caste).ToArray();
	}

	public void Dispose()
	{
		Debug.output = Console.Out;
		if (Directory.Exists(Data)) Directory.Delete(Data, true);
	}
}

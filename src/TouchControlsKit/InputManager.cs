using System.Collections.Generic;
using UnityEngine;

namespace TouchControlsKit
{
	/// <summary>
	/// Reads the axes of the on-screen controllers by controller name.
	/// </summary>
	public static class InputManager
	{
		/// <summary>
		/// The state of each on-screen controller, set by the touch screen.
		/// </summary>
		internal static readonly Dictionary<string, ControllerData> controllers = new Dictionary<string, ControllerData>();

		/// <summary>
		/// "Horizontal" gives the controller's x axis and "Vertical" its y axis.
		/// </summary>
		public static float GetAxis(string controllerName, string axisName)
		{
			ControllerData data;
			if (!controllers.TryGetValue(controllerName, out data))
			{
				Debug.LogError("Controller " + controllerName + " not found");
				return 0f;
			}
			if (axisName == "Horizontal") return data.axisX;
			if (axisName == "Vertical") return data.axisY;
			Debug.LogError("Axis " + axisName + " not found");
			return 0f;
		}
	}
}

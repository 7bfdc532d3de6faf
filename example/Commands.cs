/*
 * Turns typed lines into what a user would do to the running scenes. Start resets the engine and
 * preferences, registers the scene builders, rests every on-screen controller and loads the menu.
 * After that, Run takes one line at a time and Do picks an action by the line's first word.
 * Commands that name an object look it up with Find and do nothing more when it is missing; click
 * calls a public method by reflection, and show logs an object's state through Angles and Format.
 * A missing word, an unreadable number or a failed cast ends the line with one logged error and
 * does not stop the input loop.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TouchControlsKit;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// The typed commands: what a user, the touch screen or the scene editor would do.
	/// </summary>
	public static class Commands
	{
		/// <summary>
		/// These are the only names the touch command accepts, and Start puts each of them at 0,0
		/// before the first scene loads.
		/// </summary>
		static readonly string[] controllers = { "Joystick", "Touchpad", "steeringWheel", "moveJoystick" };

		/// <summary>A fresh start of the program: the menu scene, with the touch controllers at rest.</summary>
		public static void Start()
		{
			Engine.Reset();
			// Drops the cached preferences, so the file is read again when a value is next asked
			// for.
			PlayerPrefs.Reload();
			Scenes.Register();
			foreach (string name in controllers) Touch(name, 0, 0);
			// The scenes are registered above, so the menu scene can be found by name here.
			Engine.LoadScene("uiscene");
		}

		static void Touch(string name, float x, float y)
		{
			// Each call replaces the entry with a new ControllerData, so no field of the old state
			// survives.
			InputManager.controllers[name] = new ControllerData { myName = name, axisX = x, axisY = y };
		}

		/// <summary>
		/// The invariant culture reads "0.5" the same in every locale; text that is not a number
		/// throws FormatException, which Run catches.
		/// </summary>
		static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		/// <summary>A button holds its object whether it is shown or not, so hidden objects count too.
		/// A name with spaces is written with _ in place of each space.</summary>
		static GameObject Find(string word)
		{
			// "Main_Camera" is tried as written and then as "Main Camera"; a word without _ is
			// simply tried twice.
			foreach (string name in new[] { word, word.Replace('_', ' ') })
			{
				GameObject go = GameObject.Find(name) ?? Engine.All.FirstOrDefault(o => o.name == name);
				if (go != null) return go;
			}
			Debug.Log("error: no object " + word);
			return null;
		}

		public static void Run(string line)
		{
			string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			try
			{
				Do(w);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
			{
				Debug.Log("error: cannot read '" + line.Trim() + "'");
			}
		}

		static void Do(string[] w)
		{
			GameObject go;
			switch (w[0])
			{
				case "wait":
					Engine.Run(Number(w[1]));
					break;
				case "click":
					go = Find(w[1]);
					// The words after the method name become its arguments: "click Loader Foo 2
					// 1,0,0" looks for a public Foo that takes exactly two parameters.
					if (go != null) Click(go, w[2], w.Skip(3).ToArray());
					break;
				case "slider":
					go = Find(w[1]);
					if (go != null) go.GetComponent<Slider>().value = Number(w[2]);
					break;
				case "touch":
					if (controllers.Contains(w[1])) Touch(w[1], Number(w[2]), Number(w[3]));
					else Debug.Log("error: no controller " + w[1]);
					break;
				case "axis":
					Input.SetAxis(w[1], Number(w[2]));
					break;
				case "key":
					KeyCode key;
					// With no third word, or with "down", the key goes down; any other word, such
					// as "up", releases it.
					if (Enum.TryParse(w[1], out key)) Input.QueueKey(key, w.Length < 3 || w[2] == "down");
					else Debug.Log("error: no key " + w[1]);
					break;
				case "put":
					go = Find(w[1]);
					if (go != null) go.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
					break;
				case "show":
					go = Find(w[1]);
					if (go != null) Show(go);
					break;
				case "count":
					Debug.Log("count " + w[1] + ": " + GameObject.FindGameObjectsWithTag(w[1]).Length);
					break;
				case "scene":
					Engine.LoadScene(w[1]);
					break;
				default:
					Debug.Log("error: no command " + w[0]);
					break;
			}
		}

		static void Click(GameObject go, string method, string[] args)
		{
			// Components are tried in order, and only the first one with a public instance method
			// of that name and argument count is called, even if that call throws.
			foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
					.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				if (m == null) continue;
				// A word that cannot be converted throws here, before Invoke, and the exception
				// reaches Run's catch.
				object[] values = m.GetParameters().Select((p, i) => Argument(args[i], p.ParameterType)).ToArray();
				try
				{
					object result = m.Invoke(script, values);
					if (m.ReturnType != typeof(void)) Debug.Log(method + " returned " + Format(result));
				}
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
				return;
			}
			Debug.Log("error: no method " + method + " on " + go.name);
		}

		/// <summary>A Vector3 is written x,y,z, a Quaternion as its Euler angles x,y,z.</summary>
		static object Argument(string arg, Type type)
		{
			if (type != typeof(Vector3) && type != typeof(Quaternion)) return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
			// "1,2,3" gives Vector3(1,2,3), or for a Quaternion the rotation
			// Quaternion.Euler(1,2,3).
			float[] v = arg.Split(',').Select(Number).ToArray();
			// "1,2" has only two parts, so it fails here like any other unreadable argument.
			if (v.Length != 3) throw new FormatException();
			return type == typeof(Vector3) ? (object)new Vector3(v[0], v[1], v[2]) : Quaternion.Euler(v[0], v[1], v[2]);
		}

		/// <summary>The Euler angles, in degrees from 0 to 360, that Quaternion.Euler turns back into the rotation.</summary>
		static Vector3 Angles(Transform t)
		{
			Vector3 f = t.forward;
			// Pitch comes from forward's height, yaw from forward on the ground plane, and roll
			// from right's height against up's. An unrotated transform gives asin(0), atan2(0,1)
			// and atan2(0,1), all 0. The clamp keeps asin in its domain when rounding pushes -f.y
			// just past 1.
			double[] a = { Math.Asin(Mathf.Clamp(-f.y, -1, 1)), Math.Atan2(f.x, f.z), Math.Atan2(t.right.y, t.up.y) };
			// Adding 360 before the remainder brings negative angles into range: -90 degrees
			// becomes 270, while 90 stays 90.
			float[] d = a.Select(r => (float)((r * 180 / Math.PI + 360) % 360)).ToArray();
			return new Vector3(d[0], d[1], d[2]);
		}

		static void Show(GameObject go)
		{
			Debug.Log(go.name + " at " + go.transform.position + " rotation " + Angles(go.transform) + " active " + go.activeInHierarchy + " tag " + go.tag);
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is Transform) continue;
				string fields = string.Join(" ", c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
					.Select(f => f.Name + "=" + Format(f.GetValue(c))));
				Debug.Log("  " + c.GetType().Name + " " + fields);
			}
		}

		static string Format(object value)
		{
			// Up to three decimals with trailing zeros dropped: 0.12345 shows as 0.123, and 2 as
			// 2.
			if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
			// Array elements are written with their own ToString, not through this method.
			if (value is Array) return "[" + string.Join(",", ((Array)value).Cast<object>()) + "]";
			return value == null ? "null" : value.ToString();
		}
	}
}

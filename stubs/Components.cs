// Stand-in for the Unity engine's built-in components and services: physics, camera, terrain,
// animation, sound, renderers, text meshes, canvases, the log, the application, preferences and
// input. Only what src/ and the example use; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Every collider is a sphere of Reach around its object's position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual float Reach { get { return 1f; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Reach { get { return radius; } }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float height = 2f;
		public float radius = 0.5f;
		internal override float Reach { get { return radius; } }
	}

	/// <summary>Moves its object and keeps it on the active terrain's ground.</summary>
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		internal override float Reach { get { return radius; } }

		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			Terrain t = Terrain.activeTerrain;
			if (t != null) p.y = Math.Max(p.y, t.Ground(p));
			transform.position = p;
		}
	}

	/// <summary>With gravity on and not kinematic, falls until it rests on the terrain.</summary>
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		Vector3 velocity;

		/// <summary>One frame of falling toward the terrain's ground; without a terrain nothing falls.</summary>
		internal void Fall(Terrain terrain)
		{
			if (!useGravity || isKinematic || terrain == null || transform.position.y <= terrain.Ground(transform.position))
			{
				velocity = Vector3.zero;
				return;
			}
			velocity += Physics.gravity * Time.deltaTime;
			Vector3 p = transform.position + velocity * Time.deltaTime;
			float ground = terrain.Ground(p);
			if (p.y <= ground) { p.y = ground; velocity = Vector3.zero; }
			transform.position = p;
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Engine.Raycast(ray, out hitInfo, maxDistance);
		}
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000f;
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault();
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
	}

	public class TerrainData
	{
		public Vector3 size = new Vector3(1000, 100, 1000);
		/// <summary>The ground is flat: its normal is straight up everywhere.</summary>
		public Vector3 GetInterpolatedNormal(float x, float y) { return Vector3.up; }
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData = new TerrainData();
		public float treeBillboardDistance = 50f;
		public float basemapDistance = 1000f;

		public static Terrain activeTerrain
		{
			get
			{
				return Engine.Active<Terrain>().FirstOrDefault();
			}
		}

		/// <summary>The height of this terrain's ground under that point, in world space.</summary>
		internal float Ground(Vector3 p) { return SampleHeight(p) + transform.position.y; }

		/// <summary>Height of the flat ground above the terrain's own position.</summary>
		public float SampleHeight(Vector3 worldPosition) { return 0f; }
	}

	/// <summary>Remembers the clip it plays.</summary>
	public class Animation : Behaviour
	{
		public string clip = string.Empty;
		public bool isPlaying;
		public bool Play() { isPlaying = true; return true; }
		public bool Play(string animation) { clip = animation; isPlaying = true; return true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool receiveShadows = true;
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public bool skinnedMotionVectors = true;
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class Canvas : Behaviour { }

	public class Sprite : Object { }

	public class Font : Object { }

	public static class Debug
	{
		/// <summary>Where the log goes; the host may point it elsewhere.</summary>
		public static TextWriter output = Console.Out;
		public static void Log(object message) { output.WriteLine(message); }
		public static void LogError(object message) { output.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { output.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message); }
	}

	public static class Application
	{
		/// <summary>The data folder: the UNITY_DATA_PATH setting, else ./data.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
				if (string.IsNullOrEmpty(path)) path = Path.GetFullPath("data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
		public static void Quit() { Engine.quit = true; Debug.Log("Application quit"); }
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
	}

	/// <summary>Preferences kept as "key=type:value" lines in a text file in the data folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (System.IO.File.Exists(File))
						foreach (string line in System.IO.File.ReadAllLines(File))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
				}
				return values;
			}
		}

		/// <summary>Forgets what was read, so the file is read again.</summary>
		public static void Reload() { values = null; }

		public static void Save()
		{
			System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value));
		}

		static void Set(string key, string type, string value) { Values[key] = type + ":" + value; }
		static string Get(string key, string type)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.StartsWith(type + ":") ? v.Substring(type.Length + 1) : null;
		}

		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "string", value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, "int");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key, "float");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}
		public static string GetString(string key)
		{
			return Get(key, "string") ?? string.Empty;
		}
	}

	public enum KeyCode { None, LeftShift, Space, Return, Escape, A }

	/// <summary>Keyboard axes and keys, set by the host as the player's hands would.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<(KeyCode key, bool down)> queued = new List<(KeyCode, bool)>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		/// <summary>A key goes down or up at the start of the next frame.</summary>
		public static void QueueKey(KeyCode key, bool down) { queued.Add((key, down)); }

		internal static void Reset() { axes.Clear(); queued.Clear(); pressed.Clear(); released.Clear(); }

		internal static void BeginFrame()
		{
			pressed.Clear();
			released.Clear();
			foreach (var (key, down) in queued) (down ? pressed : released).Add(key);
			queued.Clear();
		}

		public static float GetAxis(string axisName)
		{
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return released.Contains(key); }
		public static bool anyKeyDown { get { return pressed.Count > 0; } }
	}

	/// <summary>A scene loading over frames; it stops at 0.9 while allowSceneActivation is false.</summary>
	public class AsyncOperation
	{
		internal string scene;
		internal bool additive;
		public bool allowSceneActivation = true;
		public float progress;
		public bool isDone;

		internal void Advance()
		{
			if (progress < 0.9f) progress = Math.Min(0.9f, progress + 0.15f);
		}

		internal void Finish()
		{
			if (progress < 0.9f || !allowSceneActivation) return;
			Engine.loads.Remove(this);
			Engine.LoadScene(scene, additive);
			progress = 1f;
			isDone = true;
		}
	}
}

// Stand-ins for the engine's scene manager, navigation agent, UI components and ad service
// (UnityEngine.SceneManagement, UnityEngine.AI, UnityEngine.UI, UnityEngine.Advertisements).
// The ad service is not rebuilt: Show only prints that an ad was shown.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		/// <summary>Replaces the scene at the end of the frame.</summary>
		public static void LoadScene(string sceneName)
		{
			AsyncOperation op = LoadSceneAsync(sceneName);
			op.progress = 0.9f;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation { scene = sceneName, additive = mode == LoadSceneMode.Additive };
			Engine.loads.Add(op);
			return op;
		}
	}
}

namespace UnityEngine.AI
{
	public class NavMeshPath { }

	/// <summary>Walks its object in a straight line toward destination at speed, while enabled and
	/// not stopped. The ground is one open navigation mesh.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public bool updatePosition = true;
		public bool updateRotation = true;
		public bool isStopped;
		Vector3 target;
		bool hasPath;
		Vector3 simulated;
		bool wasEnabled;

		bool Active(string what)
		{
			if (enabled && gameObject.activeInHierarchy) return true;
			Debug.LogError("\"" + what + "\" can only be called on an active agent that has been placed on a NavMesh.");
			return false;
		}

		public Vector3 destination
		{
			get { return hasPath ? target : transform.position; }
			set { if (Active("SetDestination")) { target = value; hasPath = true; } }
		}

		public Vector3 steeringTarget { get { return destination; } }
		public bool isOnNavMesh { get { return enabled && gameObject.activeInHierarchy; } }
		public void Stop() { if (Active("Stop")) isStopped = true; }
		public void Resume() { if (Active("Resume")) isStopped = false; }

		internal void Step()
		{
			if (!enabled)
			{
				// A switched-off agent forgets its path; switched on again, it starts where its object stands.
				hasPath = false;
				isStopped = false;
				wasEnabled = false;
				return;
			}
			if (!wasEnabled) simulated = transform.position;
			wasEnabled = true;
			if (updatePosition) simulated = transform.position;
			if (hasPath && !isStopped) simulated = Vector3.MoveTowards(simulated, target, speed * Time.deltaTime);
			if (updatePosition) transform.position = simulated;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { }

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic { }

	public class Button : Behaviour { }

	public class Slider : Behaviour
	{
		public float maxValue = 1f;
		public float value;
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		internal static bool initialized;

		public static void Initialize(string gameId)
		{
			initialized = true;
			Debug.Log("Ads initialized: " + gameId);
		}

		public static bool IsReady() { return initialized; }

		public static void Show()
		{
			Debug.Log("Ad shown");
		}
	}
}

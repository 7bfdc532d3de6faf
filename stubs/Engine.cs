// Stand-in for the Unity engine's player loop, driven by a host program (the example): scenes by
// name, Awake / Start / FixedUpdate / Update, Invoke, coroutines, trigger contacts, destruction at
// the end of the frame and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool building;
		static readonly List<GameObject> built = new List<GameObject>();

		/// <summary>Set by Application.Quit: the host's loop ends.</summary>
		public static bool quit;
		public static string activeScene = string.Empty;

		/// <summary>Registers the builder that creates a scene's objects.</summary>
		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Every live object, active or not, in the order they were made.</summary>
		public static IEnumerable<GameObject> All { get { return objects.ToList(); } }

		/// <summary>Forgets every object, timer and contact: a fresh start of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) Kill(go);
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			loads.Clear();
			contacts.Clear();
			Time.time = 0;
			quit = false;
			activeScene = string.Empty;
			Input.Reset();
			UnityEngine.Advertisements.Advertisement.initialized = false;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building) built.Add(go);
		}

		/// <summary>Replaces the scene now (or adds it beside the current one), then wakes its objects.</summary>
		public static void LoadScene(string name, bool additive = false)
		{
			Action builder;
			if (!scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			if (!additive)
			{
				foreach (GameObject go in objects.ToList())
					if (!go.transform.root.gameObject.keep) Kill(go);
				activeScene = name;
			}
			building = true;
			built.Clear();
			try { builder(); }
			finally { building = false; }
			foreach (GameObject go in built.ToList()) if (go.transform.parent == null) AwakeTree(go);
		}

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
			foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
			if (go.transform.parent != null && !go.transform.parent.gameObject.destroyed) go.transform.parent.children.Remove(go.transform);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (building || !go.activeInHierarchy) return;
			if (!go.awoken)
			{
				go.awoken = true;
				foreach (Component c in go.components.ToList()) Awake(c);
			}
			foreach (Transform child in go.transform.children.ToList()) AwakeTree(child.gameObject);
		}

		internal static void Awake(Component c)
		{
			c.gameObject.awoken = true;
			Call(c, "Awake");
		}

		static MethodInfo Method(Type type, string name, int arguments)
		{
			MethodInfo m;
			if (!methods.TryGetValue((type, name, arguments), out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arguments);
				methods[(type, name, arguments)] = m;
			}
			return m;
		}

		/// <summary>Calls a message such as Update on a script, if it has one taking those arguments.</summary>
		internal static bool Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), name, args.Length);
			if (m == null) return false;
			try
			{
				m.Invoke(c, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		static bool Live(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		/// <summary>Runs one frame of Time.deltaTime.</summary>
		public static void Frame()
		{
			Input.BeginFrame();
			// This stub sends scripts only Awake, Start, FixedUpdate, Update, OnTriggerEnter and
			// invoked methods. Unity also sends messages such as OnEnable, OnDisable and
			// OnDestroy, which never arrive here.
			foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => !b.started).ToList())
				if (Live(b)) { b.started = true; Call(b, "Start"); }
			// FixedUpdate runs exactly once per frame here, just before Update and with the same
			// Time.deltaTime step. Unity runs it on its own fixed timestep, so it may run zero,
			// one or several times in a frame.
			foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => b.started)) if (Live(b)) Call(b, "FixedUpdate");
			Terrain terrain = Terrain.activeTerrain;
			foreach (Rigidbody body in Active<Rigidbody>()) body.Fall(terrain);
			foreach (UnityEngine.AI.NavMeshAgent agent in Active<UnityEngine.AI.NavMeshAgent>()) agent.Step();
			Triggers();
			foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => b.started)) if (Live(b)) Call(b, "Update");
			RunInvokes();
			foreach (Coroutine c in coroutines.ToList()) Step(c);
			foreach (AsyncOperation op in loads.ToList()) op.Advance();
			Time.time += Time.deltaTime;
			frameCount++;
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			foreach (AsyncOperation op in loads.ToList()) op.Finish();
		}

		/// <summary>Runs frames for that many seconds, or until the program quits.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < frames && !quit; i++) Frame();
		}

		static void RunInvokes()
		{
			foreach (Pending p in invokes.Where(p => p.due <= Time.time + 1e-4f).ToList())
			{
				invokes.Remove(p);
				if (!p.owner) continue;
				if (!Call(p.owner, p.method))
					Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
			}
		}

		static int frameCount;

		internal static void Step(Coroutine c)
		{
			if (c.steppedFrame == frameCount) return;
			c.steppedFrame = frameCount;
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); return; }
			if (c.waitingOn is AsyncOperation && !((AsyncOperation)c.waitingOn).isDone) return;
			if (c.resumeAt > Time.time + 1e-4f) return;
			if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
			c.waitingOn = c.routine.Current;
			WaitForSeconds w = c.waitingOn as WaitForSeconds;
			c.resumeAt = w == null ? 0 : Time.time + w.seconds;
		}

		static void DestroyNow(Object o)
		{
			if (o is GameObject) Kill((GameObject)o);
			else if (o is Component && !o.destroyed)
			{
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Copies an object with its children and components, as Instantiate does.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try { copy = CopyTree(source, null, map); }
			finally { building = wasBuilding; }
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			AwakeTree(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelfValue = source.activeSelfValue;
			map[source] = copy;
			if (source.transform.GetType() != typeof(Transform)) copy.AddComponent(source.transform.GetType());
			map[source.transform] = copy.transform;
			// The copy of the top object stands where the original stands in the world.
			if (parent != null) copy.transform.SetParent(parent);
			copy.transform.localPosition = parent == null ? source.transform.position : source.transform.localPosition;
			copy.transform.localRotation = parent == null ? source.transform.rotation : source.transform.localRotation;
			copy.transform.localScale = parent == null ? source.transform.lossyScale : source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>Scripts get their public and [SerializeField] fields; engine parts get all of theirs.
		/// References inside the copied tree point at the copies.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				if (t == typeof(Transform)) break;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (engine && t == typeof(MonoBehaviour)) continue;
					object value = f.GetValue(from);
					Object o = value as Object;
					if (o != null && map.ContainsKey(o)) value = map[o];
					// An array or list field ends up as the same instance in the original and the
					// copy. Unity's Instantiate gives the copy its own serialized arrays and
					// lists.
					f.SetValue(to, value);
				}
			}
		}

		static void Triggers()
		{
			List<Collider> all = objects.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled)
				.OrderBy(c => c.transform.position.x - c.Reach).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				Collider a = all[i];
				Vector3 pa = a.transform.position;
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider b = all[j];
					Vector3 pb = b.transform.position;
					if (pb.x - b.Reach > pa.x + a.Reach) break;
					// Any two enabled colliders on different objects count as touching when their
					// centres are no farther apart than the sum of their Reach values, so every
					// collider acts as a sphere. Unity uses each collider's real shape and needs a
					// trigger and a Rigidbody in the pair. OnTriggerExit and OnTriggerStay are
					// never sent.
					if (a.gameObject == b.gameObject || Vector3.Distance(pa, pb) > a.Reach + b.Reach) continue;
					var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
					now.Add(key);
					if (!contacts.Contains(key)) entered.Add(key);
				}
			}
			contacts.Clear();
			contacts.UnionWith(now);
			foreach (var (a, b) in entered)
			{
				Touch(a, b);
				Touch(b, a);
			}
		}

		static void Touch(Collider self, Collider other)
		{
			if (!self || !other || !self.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (Live(b)) Call(b, "OnTriggerEnter", other);
		}

		internal static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()).ToList())
			{
				if (!c.enabled) continue;
				Vector3 oc = ray.origin - c.transform.position;
				float r = c.Reach;
				// Each collider is hit as a sphere of radius Reach around its position, whatever
				// its shape. Unity casts against the real shape.
				float b = Vector3.Dot(oc, ray.direction), cc = Vector3.Dot(oc, oc) - r * r;
				if (cc <= 0) continue;
				float disc = b * b - cc;
				if (disc < 0) continue;
				float t = -b - (float)Math.Sqrt(disc);
				if (t < 0 || t > maxDistance || t >= best) continue;
				best = t;
				hit.collider = c;
			}
			return hit.collider != null;
		}

		internal static List<T> Active<T>()
		{
			return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToList();
		}
	}

	public static class Time
	{
		/// <summary>
		/// Fixed here and settable by the host. In Unity, deltaTime is read-only and measured from
		/// the real length of each frame.
		/// </summary>
		public static float deltaTime = 0.05f;
		public static float time;
	}
}

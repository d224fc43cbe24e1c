// Stand-in for the Unity host program: it keeps the scene's objects, creates components, calls the
// scripts' Awake, Start, Update, LateUpdate and OnGUI by reflection, runs Invokes and coroutines,
// destroys objects, clones them for Instantiate and loads scenes through registered builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static readonly List<(MonoBehaviour target, string method, float due, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static string pendingLoad;
		public static bool quit;
		public static string loadedLevel;

		/// <summary>Registers the builder that makes a scene's objects, as a scene file would.</summary>
		public static void Register(string scene, Action builder) => scenes[scene] = builder;

		/// <summary>Starts afresh: time 0, Random seeded, PlayerPrefs read from the file (or kept in memory only).</summary>
		public static void Start(string prefsFile = null)
		{
			Time.frameCount = 0;
			// Random is seeded with a fixed value here, so every run repeats exactly; Unity seeds
			// it differently at each launch.
			UnityEngine.Random.rng = new System.Random(1);
			PlayerPrefs.Load(prefsFile);
			Log.lines.Clear();
			quit = false;
		}

		internal static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

		public static void LoadLevel(string scene) => pendingLoad = scene;

		/// <summary>Loads a scene at once: all objects go, static fields stay, the builder makes the new ones.</summary>
		public static void Load(string scene)
		{
			pendingLoad = null;
			// Every object goes, including any marked DontDestroyOnLoad, which Unity would keep
			// across the load.
			foreach (GameObject g in objects.ToList()) Destroy(g);
			objects.Clear();
			destroys.Clear();
			invokes.Clear();
			coroutines.Clear();
			Physics.Reset();
			Log.Add("load " + scene);
			loadedLevel = scene;
			building = true;
			try { if (scenes.TryGetValue(scene, out Action builder)) builder(); }
			finally { building = false; }
			foreach (GameObject g in objects.ToList()) if (g.transform.parent == null && g.activeInHierarchy) Awaken(g);
		}

		internal static Component AddComponent(GameObject g, Type type, bool awake)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = g;
			g.components.Add(c);
			if (awake && g.activeInHierarchy) Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			// Only Awake is sent here; Unity also sends OnEnable to an enabled behaviour right
			// after its Awake.
			if (c is MonoBehaviour) Send(c, "Awake");
			if (c is Behaviour b && b.enabled) Enabled(b);
		}

		/// <summary>A behaviour comes on: an AudioSource set to play on awake plays.</summary>
		internal static void Enabled(Behaviour b)
		{
			if (b is AudioSource source && source.playOnAwake) source.Play();
		}

		/// <summary>Awake for each component not yet awoken in an object and its active children.</summary>
		internal static void Awaken(GameObject g)
		{
			foreach (Component c in g.components.ToList()) Wake(c);
			foreach (Transform child in g.transform.children.ToList()) if (child.gameObject.activeSelf) Awaken(child.gameObject);
		}

		internal static void ForEachBehaviour(GameObject g, Action<Behaviour> action)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) action(b);
			foreach (Transform child in g.transform.children.ToList()) ForEachBehaviour(child.gameObject, action);
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo FindMethod(Type type, string name, int arity)
		{
			if (methods.TryGetValue((type, name, arity), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arity);
			return methods[(type, name, arity)] = m;
		}

		/// <summary>Calls a method by name, as Unity sends its messages; an exception is logged, as Unity does.</summary>
		internal static object Send(object target, string method, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), method, args.Length);
			if (m == null) return null;
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				Log.Add($"error: {inner.GetType().Name}: {inner.Message} ({target.GetType().Name}.{method})");
				return null;
			}
		}

		static bool Runs(Behaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

		static List<MonoBehaviour> Scripts() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

		/// <summary>One frame: Start, Update, due Invokes and coroutines, physics, LateUpdate, one OnGUI pass.</summary>
		public static void Frame()
		{
			foreach (MonoBehaviour b in Scripts())
				if (Runs(b) && !b.started) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in Scripts()) if (Runs(b) && b.started) Send(b, "Update");
			RunInvokes();
			RunCoroutines();
			// Physics steps once per frame, after Update, whereas Unity runs its physics at a
			// fixed rate before Update.
			Physics.Step();
			foreach (MonoBehaviour b in Scripts()) if (Runs(b) && b.started) Send(b, "LateUpdate");
			GUI.BeginPass();
			foreach (MonoBehaviour b in Scripts()) if (Runs(b) && b.started) Send(b, "OnGUI");
			GUI.EndPass();
			Input.EndFrame();
			foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			if (pendingLoad != null) Load(pendingLoad);
			Time.frameCount++;
		}

		/// <summary>Runs frames for the given seconds of game time.</summary>
		public static void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
			for (int i = 0; i < frames && !quit; i++) Frame();
		}

		internal static void ScheduleDestroy(Object obj, float due) => destroys.Add((obj, due));

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g) Destroy(g);
			else if (obj is Component c)
			{
				if (c is Behaviour b && b.enabled && b.awoken && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Destroy(GameObject g)
		{
			if (g.destroyed) return;
			foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
			// A destroyed behaviour gets OnDisable only; Unity would also send it OnDestroy.
			if (g.activeInHierarchy)
				foreach (Behaviour b in g.components.OfType<Behaviour>()) if (b.awoken && b.enabled) Send(b, "OnDisable");
			g.transform.parent = null;
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
			objects.Remove(g);
		}

		/// <summary>
		/// Clones a GameObject, or a component's GameObject (returning the clone's matching component):
		/// named "name(Clone)", its active state kept, each component's fields copied, and fields that
		/// point into the original's own hierarchy pointed at the clone's.
		/// </summary>
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = Copy(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map.ToList()) if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (clone.activeInHierarchy) Awaken(clone);
			return original is GameObject ? clone : map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name) { tag = source.tag, active = source.active };
			g.transform.parent = parent;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			map[source] = g;
			map[source.transform] = g.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
				map[c] = AddComponent(g, c.GetType(), false);
			foreach (Transform child in source.transform.children) Copy(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Transform) return;
			// Every instance field is copied, private and unserialized ones too, whereas Unity's
			// Instantiate copies only serialized fields; here only arrays are remapped to the
			// clone, not lists.
			for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, Remap(f.GetValue(from), map));
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
			{
				Array copy = (Array)a.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
			invokes.Add((target, method, Time.time + time, repeat));

		internal static void CancelInvoke(MonoBehaviour target, string method) =>
			invokes.RemoveAll(i => i.target == (object)target && i.method == method);

		static void RunInvokes()
		{
			invokes.RemoveAll(i => i.target.destroyed);
			foreach (var i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
			{
				int at = invokes.IndexOf(i);
				if (at < 0) continue;
				if (i.repeat > 0) invokes[at] = (i.target, i.method, i.due + i.repeat, i.repeat);
				else invokes.RemoveAt(at);
				Send(i.target, i.method);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e)
			{
				Log.Add($"error: {e.GetType().Name}: {e.Message} ({c.owner.GetType().Name} coroutine)");
				more = false;
			}
			if (!more) { coroutines.Remove(c); return; }
			// Any other yield, such as WaitForEndOfFrame or a nested coroutine, just resumes next
			// frame, while Unity waits for the end of the frame or for the nested coroutine to
			// finish.
			c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time;
			c.resumeFrame = Time.frameCount + 1;
		}

		static void RunCoroutines()
		{
			coroutines.RemoveAll(c => c.owner.destroyed || !c.owner.gameObject.activeInHierarchy);
			foreach (Coroutine c in coroutines.ToList())
				if (Time.frameCount >= c.resumeFrame && Time.time >= c.resumeAt - 1e-4f) Step(c);
		}
	}

	/// <summary>One log of what a user would see or hear that has no screen here.</summary>
	public static class Log
	{
		public static readonly List<string> lines = new List<string>();
		public static void Add(string line) => lines.Add(line);
	}
}

// A stand-in for the Unity engine: the host side, which plays the Unity player's part. It keeps the
// scene, runs the frame loop, holds the pointer and keys, loads levels through the builders the
// host registers, and keeps what the device and the console were given for tests to read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float DefaultStep = 1f / 30f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static HashSet<long> touching = new HashSet<long>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static Vector3 pointer;
		internal static bool held, heldBefore;
		static bool heldLastFrame;
		internal static string pendingLevel;

		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		public static readonly List<string> LoadedLevels = new List<string>();
		public static readonly List<string> Logs = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> OpenedURLs = new List<string>();
		public static readonly List<string> AndroidCalls = new List<string>();
		public static int Vibrations;

		// Empties the scene and everything the host side keeps; the game's own statics stay.
		public static void Reset()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); scripts.Clear(); destroys.Clear(); touching.Clear();
			Keys.Clear(); Levels.Clear(); LoadedLevels.Clear(); Logs.Clear(); Errors.Clear();
			OpenedURLs.Clear(); AndroidCalls.Clear();
			Vibrations = 0; Time.time = 0f;
			pointer = Vector3.zero; held = heldBefore = heldLastFrame = false;
			pendingLevel = null; Application.loadedLevelName = null;
			AudioListener.volume = 1f;
		}

		// The pointer, in screen coordinates, and whether the button is held.
		public static void SetPointer(Vector3 screenPosition, bool buttonHeld)
		{
			pointer = screenPosition;
			held = buttonHeld;
		}

		// Marks an object as an asset (a prefab): out of the scene, only its copies play.
		public static GameObject Asset(GameObject g)
		{
			g.asset = true;
			return g;
		}

		public static void Run(float seconds)
		{
			float end = Time.time + seconds - 1e-4f;
			while (Time.time < end) Step();
		}

		public static void Step() { Step(DefaultStep); }

		public static void Step(float step)
		{
			Time.time += step;
			heldBefore = heldLastFrame;

			foreach (MonoBehaviour s in scripts.ToArray())
				if (!s.started && Plays(s))
				{
					s.started = true;
					Call(s, "Start");
				}

			foreach (MonoBehaviour s in scripts.ToArray())
				if (s.started && Plays(s)) Call(s, "Update");

			foreach (GameObject g in SceneObjects())
				if (g.activeInHierarchy && g.rigidbody != null) g.transform.position += g.rigidbody.velocity * step;

			Collide();

			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time + 1e-5f)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}

			heldLastFrame = held;

			if (pendingLevel != null) Load(pendingLevel);
		}

		// Loads a level now: every object not kept by DontDestroyOnLoad goes, the level's builder
		// makes the new scene.
		public static void Load(string name)
		{
			pendingLevel = null;
			foreach (GameObject g in SceneObjects())
				if (!g.transform.root.gameObject.keepOnLoad) DestroyNow(g);
			Application.loadedLevelName = name;
			LoadedLevels.Add(name);
			Console.WriteLine("Level loaded: " + name);
			Action build;
			if (Levels.TryGetValue(name, out build)) build();
			else Console.WriteLine("No scene is built for " + name + ": the scene is empty.");
		}

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.InScene).ToArray(); }

		static bool Plays(MonoBehaviour s)
		{
			return s.IsAlive && s.gameObject.InScene && s.gameObject.activeInHierarchy;
		}

		static void Call(MonoBehaviour s, string name, params object[] args)
		{
			MethodInfo m = Method(s.GetType(), name, args.Length);
			if (m == null) return;
			try { m.Invoke(s, args); }
			catch (TargetInvocationException e)
			{
				string line = s.GetType().Name + "." + name + ": " + e.InnerException;
				Errors.Add(line);
				Console.WriteLine(line);
			}
		}

		static MethodInfo Method(Type type, string name, int arity)
		{
			string key = type.FullName + "." + name + "/" + arity;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arity);
			return methods[key] = m;
		}

		// OnCollisionEnter goes to both objects when two active colliders, one with a rigidbody,
		// start to overlap.
		static void Collide()
		{
			Collider[] colliders = SceneObjects().Where(g => g.activeInHierarchy && g.collider != null).Select(g => g.collider).ToArray();
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((a.rigidbody == null && b.rigidbody == null) || !a.Overlaps(b)) continue;
					long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
					now.Add(key);
					if (touching.Contains(key)) continue;
					foreach (Component c in a.gameObject.GetComponents())
						if (c is MonoBehaviour && c) Call((MonoBehaviour)c, "OnCollisionEnter", new Collision { collider = b });
					foreach (Component c in b.gameObject.GetComponents())
						if (c is MonoBehaviour && c) Call((MonoBehaviour)c, "OnCollisionEnter", new Collision { collider = a });
				}
			touching = now;
		}

		internal static void Register(GameObject g) { objects.Add(g); }

		internal static void RegisterScript(MonoBehaviour s) { scripts.Add(s); }

		internal static void ScheduleDestroy(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		static void DestroyNow(Object obj)
		{
			GameObject g = obj as GameObject;
			if (g != null)
			{
				foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in g.GetComponents()) c.destroyed = true;
				g.destroyed = true;
				objects.Remove(g);
				scripts.RemoveAll(s => s.gameObject == g);
				return;
			}
			Component comp = obj as Component;
			if (comp != null && !(comp is Transform))
			{
				comp.owner.RemoveComponent(comp);
				scripts.Remove(comp as MonoBehaviour);
			}
			obj.destroyed = true;
		}

		// A copy of the object and its children, with copies of their components and field values;
		// references inside the copied hierarchy point to the copy.
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component) ((Component)pair.Key).CopyTo((Component)pair.Value, map);
			copy.transform.localPosition = original.transform.position;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject g, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(g.name);
			copy.tag = g.tag;
			copy.layer = g.layer;
			copy.selfActive = g.selfActive;
			map[g] = copy;
			map[g.transform] = copy.transform;
			foreach (Component c in g.GetComponents())
				if (!(c is Transform)) map[c] = copy.AddComponent(c.GetType());
			foreach (Transform child in g.transform.children)
				CloneTree(child.gameObject, map).transform.Attach(copy.transform);
			return copy;
		}

		// Copies the public fields (not [NonSerialized]) below Component, as Unity copies the
		// serialized ones; arrays are copied too, and references found in map are pointed to their
		// copies.
		internal static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly) f.SetValue(target, Remap(f.GetValue(source), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object copy;
			if (o != null && map.TryGetValue(o, out copy)) return copy;
			Array array = value as Array;
			if (array != null)
			{
				Array result = (Array)array.Clone();
				for (int i = 0; i < result.Length; i++) result.SetValue(Remap(result.GetValue(i), map), i);
				return result;
			}
			return value;
		}
	}
}

// A stand-in for the Unity engine: objects, game objects, components and their Unity 4 activity rules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return id; }

		internal virtual bool IsAlive { get { return !destroyed; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.IsAlive; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object && this == (Object)other; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj) Engine.ScheduleDestroy(obj, Time.time + t);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		// The scripts copy game objects (prefabs and scene objects).
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }

		/// <summary>
		/// Unity's Instantiate copies any Object, a component included; both overloads here cast to
		/// GameObject, so a component original throws InvalidCastException.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Clone((GameObject)original);
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		internal bool asset;
		internal bool keepOnLoad;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.Register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject.selfActive) return false;
				return true;
			}
		}

		// Unity 4: reading active tells whether the object is active in the hierarchy, setting it
		// is SetActive.
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value) { selfActive = value; }

		public void SetActiveRecursively(bool state)
		{
			selfActive = state;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public Component[] GetComponents() { return components.ToArray(); }

		internal void RemoveComponent(Component c) { components.Remove(c); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour) Engine.RegisterScript((MonoBehaviour)c);
			return c;
		}

		// Calls the named method, private too, on every script of this object, as an animation
		// event does.
		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (m == null || !(c is MonoBehaviour)) continue;
				received = true;
				try { m.Invoke(c, null); }
				catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
			// Where no script has the method, Unity logs an error and carries on; this stub throws
			// MissingMethodException instead, so the calling test fails there.
			if (!received) throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
		}

		// The active scene object of that name.
		public static GameObject Find(string name)
		{
			// Unity's Find also takes a path with slashes; this stub compares only the plain name,
			// against scene objects.
			return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal bool InScene
		{
			get
			{
				if (!IsAlive) return false;
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.asset) return false;
				return true;
			}
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Camera camera { get { return owner.camera; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		internal override bool IsAlive { get { return base.IsAlive && owner != null && owner.IsAlive; } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }

		// Copies the component's data onto a fresh component of a copied object.
		internal virtual void CopyTo(Component copy, Dictionary<Object, Object> map) { Engine.CopyFields(this, copy, map); }
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// The world position: the parent's position plus the local one (no parent rotation or scale).
		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		// Setting the parent keeps the world position, as in Unity.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = world;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		// Makes this a child of p without moving it: used while a copy is being built.
		internal void Attach(Transform p)
		{
			parentTransform = p;
			p.children.Add(this);
		}

		internal override void CopyTo(Component copy, Dictionary<Object, Object> map)
		{
			Transform t = (Transform)copy;
			t.localPosition = localPosition;
			t.localRotation = localRotation;
			t.localScale = localScale;
		}
	}
}

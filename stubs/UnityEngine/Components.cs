// A stand-in for the Unity engine: renderer, animation, audio, physics and camera components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Material() { }
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	// No clip data exists: a clip that is played plays until another is played.
	public class Animation : Behaviour
	{
		string playing;

		// Host side: every clip played on this object, in order.
		[NonSerialized] public List<string> Played = new List<string>();

		public bool Play(string animation)
		{
			playing = animation;
			Played.Add(animation);
			return true;
		}

		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		// Host side: every clip played on this source, in order.
		[NonSerialized] public List<AudioClip> Played = new List<AudioClip>();

		// As in Unity, a source whose object is not active plays nothing.
		public void PlayOneShot(AudioClip clip) { if (gameObject.active) Played.Add(clip); }

		// A new object at that point plays the clip. Clips hold no sound here, so it stays until
		// the next level is loaded.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			go.AddComponent<AudioSource>().PlayOneShot(clip);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	// A box: its size is the transform's localScale unless one is given.
	public class Collider : Component
	{
		Vector3? boxSize;

		public Vector3 size { get { return boxSize ?? transform.localScale; } set { boxSize = value; } }

		internal bool Contains(float x, float y)
		{
			Vector3 c = transform.position, s = size;
			return Math.Abs(x - c.x) <= s.x / 2 && Math.Abs(y - c.y) <= s.y / 2;
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a = transform.position, b = other.transform.position, sa = size, sb = other.size;
			return Math.Abs(a.x - b.x) <= (sa.x + sb.x) / 2 && Math.Abs(a.y - b.y) <= (sa.y + sb.y) / 2;
		}

		internal override void CopyTo(Component copy, Dictionary<Object, Object> map) { ((Collider)copy).boxSize = boxSize; }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// The nearest (smallest z) collider box of an active object, not on layer 2 (Ignore Raycast),
		// that holds the ray's x and y. Ties go to the object made last.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Collider best = null;
			foreach (GameObject g in Engine.SceneObjects())
			{
				Collider c = g.collider;
				if (c == null || g.layer == 2 || !g.activeInHierarchy || !c.Contains(ray.origin.x, ray.origin.y)) continue;
				if (best == null || g.transform.position.z <= best.transform.position.z) best = c;
			}
			if (best == null) return false;
			hitInfo.collider = best;
			hitInfo.point = new Vector3(ray.origin.x, ray.origin.y, best.transform.position.z);
			return true;
		}
	}

	// An orthographic camera over the fixed 800 x 480 screen.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in Engine.SceneObjects())
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.camera != null) return g.camera;
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float k = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * k, c.y + (position.y - Screen.height / 2f) * k, c.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 p = ScreenToWorldPoint(position);
			return new Ray(new Vector3(p.x, p.y, transform.position.z), new Vector3(0, 0, 1));
		}
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}
}

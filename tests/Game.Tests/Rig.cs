using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the engine's part as a scene would: placeholder objects with the names, tags, positions
/// and boxes the scripts use, the camera, the fade object, taps, drags and held arrows, and the
/// shared scene rig (hero, arrows, the bag with five slots, ten item materials, a save object).
/// </summary>
public static class Rig
{
	static Dictionary<FieldInfo, object> statics;
	public static string SaveFolder;

	public static string SaveFile { get { return Path.Combine(SaveFolder, "UserData.xml"); } }

	/// <summary>An empty scene, the game's statics as a fresh start has them, saves in a new folder.</summary>
	public static void NewGame()
	{
		Engine.Reset();
		UnityEngine.Random.seed = 1;
		FieldInfo[] fields = typeof(Database).Assembly.GetTypes()
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsArray).ToArray();
		if (statics == null) statics = fields.ToDictionary(f => f, f => f.GetValue(null));
		foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, s.Value);
		SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", SaveFolder);
	}

	/// <summary>A placeholder object with a renderer, an animation and an audio source.</summary>
	public static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, z);
		g.AddComponent<Renderer>();
		g.AddComponent<Animation>();
		g.AddComponent<AudioSource>();
		return g;
	}

	/// <summary>Gives the object a collider box (w x h) and a tag, so a ray can hit it.</summary>
	public static GameObject Box(GameObject g, string tag, float w = 20, float h = 20)
	{
		g.tag = tag;
		if (g.collider == null) g.AddComponent<Collider>();
		g.collider.size = new Vector3(w, h, 1);
		return g;
	}

	public static GameObject Box(string name, string tag, float x, float y, float z = 0, float w = 20, float h = 20)
	{
		return Box(Make(name, x, y, z), tag, w, h);
	}

	public static GameObject At(GameObject g, float x, float y, float z = 0)
	{
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	/// <summary>The script on a new object (or the given one), its empty public fields filled.</summary>
	public static T Script<T>(GameObject g = null) where T : MonoBehaviour
	{
		T s = (g ?? Make(typeof(T).Name)).AddComponent<T>();
		Fill(s);
		return s;
	}

	/// <summary>
	/// Fills each empty public field of a script with a placeholder named after it: an object (no
	/// collider), a material, a clip, a script on its own object, or the elements of a set-up array.
	/// </summary>
	public static void Fill(object script)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.DeclaringType.Assembly != typeof(Database).Assembly) continue;
			object value = f.GetValue(script);
			Array array = value as Array;
			if (array != null)
				for (int i = 0; i < array.Length; i++)
				{
					if (array.GetValue(i) == null || (array.GetValue(i) is UnityEngine.Object && !(UnityEngine.Object)array.GetValue(i)))
						array.SetValue(Placeholder(f.FieldType.GetElementType(), f.Name + "_" + i), i);
				}
			else if (value == null || (value is UnityEngine.Object && !(UnityEngine.Object)value))
				f.SetValue(script, Placeholder(f.FieldType, f.Name));
		}
	}

	static object Placeholder(Type type, string name)
	{
		if (type == typeof(GameObject)) return Make(name);
		if (type == typeof(Material)) return new Material(name);
		if (type == typeof(AudioClip)) return new AudioClip(name);
		if (typeof(MonoBehaviour).IsAssignableFrom(type)) return Make(name).AddComponent(type);
		if (type == typeof(string)) return string.Empty;
		return null;
	}

	/// <summary>Sets a public field of a script by name (used to hand a scene's shared objects to it).</summary>
	public static void Set(object script, string field, object value)
	{
		FieldInfo f = script.GetType().GetField(field);
		if (f != null) f.SetValue(script, value);
	}

	public static GameObject Camera(float x = 0, float y = 0)
	{
		GameObject g = Make("Main Camera", x, y, -10, "MainCamera");
		g.AddComponent<Camera>().orthographicSize = 240;
		return g;
	}

	/// <summary>The fade object every scene has; made first so it starts first.</summary>
	public static StaticFadeInOut Fade()
	{
		return Make("Fade").AddComponent<StaticFadeInOut>();
	}

	public static Vector3 ScreenOf(Vector3 world)
	{
		Camera cam = UnityEngine.Camera.main;
		float k = 2f * cam.orthographicSize / Screen.height;
		Vector3 c = cam.transform.position;
		return new Vector3((world.x - c.x) / k + Screen.width / 2f, (world.y - c.y) / k + Screen.height / 2f, 0);
	}

	public static void Press(Vector3 world) { Engine.SetPointer(ScreenOf(world), true); Engine.Step(); }
	public static void Press(GameObject g) { Press(g.transform.position); }

	/// <summary>Moves the held pointer (a drag) for one frame.</summary>
	public static void DragTo(Vector3 world) { Press(world); }
	public static void DragTo(GameObject g) { Press(g.transform.position); }

	public static void Release() { Engine.SetPointer(Input.mousePosition, false); Engine.Step(); }

	public static void Tap(GameObject g) { Press(g); Release(); }
	public static void Tap(Vector3 world) { Press(world); Release(); }

	/// <summary>Holds the pointer on the object for that many frames, then lets go.</summary>
	public static void Hold(GameObject g, int frames)
	{
		Engine.SetPointer(ScreenOf(g.transform.position), true);
		for (int i = 0; i < frames; i++) Engine.Step();
		Release();
	}

	/// <summary>Presses on one object, drags to another and lets go there.</summary>
	public static void Drag(GameObject from, GameObject to) { Press(from); DragTo(to); Release(); }

	/// <summary>Puts an item in bag slot n (1..5) as Database.Inventory_Item_n/Inventory_Active_n.</summary>
	public static void Carry(int n, string item)
	{
		typeof(Database).GetField("Inventory_Active_" + n).SetValue(null, true);
		typeof(Database).GetField("Inventory_Item_" + n).SetValue(null, item);
	}

	public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }

	/// <summary>How many times that scene was loaded.</summary>
	public static int Loads(string scene) { return Engine.LoadedLevels.Count(l => l == scene); }

	public static bool Played(GameObject g, string clip) { return g.animation.Played.Contains(clip); }

	public static bool Sounded(GameObject g, AudioClip clip) { return g.audio.Played.Contains(clip); }

	// ---------------- the shared scene rig ----------------

	public class Stage
	{
		public GameObject Cam, Hero, Foot_Sound, Right_Arrow, Left_Arrow, Bag_Button, Bag_Box;
		public GameObject[] Slots = new GameObject[5];
		public Material[] Item_Materials = new Material[10];
		public _GameSaveLoad SaveLoad;
		public StaticFadeInOut Fade;
	}

	/// <summary>
	/// The shared rig: camera, fade, save object, the hero named Character (Character script, tag
	/// Player) at (-140,-15), arrows, the bag button with its closed box and five slots Game_Item_0..4
	/// at their homes, and ten item materials. Scene scripts get these through <see cref="Scene{T}"/>.
	/// </summary>
	public static Stage NewStage()
	{
		Stage s = new Stage();
		s.Fade = Fade();
		s.Cam = Camera();
		s.SaveLoad = Make("SaveLoad").AddComponent<_GameSaveLoad>();
		s.Hero = Box(Make("Character", -140, -15, 0), "Player", 20, 40);
		s.Foot_Sound = Make("Foot_Sound");
		s.Foot_Sound.transform.parent = s.Hero.transform;
		Character c = s.Hero.AddComponent<Character>();
		c.Foot_Sound = s.Foot_Sound;
		s.Right_Arrow = Box("Right_Arrow", "Right_Arrow", 300, -200, -5, 40, 40);
		s.Left_Arrow = Box("Left_Arrow", "Left_Arrow", -300, -200, -5, 40, 40);
		s.Bag_Button = Box("Game_Bag_Button", "Game_Bag_Button", 300, 200, -5, 40, 40);
		s.Bag_Box = Make("Bag_Box", 115, -45, -5);
		float[] homeX = { 90, 115, 140, 90, 115 }, homeY = { -40, -25, -35, -70, -55 };
		for (int i = 0; i < 5; i++)
		{
			s.Slots[i] = Box("Game_Item_" + i, "Game_Item_" + i, homeX[i], homeY[i], -6, 20, 20);
			s.Slots[i].transform.parent = s.Bag_Box.transform;
		}
		s.Bag_Box.SetActiveRecursively(false);
		for (int i = 0; i < 10; i++) s.Item_Materials[i] = new Material("Item_Material_" + i);
		return s;
	}

	/// <summary>A scene script on the camera object, given the rig's objects, the rest filled.</summary>
	public static T Scene<T>(Stage s) where T : MonoBehaviour
	{
		T script = s.Cam.AddComponent<T>();
		Set(script, "Character_Object", s.Hero);
		Set(script, "Foot_Sound", s.Foot_Sound);
		Set(script, "Right_Arrow", s.Right_Arrow);
		Set(script, "Left_Arrow", s.Left_Arrow);
		Set(script, "Bag_Button", s.Bag_Button);
		Set(script, "Bag_Box", s.Bag_Box);
		Set(script, "Game_Item", s.Slots);
		Set(script, "Game_Item_Material", s.Item_Materials);
		Set(script, "SaveLoad", s.SaveLoad);
		Set(script, "_iCam", s.Cam);
		Fill(script);
		return script;
	}
}

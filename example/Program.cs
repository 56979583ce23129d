// The start: plays the Unity player's part for the opening of the game. It builds the scenes the
// opening passes through (logo, 0_Orca, 1_Title, 2_Main) from blank placeholder objects, runs
// frames and taps as a player: the title, then in the main menu Options, the sound switch, the
// Options close button (which saves) and Play. It ends when the game asks for the scene Play chose.
using System;
using UnityEngine;

static class Program
{
	const string First = "Logo";

	/// <summary>
	/// Every object gets a Renderer, Animation and AudioSource so game scripts find one. Only a
	/// positive width adds a collider, sized (w, h, 1) instead of the transform's scale, and that
	/// box is what Physics.Raycast tests.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, GameObject parent = null, float w = 0, float h = 0)
	{
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<Renderer>();
		g.AddComponent<Animation>();
		g.AddComponent<AudioSource>();
		if (w > 0) g.AddComponent<Collider>().size = new Vector3(w, h, 1);
		if (parent != null) g.transform.parent = parent.transform;
		return g;
	}

	static GameObject Button(string name, string tag, float x, float y, GameObject parent = null)
	{
		return Make(name, tag, x, y, parent, 60, 40);
	}

	/// <summary>
	/// Every scene needs one: its Start lowers the fade flag left from the last scene, and its
	/// Update performs the scene change a script asks for.
	/// </summary>
	static void Fade() { Make("Fade").AddComponent<StaticFadeInOut>(); }

	/// <summary>
	/// Tagged MainCamera so Camera.main finds it. The scale factor is k = 2 * 240 / 480 = 1, so one
	/// screen pixel is one world unit and screen (400, 240) is world (0, 0).
	/// </summary>
	static GameObject Camera()
	{
		GameObject cam = Make("Main Camera", "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 240;
		return cam;
	}

	/// <summary>
	/// Deactivated together with its children, so neither button can be hit by a raycast until a
	/// script shows the box.
	/// </summary>
	static GameObject YesNoBox(string name)
	{
		GameObject box = Make(name, "Untagged", 0, 60);
		Button("Button_Yes", "Button_Yes", -50, 60, box);
		Button("Button_No", "Button_No", 50, 60, box);
		box.SetActiveRecursively(false);
		return box;
	}

	static void Main_Scene()
	{
		Fade();
		GameObject db = Make("Database");
		_GameSaveLoad save = db.AddComponent<_GameSaveLoad>();
		db.AddComponent<Database>().SaveLoad = save;

		Main_CameraRay menu = Camera().AddComponent<Main_CameraRay>();
		menu.SaveLoad = save;
		menu.Play_Button = Button("Play_Button", "Main_Play_Button", 0, 0);
		menu.Option_Button = Button("Option_Button", "Main_Option_Button", -200, -150);
		menu.Help_Button = Button("Help_Button", "Main_Help_Button", -100, -150);
		menu.Exit_Button = Button("Exit_Button", "Main_Exit_Button", 100, -150);
		menu.Reset_Button = Button("Reset_Button", "Main_Reset_Button", 200, -150);
		Button("FaceBook", "FaceBook", 350, 200);
		// The option controls are children of Option_Box at y = 150, 70 apart, so showing or
		// hiding the box carries them along.
		menu.Option_Box = Make("Option_Box", "Untagged", 0, 150);
		menu.Option_Sound_Control = Button("Sound_Control", "Main_Option_Sound_Control", -70, 150, menu.Option_Box);
		menu.Option_Vibration_Control = Button("Vibration_Control", "Main_Option_Vibration_Control", 0, 150, menu.Option_Box);
		Button("Option_Close", "Main_Option_Box_Close_Button", 70, 150, menu.Option_Box);
		menu.Help_Box = Make("Help_Box", "Untagged", 0, -60);
		Button("Help_Close", "Main_Help_Box_Close_Button", 150, -60, menu.Help_Box);
		Collection_Box gems = Make("Collection_Box", "Untagged", 0, -60, menu.Help_Box).AddComponent<Collection_Box>();
		GameObject[] gem = new GameObject[7];
		// Seven gems 30 apart: i = 0 gives x = -90, and i = 6 gives -90 + 180 = 90.
		for (int i = 0; i < 7; i++) gem[i] = Make("SoulGem_" + (i + 1), "Untagged", -90 + 30 * i, -60, gems.gameObject);
		gems.SoulGem_1 = gem[0]; gems.SoulGem_2 = gem[1]; gems.SoulGem_3 = gem[2]; gems.SoulGem_4 = gem[3];
		gems.SoulGem_5 = gem[4]; gems.SoulGem_6 = gem[5]; gems.SoulGem_7 = gem[6];
		menu.Exit_Box = YesNoBox("Exit_Box");
		menu.Reset_Box = YesNoBox("Reset_Box");
		menu.Option_Control_On = new Material("Option_Control_On");
		menu.Option_Control_Off = new Material("Option_Control_Off");
		menu.Button_On = new AudioClip("Button_On");
		menu.Button_Off = new AudioClip("Button_Off");
		menu.Collecetion_Sound = new AudioClip("Collecetion_Sound");
	}

	// Steps frames until that scene is loaded (or a scene with no builder, when name is null).
	static void Until(string name)
	{
		// 1800 steps of the default 1/30 s make the one minute of game time that the message
		// names.
		for (int frame = 0; frame < 30 * 60; frame++)
		{
			string level = Application.loadedLevelName;
			if (name == null ? !Engine.Levels.ContainsKey(level) : level == name) return;
			Engine.Step();
		}
		throw new TimeoutException("The game did not load " + (name ?? "the next scene") + " within a minute.");
	}

	static void Run(float seconds) { Engine.Run(seconds); }

	static void Tap(string what)
	{
		GameObject g = GameObject.Find(what);
		// Adds half the screen, which undoes the camera's mapping: Sound_Control at (-70, 150)
		// becomes screen (330, 390), and ScreenToWorldPoint turns that back into (-70, 150).
		Vector3 screen = new Vector3(g.transform.position.x + Screen.width / 2f, g.transform.position.y + Screen.height / 2f, 0);
		Console.WriteLine("Tap: " + what);
		// Down and up fall on separate steps, so the game sees the press on one frame and the
		// release on the next.
		Engine.SetPointer(screen, true);
		Engine.Step();
		Engine.SetPointer(screen, false);
		Engine.Step();
		Run(0.5f);
	}

	static void Main()
	{
		Engine.Levels[First] = () => { Fade(); Make("Logo").AddComponent<LogoTime2>(); };
		Engine.Levels["0_Orca"] = () => { Fade(); Make("Logo").AddComponent<LogoTime>(); };
		Engine.Levels["1_Title"] = () => { Fade(); Camera(); Make("Title").AddComponent<Title_Script>(); };
		Engine.Levels["2_Main"] = Main_Scene;

		Engine.Load(First);
		Until("1_Title");
		Run(1f);
		// Title was made without a width, so it has no collider and Physics.Raycast cannot hit it;
		// what the press does depends on Title_Script.
		Tap("Title");
		Until("2_Main");
		Run(2f);
		Tap("Option_Button");
		Tap("Sound_Control");
		Console.WriteLine("Sound muted: " + Database.Check_Sound_Mute + " (AudioListener.volume " + AudioListener.volume + ")");
		Tap("Option_Close");
		Tap("Play_Button");
		// The scene Play chooses has no builder here, so waiting for any unregistered level ends
		// the run.
		Until(null);
		Console.WriteLine("The game asked for " + Application.loadedLevelName + ": the opening ends here.");
	}
}

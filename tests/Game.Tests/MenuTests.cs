/*
 * Checks the main menu, the in-game options, game over, the purchase scene and the ending. Each
 * test builds its scene from Rig boxes at screen coordinates, taps them and advances time. It then
 * asserts Database settings, the save file on disk, listener volume, vibration counts, calls sent
 * to the Android side and the order of loaded levels. Where a test reloads 2_Main, Menu is
 * registered as that level's builder so the menu and its save object come back after each load.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu, the in-game options, game over, the purchase scene and the ending.</summary>
public class MenuTests
{
	// Scene 2_Main: the fade, the Database with its save object (started first), and the menu on the camera.
	static Main_CameraRay Menu()
	{
		Rig.Fade();
		// Database and _GameSaveLoad share one object, and the menu gets the same save object, so
		// its closing and reset paths write the same file.
		_GameSaveLoad save = Rig.Make("Database").AddComponent<_GameSaveLoad>();
		save.gameObject.AddComponent<Database>().SaveLoad = save;
		Main_CameraRay m = Rig.Camera().AddComponent<Main_CameraRay>();
		m.SaveLoad = save;
		Rig.Fill(m);
		Rig.Box(Rig.At(m.Play_Button, 0, 0), "Main_Play_Button", 60, 40);
		Rig.Box(Rig.At(m.Option_Button, -200, -150), "Main_Option_Button", 60, 40);
		Rig.Box(Rig.At(m.Help_Button, -100, -150), "Main_Help_Button", 60, 40);
		Rig.Box(Rig.At(m.Exit_Button, 100, -150), "Main_Exit_Button", 60, 40);
		Rig.Box(Rig.At(m.Reset_Button, 200, -150), "Main_Reset_Button", 60, 40);
		// This extra box has no field on the menu; the tests reach it only by its name.
		Rig.Box("FaceBook", "FaceBook", 350, 200, 0, 40, 40);
		Rig.Box(Rig.At(m.Option_Sound_Control, -70, 150), "Main_Option_Sound_Control", 60, 40).transform.parent = m.Option_Box.transform;
		Rig.Box(Rig.At(m.Option_Vibration_Control, 0, 150), "Main_Option_Vibration_Control", 60, 40).transform.parent = m.Option_Box.transform;
		Rig.Box("Option_Close", "Main_Option_Box_Close_Button", 70, 150, 0, 60, 40).transform.parent = m.Option_Box.transform;
		Rig.Box("Help_Close", "Main_Help_Box_Close_Button", 150, -60, 0, 60, 40).transform.parent = m.Help_Box.transform;
		Rig.Script<Collection_Box>().transform.parent = m.Help_Box.transform;
		// Both confirm boxes get Yes and No buttons with the same names and places.
		// GameObject.Find only returns active objects, so it reaches the buttons of whichever box
		// is open.
		foreach (GameObject box in new[] { m.Exit_Box, m.Reset_Box })
		{
			Rig.Box("Button_Yes", "Button_Yes", -50, 60, 0, 60, 40).transform.parent = box.transform;
			Rig.Box("Button_No", "Button_No", 50, 60, 0, 60, 40).transform.parent = box.transform;
			box.SetActiveRecursively(false);
		}
		return m;
	}

	// A tap, then a pause past the menu's 0.1 s repeat guard.
	static void Tap(GameObject g) { Rig.Tap(g); Rig.Frames(3); }

	static void Tap(string name) { Tap(GameObject.Find(name)); }

	static bool Saved(string field, bool value)
	{
		// Matches the exact XML element in the save file, with the lowercase true or false the
		// serializer writes.
		return File.ReadAllText(Rig.SaveFile).Contains("<" + field + ">" + (value ? "true" : "false") + "</" + field + ">");
	}

	[Fact]
	public void Menu_ignores_taps_for_1_5_s_then_Play_loads_the_first_story_or_the_saved_scene()
	{
		Rig.NewGame();
		Engine.Levels["2_Main"] = () => Menu();
		Engine.Load("2_Main");
		// A tap at 1.3 s is ignored, so no fade starts; a tap at 1.6 s starts the first story
		// because no scene name is saved.
		Engine.Run(1.3f);
		Tap("Play_Button");
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(0.3f);
		Tap("Play_Button");
		Engine.Run(1.1f);
		Assert.Equal(new[] { "2_Main", "3_Story_1_1" }, Engine.LoadedLevels);

		// With a saved scene name, Play loads that scene instead of the first story.
		Database.Present_Scene_Name = "5_Forest_3";
		Engine.Load("2_Main");
		Engine.Run(1.6f);
		Tap("Play_Button");
		Engine.Run(1.1f);
		Assert.Equal(new[] { "2_Main", "3_Story_1_1", "2_Main", "5_Forest_3" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Options_switches_mute_and_vibrate_closing_saves_and_the_menu_works_again()
	{
		Rig.NewGame();
		Main_CameraRay m = null;
		Engine.Levels["2_Main"] = () => m = Menu();
		Engine.Load("2_Main");
		Engine.Run(1.6f);
		Tap(m.Option_Button);
		Assert.True(Rig.Played(m.Option_Box, "Help_Box_Active_Animation"));

		Tap(m.Option_Sound_Control);
		Assert.True(Database.Check_Sound_Mute);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Same(m.Option_Control_Off, m.Option_Sound_Control.renderer.material);
		// Two taps with no pause between them: the second falls inside the 0.1 s guard, so the
		// setting flips only once, back to unmuted.
		Rig.Tap(m.Option_Sound_Control);
		Tap(m.Option_Sound_Control);
		Assert.False(Database.Check_Sound_Mute);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Same(m.Option_Control_On, m.Option_Sound_Control.renderer.material);

		Tap(m.Option_Vibration_Control);
		Assert.True(Database.Check_Vibration_Mute);
		Assert.Same(m.Option_Control_Off, m.Option_Vibration_Control.renderer.material);
		// Muting vibration gives no buzz, while turning it back on buzzes once.
		Assert.Equal(0, Engine.Vibrations);
		Tap(m.Option_Vibration_Control);
		Assert.False(Database.Check_Vibration_Mute);
		Assert.Same(m.Option_Control_On, m.Option_Vibration_Control.renderer.material);
		Assert.Equal(1, Engine.Vibrations);

		Tap(m.Option_Sound_Control);
		// Toggles stay in memory while the box is open; the file is written only when it closes.
		Assert.False(File.Exists(Rig.SaveFile));
		Tap("Option_Close");
		Assert.True(Rig.Played(m.Option_Box, "Help_Box_InActive_Animation"));
		Assert.True(Saved("Check_Sound_Mute", true));

		Tap(m.Play_Button);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "2_Main", "3_Story_1_1" }, Engine.LoadedLevels);

		// Clearing the flag in memory before reloading shows the menu takes the saved true back,
		// on both the control and the volume.
		Database.Check_Sound_Mute = false;
		Engine.Load("2_Main");
		Engine.Step();
		Assert.Same(m.Option_Control_Off, m.Option_Sound_Control.renderer.material);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void Help_close_refreshes_the_gems_and_frees_the_menu_exit_no_closes_and_facebook_opens()
	{
		Rig.NewGame();
		Database.Collect_2 = true;
		Main_CameraRay m = Menu();
		Collection_Box gems = GameObject.Find("Collection_Box").GetComponent<Collection_Box>();
		Engine.Run(1.6f);
		Tap(m.Help_Button);
		Assert.True(Rig.Played(m.Help_Box, "Gallery_Box_Active_Animation"));
		Assert.True(gems.SoulGem_2.activeSelf);
		Assert.False(gems.SoulGem_4.activeSelf);

		// Closing help rebuilds the gem display, so a gem collected while the box was open shows
		// afterwards.
		Database.Collect_4 = true;
		Tap("Help_Close");
		Assert.True(Rig.Played(m.Help_Box, "Gallery_Box_InActive_Animation"));
		Assert.True(gems.SoulGem_4.activeSelf);

		Tap(m.Exit_Button);
		Assert.True(m.Exit_Box.activeSelf);
		Tap("Button_No");
		Assert.False(m.Exit_Box.activeSelf);
		Tap("FaceBook");
		Assert.Equal(new[] { "http://www.facebook.com/ExampleGamePage" }, Engine.OpenedURLs);
		// No level loads in this test; the link tap only records one opened URL.
		Assert.Empty(Engine.LoadedLevels);
	}

	[Fact]
	public void Reset_no_closes_the_box_yes_wipes_progress_saves_and_starts_the_story()
	{
		Rig.NewGame();
		Main_CameraRay m = Menu();
		Engine.Run(1.6f);
		Database.Present_Scene_Name = "5_Forest_3";
		Database.Get_Item_Sword = true;
		Tap(m.Reset_Button);
		Assert.True(m.Reset_Box.activeSelf);
		Tap("Button_No");
		Assert.False(m.Reset_Box.activeSelf);
		Tap(m.Reset_Button);
		// Yes clears progress, writes the save and goes straight to the first story, even though a
		// scene name was saved.
		Tap("Button_Yes");
		Assert.Equal(string.Empty, Database.Present_Scene_Name);
		Assert.False(Database.Get_Item_Sword);
		Assert.True(Saved("Get_Item_Sword", false));
		Engine.Run(1.1f);
		Assert.Equal(new[] { "3_Story_1_1" }, Engine.LoadedLevels);
	}

	[Fact]
	public void In_game_options_play_clips_toggle_and_save_settings_show_help_and_exit_to_the_menu()
	{
		Rig.NewGame();
		// Vibration starts muted, so on the first step the controls must show Vibration_Off and
		// Sound_On.
		Database.Check_Vibration_Mute = true;
		Rig.Fade();
		Rig.Camera();
		Button_Interface b = Rig.Script<Button_Interface>();
		Rig.Box(Rig.At(b.Option_Button, -300, 200), "Main_Option_Button", 40, 40);
		Rig.Box(Rig.At(b.Sound_Check, -250, 200), "Main_Option_Sound_Control", 40, 40);
		Rig.Box(Rig.At(b.Vibration_Check, -200, 200), "Main_Option_Vibration_Control", 40, 40);
		GameObject close = Rig.Box("Close", "Main_Option_Box_Close_Button", -150, 200, 0, 40, 40);
		GameObject help = Rig.Box("Help", "Main_Help_Button", -100, 200, 0, 40, 40);
		GameObject exit = Rig.Box("Exit", "Main_Exit_Button", -50, 200, 0, 40, 40);
		b.Collection_Box_Object.SetActiveRecursively(false);
		Engine.Step();
		Assert.Same(b.Vibration_Off, b.Vibration_Check.renderer.material);
		Assert.Same(b.Sound_On, b.Sound_Check.renderer.material);

		Rig.Tap(b.Option_Button);
		Assert.True(Rig.Played(b.Option_Button, "Option_Animation") && Rig.Played(b.Option_Box, "Option_Animation_2"));
		Rig.Tap(close);
		Assert.True(Rig.Played(b.Option_Button, "Option_Animation_Down") && Rig.Played(b.Option_Box, "Option_Animation_2_Up"));
		// Opening and closing play matching animation pairs and the two button clips, in that
		// order.
		Assert.Equal(new[] { b.Button_On, b.Button_Off }, b.audio.Played);

		// In-game toggles save at once, unlike the main menu's options, which save on close.
		Rig.Tap(b.Sound_Check);
		Assert.True(Database.Check_Sound_Mute && Saved("Check_Sound_Mute", true));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Same(b.Sound_Off, b.Sound_Check.renderer.material);
		Rig.Tap(b.Vibration_Check);
		Assert.False(Database.Check_Vibration_Mute || !Saved("Check_Vibration_Mute", false));
		Assert.Equal(1, Engine.Vibrations);
		Assert.Same(b.Vibration_On, b.Vibration_Check.renderer.material);
		Rig.Tap(b.Sound_Check);
		Assert.False(Database.Check_Sound_Mute || !Saved("Check_Sound_Mute", false));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Same(b.Sound_On, b.Sound_Check.renderer.material);
		Rig.Tap(b.Vibration_Check);
		Assert.True(Database.Check_Vibration_Mute && Saved("Check_Vibration_Mute", true));
		Assert.Equal(1, Engine.Vibrations);
		Assert.Same(b.Vibration_Off, b.Vibration_Check.renderer.material);

		// Help toggles the collection box. The second tap hides it and clears Initialize_Check, so
		// the next open rebuilds the gems.
		Rig.Tap(help);
		Assert.True(b.Collection_Box_Object.activeSelf);
		Assert.False(b.Animation_Box.activeSelf);
		Collection_Box.Initialize_Check = true;
		Rig.Tap(help);
		Assert.False(b.Collection_Box_Object.activeSelf || Collection_Box.Initialize_Check);

		// Deleting the file shows the exit button saves before fading to 2_Main.
		File.Delete(Rig.SaveFile);
		Rig.Tap(exit);
		Assert.True(File.Exists(Rig.SaveFile));
		Engine.Run(1.1f);
		Assert.Equal(new[] { "2_Main" }, Engine.LoadedLevels);
	}

	[Fact]
	public void Game_over_returns_to_the_saved_scene_on_a_tap_or_to_the_menu_after_5_s_once()
	{
		Rig.NewGame();
		Engine.Levels["GameOver"] = () => { Rig.Fade(); Rig.Camera(); Rig.Script<GameOver>(); };
		Database.Present_Scene_Name = "5_Forest_2";
		Engine.Load("GameOver");
		Engine.Run(4.5f);
		// A tap at 4.5 s sets the fade target to the saved scene; the second tap adds no second
		// load.
		Rig.Tap(Vector3.zero);
		Assert.Equal("5_Forest_2", StaticFadeInOut.Load_Scene_Name);
		Rig.Tap(Vector3.zero);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "GameOver", "5_Forest_2" }, Engine.LoadedLevels);

		Database.Present_Scene_Name = string.Empty;
		Engine.Load("GameOver");
		// With no saved scene and no tap, nothing starts before 4.9 s. By 5.1 s the fade targets
		// 2_Main, and only one load follows in the next 3 s.
		Engine.Run(4.9f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(0.2f);
		Assert.Equal("2_Main", StaticFadeInOut.Load_Scene_Name);
		Engine.Run(3f);
		Assert.Equal(new[] { "GameOver", "5_Forest_2", "GameOver", "2_Main" }, Engine.LoadedLevels);
	}

	static Purchase_Scripts Shop()
	{
		Rig.Fade();
		Rig.Camera();
		Purchase_Scripts p = Rig.Script<Purchase_Scripts>();
		Rig.Box("Buy", "Button_Buy", -100, 0, 0, 80, 40);
		Rig.Box("Close", "Button_Close", 100, 0, 0, 80, 40);
		// Steps once so the shop's start logic has run before the caller taps.
		Engine.Step();
		return p;
	}

	[Fact]
	public void Buy_asks_the_store_which_leaves_the_game_unpaid_and_Close_goes_to_the_menu_once()
	{
		Rig.NewGame();
		Shop();
		// Buy sends one purchase request to the Android side. The test sends no reply, so nothing
		// unlocks and no level loads within 2 s.
		Rig.Tap(GameObject.Find("Buy"));
		Engine.Run(2f);
		Assert.Equal(new[] { "purchaseTest(Purchase Item)" }, Engine.AndroidCalls);
		Assert.False(Database.Check_Purchase || Database.InActiveAD);
		Assert.Empty(Engine.LoadedLevels);

		// Two Close taps and a Buy after them still give one load of 2_Main and no second store
		// request.
		Rig.Tap(GameObject.Find("Close"));
		Rig.Tap(GameObject.Find("Close"));
		Rig.Tap(GameObject.Find("Buy"));
		Engine.Run(1.1f);
		Assert.Equal(new[] { "2_Main" }, Engine.LoadedLevels);
		Assert.Single(Engine.AndroidCalls);
		Assert.False(Database.Check_Purchase);
	}

	[Fact]
	public void The_stores_paid_callback_unlocks_saves_and_goes_to_the_cave_and_a_restart_keeps_it()
	{
		Rig.NewGame();
		// Calling the success callback directly sets both flags, sends the ad call, saves both
		// flags and loads the cave.
		Shop().Purchase_Full_Version("Purchase OK");
		Assert.True(Database.Check_Purchase && Database.InActiveAD);
		Assert.Equal(new[] { "callTest(InActive AD)" }, Engine.AndroidCalls);
		Assert.True(Saved("Check_Purchase", true) && Saved("InActiveAD", true));
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_2" }, Engine.LoadedLevels);

		// Clearing the flags and rebuilding the menu shows the save restores them, and the
		// restored purchase sends the ad call a second time.
		Database.Check_Purchase = Database.InActiveAD = false;
		Engine.Load("2_Main");
		Menu();
		Engine.Step();
		Assert.True(Database.Check_Purchase && Database.InActiveAD);
		Assert.Equal(2, Engine.AndroidCalls.Count(c => c == "callTest(InActive AD)"));
	}

	[Fact]
	public void Portal_leads_to_the_credits_the_ending_and_back_to_the_menu()
	{
		Rig.NewGame();
		Engine.Levels["7_1_Credit"] = () => { Rig.Fade(); Rig.Script<Credit_Animation>(); };
		Engine.Levels["7_2_Ending"] = () => { Rig.Fade(); Rig.Script<Ending_CameraRay>(); };
		Rig.Fade();
		Portal portal = Rig.Script<Portal>();
		portal.Portal_In.AddComponent<Portal_In>();
		portal.Portal_In.SetActive(false);
		// At x -21 nothing happens within a second; at x -19 the portal fires on the next step,
		// showing Portal_In and hiding the hero and itself.
		Rig.At(portal.Character, -21, 0);
		Engine.Run(1f);
		Assert.True(portal.gameObject.activeSelf);
		Rig.At(portal.Character, -19, 0);
		Engine.Step();
		Assert.True(portal.Portal_In.activeSelf);
		Assert.False(portal.Character.activeSelf || portal.gameObject.activeSelf);

		// The fade starts between 3.9 and 4.1 s after entry, and the credits load about a second
		// later.
		Engine.Run(3.9f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(0.2f);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "7_1_Credit" }, Engine.LoadedLevels);

		Engine.Step();
		// Next_Scene on the credits moves to the ending, which fades to the menu between 9.7 and
		// 10.1 s after it loads.
		GameObject.Find("Credit_Animation").SendMessage("Next_Scene");
		Engine.Run(1.1f);
		Engine.Run(9.7f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(0.4f);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "7_1_Credit", "7_2_Ending", "2_Main" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}
}

/*
 * Drives the game's core scripts through the Rig and Engine test tools. Each test starts from
 * Rig.NewGame and builds its scene objects by hand. It then advances simulated time with
 * Engine.Run or Engine.Step. Finally it checks the static Database fields, the save file on disk
 * and the levels Engine recorded as loaded. The Database fields are static and shared between
 * tests, so each test resets them before building anything.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The boot chain, saving and loading, the reset and the collection box.</summary>
public class CoreTests
{
	[Fact]
	public void Boot_chain_goes_logo_orca_title_main_each_once()
	{
		Rig.NewGame();
		// Registers builders for the next two levels so Engine.Load can rebuild each scene when
		// the chain reaches it; the scene built below is the first logo.
		Engine.Levels["0_Orca"] = () => { Rig.Fade(); Rig.Script<LogoTime>(); };
		Engine.Levels["1_Title"] = () => { Rig.Fade(); Rig.Camera(); Rig.Script<Title_Script>(); };
		Rig.Fade();
		Rig.Script<LogoTime2>();

		// The fade must not have started by 2.9 s but must be running by 3.1 s, so the first logo
		// holds for about three seconds; no level loads until roughly a second after the fade
		// begins.
		Engine.Run(2.9f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(0.2f);
		Assert.True(StaticFadeInOut.Static_FadeInOut_Check);
		Assert.Empty(Engine.LoadedLevels);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "0_Orca" }, Engine.LoadedLevels);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);

		// Within five seconds the orca scene hands on to the title; the title then needs a press
		// and a release, two seconds apart, before 2_Main loads.
		Engine.Run(5f);
		Assert.Equal(new[] { "0_Orca", "1_Title" }, Engine.LoadedLevels);
		Engine.Run(2f);
		Rig.Press(Vector3.zero);
		Engine.Run(2f);
		Rig.Release();
		Engine.Run(2f);
		Assert.Equal(new[] { "0_Orca", "1_Title", "2_Main" }, Engine.LoadedLevels);
	}

	/// <summary>
	/// Builds the scene that owns saving: a Database whose SaveLoad points at a _GameSaveLoad on
	/// its own object.
	/// </summary>
	static _GameSaveLoad DatabaseScene()
	{
		_GameSaveLoad save = Rig.Make("SaveLoad").AddComponent<_GameSaveLoad>();
		Database db = Rig.Make("Database").AddComponent<Database>();
		db.SaveLoad = save;
		return save;
	}

	[Fact]
	public void Save_then_load_in_a_new_scene_brings_the_statics_back()
	{
		Rig.NewGame();
		_GameSaveLoad save = DatabaseScene();
		// On the first step with no save file, the Database places the hero at (-140, -20, 0) and
		// writes nothing to disk.
		Engine.Step();
		Assert.Equal(new Vector3(-140, -20, 0), Database.Character_Position);
		Assert.False(File.Exists(Rig.SaveFile));

		Database.Inventory_Item_2 = "Game_Item_Sword";
		Database.Inventory_Active_2 = true;
		Database.Remove_Trap_Wolf = true;
		Database.Character_Position = new Vector3(40, -15, 0);
		Database.Collect_3 = true;
		Database.Check_Sound_Mute = true;
		Database.Check_Vibration_Mute = true;
		Database.Present_Scene_Name = "6_Cave_2";
		save.SaveData();
		Assert.Contains("<Present_Scene_Name>6_Cave_2</Present_Scene_Name>", File.ReadAllText(Rig.SaveFile));

		// Clears the same fields in memory, so the asserts below can only pass if the reload
		// restores them from the file.
		Database.Inventory_Item_2 = string.Empty;
		Database.Inventory_Active_2 = false;
		Database.Remove_Trap_Wolf = false;
		Database.Collect_3 = false;
		Database.Check_Sound_Mute = false;
		Database.Check_Vibration_Mute = false;
		Database.Present_Scene_Name = string.Empty;
		// Loading 2_Main and rebuilding the database scene makes it start again and read the file;
		// the restored mute setting also sets the listener volume to 0.
		Engine.Load("2_Main");
		DatabaseScene();
		Engine.Step();

		Assert.Equal("Game_Item_Sword", Database.Inventory_Item_2);
		Assert.True(Database.Inventory_Active_2);
		Assert.True(Database.Remove_Trap_Wolf);
		Assert.Equal(new Vector3(40, -15, 0), Database.Character_Position);
		Assert.True(Database.Collect_3);
		Assert.True(Database.Check_Sound_Mute);
		Assert.True(Database.Check_Vibration_Mute);
		Assert.Equal("6_Cave_2", Database.Present_Scene_Name);
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void Reset_clears_progress_keeps_collection_and_settings_and_saves_once()
	{
		Rig.NewGame();
		DatabaseScene();
		Engine.Step();
		Database.Get_Item_Stone = true;
		Database.Used_Item_Stone = true;
		Database.Inventory_Item_1 = "Game_Item_Stone";
		Database.Inventory_Active_1 = true;
		Database.Remove_Trap_Rope = true;
		Database.Puzzle_Active_1 = true;
		Database.Present_Scene_Name = "4_Village_2";
		Database.Collect_6 = true;
		Database.Check_Sound_Mute = true;

		// Raising the flag and stepping once runs the reset. Progress fields go back to false or
		// empty, while collected gems and sound settings stay. The flag clears itself and exactly
		// one save is logged.
		Database.Reset_Database = true;
		Engine.Step();

		Assert.False(Database.Reset_Database);
		Assert.False(Database.Get_Item_Stone || Database.Used_Item_Stone || Database.Inventory_Active_1);
		Assert.Equal(string.Empty, Database.Inventory_Item_1);
		Assert.False(Database.Remove_Trap_Rope || Database.Puzzle_Active_1);
		Assert.Equal(string.Empty, Database.Present_Scene_Name);
		Assert.True(Database.Collect_6 && Database.Check_Sound_Mute);
		Assert.Single(Engine.Logs, l => l.StartsWith("Save : "));
		Assert.Contains("<Collect_6>true</Collect_6>", File.ReadAllText(Rig.SaveFile));
	}

	[Fact]
	public void Collection_box_shows_exactly_the_collected_gems_and_refreshes_when_cleared()
	{
		Rig.NewGame();
		// Gems 2 and 5 are set before the box starts, so its first step shows only those two, at
		// indexes 1 and 4 of the array below.
		Database.Collect_2 = true;
		Database.Collect_5 = true;
		Collection_Box box = Rig.Script<Collection_Box>();
		Engine.Step();
		GameObject[] gems = { box.SoulGem_1, box.SoulGem_2, box.SoulGem_3, box.SoulGem_4, box.SoulGem_5, box.SoulGem_6, box.SoulGem_7 };
		Assert.Equal(new[] { false, true, false, false, true, false, false }, gems.Select(g => g.activeSelf));
		Assert.True(Collection_Box.Initialize_Check);

		// A gem set later is not shown while Initialize_Check is still true; clearing that flag
		// makes the next step rebuild the display from the Database.
		Database.Collect_3 = true;
		Engine.Step();
		Assert.False(box.SoulGem_3.activeSelf);
		Collection_Box.Initialize_Check = false;
		Engine.Step();
		Assert.Equal(new[] { false, true, true, false, true, false, false }, gems.Select(g => g.activeSelf));
	}
}

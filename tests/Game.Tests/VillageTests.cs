/*
 * Runs the village, village 2, ship and first forest scenes on the shared Rig stage with the scene
 * script on the camera, driving them with taps, holds and slot drags. The bag slots are
 * Database.Inventory_Item_n and Inventory_Active_n, shown with Item_Materials. Level loads are
 * checked through Engine.LoadedLevels after Engine.Run lets the fade finish. Engine.Levels can
 * register a builder that stands up the next scene's stage when its level loads.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>4_Village, 4_Village_2 (with the mechanics every scene script shares), the ship and 5_Forest_1.</summary>
public class VillageTests
{
	/// <summary>
	/// The stone and rope get tagged boxes so taps and drops can hit them. One step runs Start,
	/// which saves the scene and hides anything already taken.
	/// </summary>
	static Village_2_CameraRay Village2(Rig.Stage s)
	{
		Village_2_CameraRay v = Rig.Scene<Village_2_CameraRay>(s);
		Rig.At(Rig.Box(v.Stone_Object, "Game_Item_Stone"), -60, 50);
		Rig.At(Rig.Box(v.Rope_Object, "4_2_Village_Rope"), 0, 50);
		Engine.Step();
		return v;
	}

	static void Drag(GameObject slot, Vector3 to)
	{
		Rig.Press(slot);
		Rig.DragTo(to);
		// While it is dragged, the slot is on layer 2 and follows the pointer in x and y. Release
		// puts it back on layer 0.
		Assert.Equal(2, slot.layer);
		Assert.Equal(new Vector2(to.x, to.y), (Vector2)slot.transform.position);
		Rig.Release();
		Assert.Equal(0, slot.layer);
	}

	[Fact]
	public void Shared_mechanics_in_4_Village_2_save_bag_pickup_drag_miss_and_edge()
	{
		Rig.NewGame();
		Database.Inventory_Item_1 = "Game_Item_Apple";
		Database.Inventory_Active_1 = true;
		Rig.Stage s = Rig.NewStage();
		Village_2_CameraRay v = Village2(s);
		Assert.Equal("4_Village_2", Database.Present_Scene_Name);
		Assert.Contains("<Present_Scene_Name>4_Village_2</Present_Scene_Name>", File.ReadAllText(Rig.SaveFile));
		// The apple in bag slot 1 shows material 1 on Slots[0]. The stone later shows material 0.
		Assert.Same(s.Item_Materials[1], s.Slots[0].renderer.material);

		// Ten held frames take the hero from -140 to -130, one unit per frame.
		Rig.Hold(s.Right_Arrow, 10);
		Assert.Equal(-130f, s.Hero.transform.position.x);

		Rig.Tap(s.Bag_Button);
		Assert.True(s.Bag_Box.activeSelf && s.Slots[0].activeSelf);
		// Opening the bag shows only the slots whose Inventory_Active flag is set.
		Assert.False(s.Slots[1].activeSelf || s.Slots[4].activeSelf);
		Rig.Tap(v.Stone_Object);
		Assert.False(v.Stone_Object.activeSelf);
		// The stone goes into the first free slot, so Slots[1] and the Database entries with
		// suffix 2 are used.
		Assert.True(s.Slots[1].activeSelf);
		Assert.Same(s.Item_Materials[0], s.Slots[1].renderer.material);
		Assert.True(Database.Get_Item_Stone && Database.Inventory_Active_2);
		Assert.Equal("Game_Item_Stone", Database.Inventory_Item_2);

		// Dropping the apple on empty ground plays the missing sound. The slot returns home to
		// (90, -40), but at z -7 rather than the rig's -6, and the item stays in the bag.
		Drag(s.Slots[0], new Vector3(-60, 100));
		Assert.True(Rig.Sounded(s.Cam, v.Missing_Sound));
		Assert.Equal(new Vector3(90, -40, -7), s.Slots[0].transform.position);
		Assert.True(Database.Inventory_Active_1);

		Rig.Tap(s.Bag_Button);
		Assert.False(s.Bag_Box.activeSelf);
		Assert.Equal(new[] { "Hat_Spin", "Hat_Get", "Hat_Spin_Back" }, s.Bag_Button.animation.Played);

		Rig.Stage next = null;
		// When 4_Village loads, a new stage is built with the village script, so its hero and
		// slots can be checked against the saved values.
		Engine.Levels["4_Village"] = () => { next = Rig.NewStage(); Rig.Scene<Village_CameraRay>(next); };
		Rig.Hold(s.Left_Arrow, 30);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "4_Village" }, Engine.LoadedLevels);
		Assert.Equal(new Vector3(50, -20, 0), Database.Character_Position);
		Assert.True(Database.Lusca_Sight_Left);
		Engine.Step();
		Assert.Equal(new Vector3(50, -20, 0), next.Hero.transform.position);
		Assert.Equal(new[] { "Wait2" }, next.Hero.animation.Played);
		// The stone taken in the earlier scene still shows in the new stage's second slot, read
		// back from Database.
		Assert.Same(next.Item_Materials[0], next.Slots[1].renderer.material);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Full_bag_shows_each_item_material_and_leaves_the_stone()
	{
		Rig.NewGame();
		Database.Inventory_Item_1 = "Game_Item_Trap";
		Database.Inventory_Item_2 = "Game_Item_Shovel";
		Database.Inventory_Item_3 = "Game_Item_BlindPotion";
		Database.Inventory_Item_4 = "Game_Item_SecondKey";
		Database.Inventory_Item_5 = "Game_Item_ThirdKey";
		Database.Inventory_Active_1 = Database.Inventory_Active_2 = Database.Inventory_Active_3 = Database.Inventory_Active_4 = Database.Inventory_Active_5 = true;
		Rig.Stage s = Rig.NewStage();
		Village_2_CameraRay v = Village2(s);
		// The materials follow the items in order: trap 2, shovel 3, blind potion 6, second key 8,
		// third key 9.
		int[] want = { 2, 3, 6, 8, 9 };
		for (int i = 0; i < 5; i++) Assert.Same(s.Item_Materials[want[i]], s.Slots[i].renderer.material);

		Rig.Tap(s.Bag_Button);
		Rig.Tap(v.Stone_Object);
		// With all five slots full, tapping the stone leaves it in place, sets no flag and skips
		// the Hat_Get clip.
		Assert.True(v.Stone_Object.activeSelf);
		Assert.False(Database.Get_Item_Stone);
		Assert.Equal("Game_Item_Trap", Database.Inventory_Item_1);
		Assert.DoesNotContain("Hat_Get", s.Bag_Button.animation.Played);
	}

	[Fact]
	public void Village_sign_opens_at_the_right_edge_its_choices_lead_on_and_gem_6_is_collected()
	{
		Rig.NewGame();
		Rig.Stage s = Rig.NewStage();
		Village_CameraRay v = Rig.Scene<Village_CameraRay>(s);
		// The choice boxes are children of the sign box, and the whole sign starts hidden so its
		// opening can be seen.
		Rig.At(Rig.Box(v.Sign_Box, "4_Village_SignBox", 120, 80), 0, 60, -7);
		Rig.At(Rig.Box(v.Forest_Box, "4_Village_Forest"), -30, 50, -8).transform.parent = v.Sign_Box.transform;
		Rig.At(Rig.Box(v.Field_Box, "4_Village_Field"), 30, 50, -8).transform.parent = v.Sign_Box.transform;
		v.Sign_Box.SetActiveRecursively(false);
		Rig.At(Rig.Box(v.SoulGem_6, "SoulGem_6"), -100, 100);
		Collection_Box.Initialize_Check = true;
		Engine.Step();
		Assert.Equal("4_Village", Database.Present_Scene_Name);

		Rig.Tap(v.SoulGem_6);
		Assert.True(Database.Collect_6);
		Assert.False(v.SoulGem_6.activeSelf || Collection_Box.Initialize_Check);

		Rig.Hold(s.Right_Arrow, 187);
		Assert.False(v.Sign_Box.activeSelf);
		// Rig.Hold releases between holds. After 287 frames in all, the hero stands at 51 and the
		// sign is open.
		Rig.Hold(s.Right_Arrow, 100);
		Assert.Equal(51f, s.Hero.transform.position.x);
		Assert.True(v.Sign_Box.activeSelf && v.Forest_Box.activeSelf);
		// The point (0, 90) is inside the sign box but off both choice boxes, which sit at y 50 ±
		// 10. Tapping there closes the sign.
		Rig.Tap(new Vector3(0, 90));
		Assert.False(v.Sign_Box.activeSelf || v.Forest_Box.activeSelf);
		Rig.Hold(s.Right_Arrow, 1);
		Assert.True(v.Sign_Box.activeSelf);

		// Tapping the field and then the forest sets two names. Only the last, 4_Village_2, is
		// loaded, and it loads once.
		Rig.Tap(v.Field_Box);
		Assert.Equal("4_1_Village", StaticFadeInOut.Load_Scene_Name);
		Rig.Tap(v.Forest_Box);
		Assert.Equal("4_Village_2", StaticFadeInOut.Load_Scene_Name);
		Assert.Equal(new Vector3(-140, -15, 0), Database.Character_Position);
		Assert.False(Database.Lusca_Sight_Left);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "4_Village_2" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Village_2_stone_cuts_the_rope_and_opens_the_way_right()
	{
		Rig.NewGame();
		Rig.Stage s = Rig.NewStage();
		Village_2_CameraRay v = Village2(s);
		v.Rope_Object.AddComponent<Rope>();
		Assert.False(v.Balloon_Object.activeSelf);
		Rig.Tap(v.Stone_Object);
		// The bag is closed here, so the stone goes into the bag without its slot being shown.
		Assert.False(s.Slots[0].activeSelf);

		// With the rope still in place, 200 held frames stop the hero at 1, load no level and show
		// the balloon.
		Rig.Hold(s.Right_Arrow, 200);
		Assert.Equal(1f, s.Hero.transform.position.x);
		Assert.Empty(Engine.LoadedLevels);
		Assert.True(v.Balloon_Object.activeSelf && Rig.Played(v.Balloon_Object, "Balloon_Animation"));
		Assert.True(Rig.Played(v.Rope_Object, "Rope_Animation"));

		Rig.Tap(s.Bag_Button);
		Assert.True(s.Slots[0].activeSelf);
		// Dropping the stone on the rope cuts it. The rope and slot are hidden, the item is
		// cleared to an empty string, only the cut sound plays, and the slot returns home.
		Drag(s.Slots[0], v.Rope_Object.transform.position);
		Assert.False(v.Rope_Object.activeSelf || s.Slots[0].activeSelf);
		Assert.True(Database.Remove_Trap_Rope);
		Assert.False(Database.Inventory_Active_1);
		Assert.Equal(string.Empty, Database.Inventory_Item_1);
		Assert.True(Rig.Sounded(s.Cam, v.Cut_Sound));
		Assert.False(Rig.Sounded(s.Cam, v.Missing_Sound));
		Assert.Equal(new Vector3(90, -40, -7), s.Slots[0].transform.position);
		Engine.Step();
		Assert.False(v.Balloon_Object.activeSelf);

		Rig.Hold(s.Right_Arrow, 100);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "4_2_Village_2" }, Engine.LoadedLevels);
		Assert.Equal(new Vector3(-140, -15, 0), Database.Character_Position);
		Assert.False(Database.Lusca_Sight_Left);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Taken_items_and_the_cut_rope_stay_gone_on_a_later_visit()
	{
		Rig.NewGame();
		Database.Get_Item_Stone = true;
		Database.Remove_Trap_Rope = true;
		Rig.Stage s = Rig.NewStage();
		Village_2_CameraRay v = Village2(s);
		Assert.False(v.Stone_Object.activeSelf || v.Rope_Object.activeSelf);
		Rig.Hold(s.Right_Arrow, 100);
		// When the stone and rope are already gone, 100 frames take the hero freely from -140 to
		// -40.
		Assert.Equal(-40f, s.Hero.transform.position.x);

		Rig.NewGame();
		Database.Get_Item_HuntTrap = true;
		Database.Used_Item_GoldApple = true;
		Forest_1_CameraRay f = Forest1(out s);
		Assert.False(f.HuntTrap_Object.activeSelf || f.GoldApple_Object.activeSelf);
		Rig.Hold(s.Right_Arrow, 200);
		Assert.True(s.Hero.activeSelf);
		Assert.Equal(0, Engine.Vibrations);
	}

	[Fact]
	public void Ship_skip_and_gem_3_then_ship_move_events_play_and_load_the_forest()
	{
		Rig.NewGame();
		Rig.Fade();
		GameObject cam = Rig.Camera();
		Ship_CameraRay ship = Rig.Script<Ship_CameraRay>(cam);
		GameObject skip = Rig.Box("Skip", "Skip_Button", 300, 200);
		Rig.At(Rig.Box(ship.SoulGem_3, "SoulGem_3"), 0, 0);
		Engine.Step();
		Rig.Tap(ship.SoulGem_3);
		Assert.True(Database.Collect_3);
		Assert.False(ship.SoulGem_3.activeSelf);
		Assert.True(Rig.Sounded(cam, ship.Collect_Sound));
		Rig.Tap(skip);
		Rig.Tap(skip);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "5_Forest_1" }, Engine.LoadedLevels);

		Rig.NewGame();
		Rig.Fade();
		Ship_Move move = Rig.Script<Ship_Move>();
		Engine.Step();
		move.gameObject.SendMessage("BackGround_Animation");
		Assert.True(Rig.Played(move.BackGround, "BackGround_Animation"));
		move.gameObject.SendMessage("Next_Scene");
		Engine.Run(1.1f);
		Assert.Equal(new[] { "5_Forest_1" }, Engine.LoadedLevels);
	}

	static Forest_1_CameraRay Forest1(out Rig.Stage s)
	{
		// The apple is boxed at -60 and the trap at 40, and the trap carries its HuntTrap script.
		// One step runs Start.
		s = Rig.NewStage();
		Forest_1_CameraRay f = Rig.Scene<Forest_1_CameraRay>(s);
		Rig.At(Rig.Box(f.GoldApple_Object, "Game_Item_Apple"), -60, 50);
		Rig.At(Rig.Box(f.HuntTrap_Object, "Game_Item_Trap"), 40, 50);
		f.HuntTrap_Object.AddComponent<HuntTrap>();
		Engine.Step();
		return f;
	}

	[Fact]
	public void Forest_1_trap_springs_unless_taken_and_the_edges_lead_on()
	{
		Rig.Stage s;
		Rig.NewGame();
		Forest_1_CameraRay f = Forest1(out s);
		Rig.Tap(f.GoldApple_Object);
		Assert.False(f.GoldApple_Object.activeSelf);
		Assert.True(Database.Get_Item_GoldApple);
		Assert.Equal("Game_Item_Apple", Database.Inventory_Item_1);
		// With the trap left in place, the walk stops at 21. The hero is hidden and one vibration
		// fires, and Next_Scene on the trap loads GameOver.
		Rig.Hold(s.Right_Arrow, 200);
		Assert.Equal(21f, s.Hero.transform.position.x);
		Assert.False(s.Hero.activeSelf);
		Assert.True(Rig.Played(f.HuntTrap_Object, "HuntTrap_Animation"));
		Assert.Equal(1, Engine.Vibrations);
		f.HuntTrap_Object.SendMessage("Next_Scene");
		Engine.Run(1.1f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);

		Rig.NewGame();
		f = Forest1(out s);
		Rig.Tap(f.HuntTrap_Object);
		Assert.False(f.HuntTrap_Object.activeSelf);
		Assert.True(Database.Get_Item_HuntTrap);
		Assert.Equal("Game_Item_Trap", Database.Inventory_Item_1);
		// Once the trap is taken, 300 frames reach the right edge. 5_Forest_2 loads with the hero
		// reset to (-140, -15), and there is no vibration.
		Rig.Hold(s.Right_Arrow, 300);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "5_Forest_2" }, Engine.LoadedLevels);
		Assert.Equal(new Vector3(-140, -15, 0), Database.Character_Position);
		Assert.Equal(0, Engine.Vibrations);

		Rig.NewGame();
		Forest1(out s);
		// The left edge returns to 4_Village_2 with the hero at (80, -15), facing left.
		Rig.Hold(s.Left_Arrow, 5);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "4_Village_2" }, Engine.LoadedLevels);
		Assert.Equal(new Vector3(80, -15, 0), Database.Character_Position);
		Assert.True(Database.Lusca_Sight_Left);
		Assert.Empty(Engine.Errors);
	}
}

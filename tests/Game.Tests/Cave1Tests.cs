/*
 * Drives caves 1, 2, 2_1 and 2_1_2 through the simulated engine. Each test resets state with
 * Rig.NewGame, builds a stage, and wires the room with one of the static setup helpers. It then
 * feeds taps, drags and held arrows and checks Database flags, active objects and
 * Engine.LoadedLevels. Time moves only through Engine.Step and Engine.Run, so every asserted delay
 * is simulated time. The static piece, slot and close fields are filled by Cave2 on each call, so
 * a test must build that room before it reads them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Caves 1 and 2: canes, the purchase gate, the slot puzzle, the wolf trap.</summary>
public class Cave1Tests
{
	/// <summary>
	/// Set by Cave2: piece is the script's own Puzzle_Piece array, and slot holds slots 1 to 9 with
	/// index 0 left null, so piece[i] and slot[i] match by number.
	/// </summary>
	static GameObject[] piece, slot;
	/// <summary>
	/// The Cave 2 puzzle's close button. It is parented under the puzzle, so hiding the puzzle
	/// hides it too.
	/// </summary>
	static GameObject close;

	/// <summary>
	/// Puts each name into its own inventory slot, counting from 1. Tests then reach the first name
	/// through s.Slots[0].
	/// </summary>
	static void Items(params string[] names)
	{
		for (int i = 0; i < names.Length; i++) Rig.Carry(i + 1, names[i]);
	}

	/// <summary>
	/// Steps until done returns true or 900 steps have run. A condition that never holds ends the
	/// loop instead of spinning, and the caller's asserts report the failure.
	/// </summary>
	static void Until(Func<bool> done) { for (int i = 0; i < 900 && !done(); i++) Engine.Step(); }

	/// <summary>
	/// Finds the spawned cut-cane instance by its clone name. It returns null once that instance
	/// has been destroyed.
	/// </summary>
	static GameObject CutClone() { return GameObject.Find("Cut_Cane(Clone)"); }

	// Canes 60 apart from x = 0, each with the Cane script; returns the hidden death sprite.
	static GameObject Canes(Rig.Stage s, GameObject cut, params GameObject[] canes)
	{
		// The cut prefab is registered before any cut, because tests later look up its instance as
		// Cut_Cane(Clone).
		Engine.Asset(cut);
		GameObject die = Rig.Make("Character_Die");
		// One death sprite serves every cane, and it starts hidden. The kill test expects it shown
		// at a fixed spot.
		die.SetActive(false);
		for (int i = 0; i < canes.Length; i++)
		{
			// Spaces the canes 60 apart from x 0, so in Cave 1 Cane_1 sits at 0, Cane_2 at 60 and
			// Cane_3 at 120.
			Cane k = Rig.Script<Cane>(Rig.Box(Rig.At(canes[i], 60 * i, 20), "6_1_Cane"));
			k.Character = s.Hero;
			k.Character_Die = die;
		}
		return die;
	}

	static Cave_1_CameraRay Cave1(Rig.Stage s)
	{
		Cave_1_CameraRay c = Rig.Scene<Cave_1_CameraRay>(s);
		Canes(s, c.Cut_Cane, c.Cane_1, c.Cane_2, c.Cane_3);
		return c;
	}

	static Cave_2_CameraRay Cave2(Rig.Stage s, out Puzzle_Scripts p)
	{
		Cave_2_CameraRay c = Rig.Scene<Cave_2_CameraRay>(s);
		Rig.Box(Rig.At(c.Puzzle_Object, -100, 150), "6_2_Puzzle_2");
		Rig.Box(Rig.At(c.Door_Object, 200, 100), "6_2_Door");
		// The first key stays hidden until the nine pieces are seated.
		Rig.Box(Rig.At(c.FirstKey_Object, 0, 150), "Game_Item_FirstKey").SetActive(false);
		p = Rig.Script<Puzzle_Scripts>(c.Puzzle);
		p.Main_Camera = s.Cam;
		piece = p.Puzzle_Piece;
		// The array has ten entries so that slot numbers 1 to 9 index it directly.
		slot = new GameObject[10];
		for (int i = 1; i <= 9; i++)
		{
			Rig.Box(piece[i], "Puzzle_" + i).transform.parent = c.Puzzle.transform;
			piece[i].renderer.material = new Material("Piece_" + i);
			// Each piece gets its box and material before Reset_Puzzle_Position records its home
			// spot. Later tests expect refused pieces back there, for example piece 2 at (50,
			// -40).
			p.Reset_Puzzle_Position(i);
			// Lays the slots out as a 3 by 3 grid, 40 apart: slot 1 at (-60, 40), slot 5 at (-20,
			// 0), slot 9 at (20, -40).
			slot[i] = Rig.Box("Slot_" + i, "Original_Puzzle_" + i, -60 + 40 * ((i - 1) % 3), 40 - 40 * ((i - 1) / 3));
			slot[i].transform.parent = c.Puzzle.transform;
		}
		close = Rig.Box("Close", "Button_Close", 0, -100);
		close.transform.parent = c.Puzzle.transform;
		// Hides the puzzle together with its pieces, slots and close button until Puzzle_Object is
		// tapped.
		c.Puzzle.SetActiveRecursively(false);
		return c;
	}

	static Cave_2_1_CameraRay Cave21(Rig.Stage s, float trapX, float wolfX)
	{
		Cave_2_1_CameraRay c = Rig.Scene<Cave_2_1_CameraRay>(s);
		// The marker where the trap is set and the trap itself share the same x, trapX.
		Rig.Box(Rig.At(c.Trap_Position, trapX, 20), "6_2_1_TrapPosition");
		Trap_Kill k = Rig.Script<Trap_Kill>(Rig.Box(Rig.At(c.Trap, trapX, 20), "Game_Item_Trap"));
		k.WolfDie = c.Wolf_Die;
		k.Character = s.Hero;
		k.Wolf = c.Wolf;
		// With HuntTrap on the trap, the spring test can see HuntTrap_Animation play.
		c.Trap.AddComponent<HuntTrap>();
		Cave_Wolf w = Rig.Script<Cave_Wolf>(Rig.At(c.Wolf, wolfX, -15));
		w.Character = s.Hero;
		// The wolf's kill and death objects stay off until one of those outcomes happens.
		Rig.Script<Wolf_Kill>(w.Wolf_Kill).gameObject.SetActive(false);
		Rig.Script<Wolf_Die>(c.Wolf_Die).gameObject.SetActive(false);
		Rig.Box(Rig.At(c.Door_Object, 100, 100), "6_2_Door");
		return c;
	}

	static Cave_2_1_2_CameraRay Cave212(Rig.Stage s)
	{
		Cave_2_1_2_CameraRay c = Rig.Scene<Cave_2_1_2_CameraRay>(s);
		// Places Cane_4 at x 0 and Cane_5 at x 60.
		Canes(s, c.Cut_Cane, c.Cane_4, c.Cane_5);
		return c;
	}

	[Fact]
	public void Cave1_sword_cuts_each_cane_then_the_walk_scrolls_and_the_unpaid_edge_loads_purchase()
	{
		Rig.NewGame();
		Items("Game_Item_Sword");
		// Cane 1 is marked removed beforehand, so the scene hides it on entry.
		Database.Remove_Trap_Cane_1 = true;
		Rig.Stage s = Rig.NewStage();
		Cave_1_CameraRay c = Cave1(s);
		GameObject buy = null;
		// When 6_Purchase loads, this builds a purchase scene and captures its buy button for the
		// later tap.
		Engine.Levels["6_Purchase"] = () => { Rig.Fade(); Rig.Camera(); buy = Rig.Box("Buy", "Button_Buy", 0, 0); Rig.Script<Purchase_Scripts>(); };
		Rig.Tap(s.Bag_Button);
		Assert.False(c.Cane_1.activeSelf);

		// One press followed by two DragTo calls is a single stroke that cuts Cane 3 and then Cane
		// 2 before release.
		Rig.Press(s.Slots[0]);
		Rig.DragTo(c.Cane_3);
		Assert.True(Database.Remove_Trap_Cane_3);
		Assert.False(Database.Remove_Trap_Cane_2 || c.Cane_3.activeSelf);
		// The cut clone is parented to BackGround_2, so it scrolls with that layer.
		Assert.Same(c.BackGround_2.transform, CutClone().transform.parent);
		Assert.Equal(c.Cane_3.transform.position, CutClone().transform.position);
		Assert.True(Rig.Sounded(s.Cam, c.Sword_Sound));
		Rig.DragTo(c.Cane_2);
		Rig.Release();
		Assert.True(Database.Remove_Trap_Cane_2);
		Engine.Run(1.1f);
		Assert.Null(CutClone());

		// For these 240 frames the hero stays pinned at x 0 while both backgrounds scroll.
		Rig.Hold(s.Right_Arrow, 240);
		Assert.Equal(0f, s.Hero.transform.position.x);
		Assert.Equal(-100f, c.BackGround.transform.position.x);
		Assert.Equal(-50f, c.BackGround_2.transform.position.x);
		// Once BackGround stops at -221, the hero walks on to 141, past the edge. With the game
		// unpaid, this loads 6_Purchase.
		Rig.Hold(s.Right_Arrow, 270);
		Assert.Equal(-221f, c.BackGround.transform.position.x);
		Assert.Equal(141f, s.Hero.transform.position.x);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Purchase" }, Engine.LoadedLevels);

		// Buying only reaches the Android purchaseTest call. Check_Purchase stays false and no
		// further level loads.
		Rig.Tap(buy);
		Engine.Run(2f);
		Assert.Contains("purchaseTest(Purchase Item)", Engine.AndroidCalls);
		Assert.False(Database.Check_Purchase);
		Assert.Single(Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Cave1_paid_edge_loads_cave2_at_its_left()
	{
		Rig.NewGame();
		Rig.Stage s = Rig.NewStage();
		Cave_1_CameraRay c = Rig.Scene<Cave_1_CameraRay>(s);
		// Places the room at its scroll end with the hero one step from the right edge. Two frames
		// of right arrow then cross it.
		Rig.At(c.BackGround, -221, 0);
		Rig.At(s.Hero, 140, -15);
		Database.Check_Purchase = true;
		Rig.Hold(s.Right_Arrow, 2);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_2" }, Engine.LoadedLevels);
		// The hero arrives on Cave 2's left side, at x -140.
		Assert.Equal(new Vector3(-140, -15, 0), Database.Character_Position);
	}

	[Fact]
	public void Cave1_uncut_cane_within_70_kills_and_game_over_loads_after_2s()
	{
		Rig.NewGame();
		Rig.Stage s = Rig.NewStage();
		Cave_1_CameraRay c = Cave1(s);
		GameObject die = c.Cane_1.GetComponent<Cane>().Character_Die;
		// After 80 frames the hero is at -69, which is 69 from Cane_1 at x 0 and inside the 70
		// range the test name gives.
		Rig.Hold(s.Right_Arrow, 80);
		Assert.Equal(-69f, s.Hero.transform.position.x);
		Assert.False(s.Hero.activeSelf || c.Cane_1.activeSelf);
		Assert.True(die.activeSelf && Cave_1_CameraRay.GameOver_Check);
		// The death sprite is placed at (-34, 10).
		Assert.Equal(new Vector3(-34, 10, 0), die.transform.position);
		Assert.Equal(1, Engine.Vibrations);
		Assert.True(Rig.Sounded(GameObject.Find("One shot audio"), c.Cane_1.GetComponent<Cane>().Fuck_Sound));
		// The fade has not started 1.5 s after the kill. By 3 s GameOver has loaded.
		Engine.Run(1.5f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(1.5f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);
	}

	[Fact]
	public void Cave2_nine_pieces_in_place_show_the_key_which_is_taken_and_the_door_leads_on()
	{
		Rig.NewGame();
		Rig.Stage s = Rig.NewStage();
		Puzzle_Scripts p;
		Cave_2_CameraRay c = Cave2(s, out p);
		// One step lets the scene set the unfinished material on its first frame.
		Engine.Step();
		Assert.Same(c.Not_Complete_Puzzle_Material, c.Puzzle_Object.renderer.material);
		Rig.Tap(c.Puzzle_Object);
		Assert.True(c.Puzzle.activeSelf);
		// Opening the puzzle moves these objects to layer 2, Unity's Ignore Raycast layer, so taps
		// reach only the puzzle. Closing it puts the hero back on layer 0.
		Assert.True(new[] { s.Hero, s.Right_Arrow, s.Left_Arrow, s.Bag_Button, c.Puzzle_Object, c.Door_Object }.All(g => g.layer == 2));

		// Each piece goes to the slot with its own number. The ninth drop completes the puzzle.
		for (int i = 1; i <= 9; i++) Rig.Drag(piece[i], slot[i]);
		Assert.True(Database.Remove_Trap_Puzzle_2);
		Assert.Same(piece[9].renderer.material, slot[9].renderer.material);
		Assert.True(Rig.Played(s.Cam, "Camera_Vibration"));
		// The completed material and the key appear only after the next frame.
		Engine.Step();
		Assert.Same(c.Complete_Puzzle_Material, c.Puzzle_Object.renderer.material);
		Assert.True(c.FirstKey_Object.activeSelf && Rig.Sounded(s.Cam, c.Complete_Sound));
		Assert.Equal(1, Engine.Vibrations);

		Rig.Tap(close);
		Assert.False(c.Puzzle.activeSelf);
		Assert.Equal(0, s.Hero.layer);
		Rig.Tap(c.FirstKey_Object);
		Assert.False(c.FirstKey_Object.activeSelf);
		Assert.True(Database.Get_Item_FirstKey && Database.Inventory_Active_1);
		Assert.Equal("Game_Item_FirstKey", Database.Inventory_Item_1);
		// The key lands in slot 1 and shows Item_Materials[7].
		Assert.Same(s.Item_Materials[7], s.Slots[0].renderer.material);
		Rig.Tap(c.Door_Object);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_2_1" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Puzzle_filled_slot_refuses_a_piece_and_hands_its_own_back_and_reopening_hides_seated_pieces()
	{
		Rig.NewGame();
		Rig.Stage s = Rig.NewStage();
		Puzzle_Scripts p;
		Cave_2_CameraRay c = Cave2(s, out p);
		Rig.Tap(c.Puzzle_Object);
		// A seated piece hides, and its slot takes the piece's material.
		Rig.Drag(piece[1], slot[1]);
		Assert.False(piece[1].activeSelf);
		// Slot 1 is already full, so piece 2 is refused: Original_Puzzle[1] stays 1 and piece 2
		// goes back home to (50, -40).
		Rig.Drag(piece[2], slot[1]);
		Assert.Equal(1, p.Original_Puzzle[1]);
		Assert.True(piece[2].activeSelf);
		Assert.Equal(new Vector2(50, -40), (Vector2)piece[2].transform.position);
		// Tapping an empty slot does not start a drag.
		Rig.Tap(slot[2]);
		Assert.False(p.Drag_Piece);

		// Dragging a full slot onto an empty one moves its piece. Original_Puzzle becomes {0, 0,
		// 1}, where index 0 is unused, and slot 1 gets Original_Material back.
		Rig.Drag(slot[1], slot[2]);
		Assert.Equal(new[] { 0, 0, 1 }, p.Original_Puzzle.Take(3));
		Assert.Same(p.Original_Material, slot[1].renderer.material);
		Assert.Same(piece[1].renderer.material, slot[2].renderer.material);
		// A piece dropped away from every slot returns home; for piece 3 that is (90, 0).
		Rig.Drag(piece[3], Rig.Make("Nowhere", -300, 100));
		Assert.Equal(new Vector2(90, 0), (Vector2)piece[3].transform.position);

		// After closing and reopening, unseated piece 3 shows, seated piece 1 stays hidden, and
		// the puzzle is still unsolved.
		Rig.Tap(close);
		Rig.Tap(c.Puzzle_Object);
		Assert.True(c.Puzzle.activeSelf && piece[3].activeSelf);
		Assert.False(piece[1].activeSelf || Database.Remove_Trap_Puzzle_2);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Cave2_1_set_trap_catches_the_running_wolf_then_the_key_opens_the_door()
	{
		Rig.NewGame();
		Items("Game_Item_Trap", "Game_Item_FirstKey");
		Rig.Stage s = Rig.NewStage();
		// The trap is set at x 0 and the wolf starts at x 150.
		Cave_2_1_CameraRay c = Cave21(s, 0, 150);
		Rig.Tap(s.Bag_Button);
		// Dragging the trap from slot 1 onto the marker sets the trap, hides the marker and frees
		// the slot.
		Rig.Drag(s.Slots[0], c.Trap_Position);
		Assert.True(Database.Used_Item_HuntTrap && c.Trap.activeSelf);
		Assert.False(c.Trap_Position.activeSelf || Database.Inventory_Active_1);

		// Forty frames of walking leave the wolf idle. The forty-first frame starts its walk.
		Rig.Hold(s.Right_Arrow, 40);
		Assert.False(Rig.Played(c.Wolf, "Wolf_Walk"));
		Rig.Hold(s.Right_Arrow, 1);
		Assert.True(Rig.Played(c.Wolf, "Wolf_Walk"));
		// Within 4 s the wolf has run into the set trap: the wolf and trap are gone, the death
		// animation plays and the hero lives.
		Engine.Run(4f);
		Assert.True(Database.Remove_Trap_Wolf && s.Hero.activeSelf);
		Assert.False(c.Wolf.activeSelf || c.Trap.activeSelf);
		Assert.True(c.Wolf_Die.activeSelf && Rig.Played(c.Wolf_Die, "Wolf_Death"));

		// With the wolf dead, the key in slot 2 opens the door and is used up.
		Rig.Drag(s.Slots[1], c.Door_Object);
		Assert.True(Database.Used_Item_FirstKey);
		Assert.False(Database.Inventory_Active_2);
		Assert.Same(c.Door_Open, c.Door_Object.renderer.material);
		Assert.True(Rig.Played(s.Cam, "Camera_Vibration"));
		Rig.Tap(c.Door_Object);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_2_1_2" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Cave2_1_without_the_trap_the_wolf_kills_and_game_over_loads_after_1s()
	{
		Rig.NewGame();
		Rig.Stage s = Rig.NewStage();
		Cave_2_1_CameraRay c = Cave21(s, 0, 150);
		GameObject kill = c.Wolf.GetComponent<Cave_Wolf>().Wolf_Kill;
		// Forty-one frames start the wolf. Until then steps until the wolf is gone, which here
		// means it has reached the hero.
		Rig.Hold(s.Right_Arrow, 41);
		Until(() => !c.Wolf.activeSelf);
		Assert.False(s.Hero.activeSelf);
		Assert.True(kill.activeSelf);
		// The kill object is placed at (-65, 3).
		Assert.Equal(new Vector3(-65, 3, 0), kill.transform.position);
		// The fade has not started by 0.9 s. By 2.2 s GameOver has loaded.
		Engine.Run(0.9f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(1.3f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);
	}

	[Fact]
	public void Cave2_1_walking_past_the_set_trap_springs_it_on_the_hero()
	{
		Rig.NewGame();
		Database.Used_Item_HuntTrap = true;
		Rig.Stage s = Rig.NewStage();
		// The trap sits at -120 and the wolf far off at 300.
		Cave_2_1_CameraRay c = Cave21(s, -120, 300);
		Rig.Hold(s.Right_Arrow, 70);
		// After 70 frames the hero is at -79 and the trap has caught him instead of the wolf.
		Assert.Equal(-79f, s.Hero.transform.position.x);
		Assert.False(s.Hero.activeSelf || Database.Remove_Trap_Wolf);
		Assert.True(Rig.Played(c.Trap, "HuntTrap_Animation"));
		// Next_Scene is sent by hand, and the game-over load follows it.
		c.Trap.SendMessage("Next_Scene");
		Engine.Run(1.1f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);
	}

	[Fact]
	public void Cave2_1_tapping_the_set_trap_takes_it_back_and_the_key_fails_while_the_wolf_lives()
	{
		Rig.NewGame();
		Items("Game_Item_FirstKey");
		Database.Used_Item_HuntTrap = true;
		Rig.Stage s = Rig.NewStage();
		Cave_2_1_CameraRay c = Cave21(s, 0, 150);
		// Tapping the set trap takes it back: the marker returns and the trap goes into slot 2,
		// since the key holds slot 1.
		Rig.Tap(c.Trap);
		Assert.False(c.Trap.activeSelf || Database.Used_Item_HuntTrap);
		Assert.True(c.Trap_Position.activeSelf && Database.Inventory_Active_2);
		Assert.Equal("Game_Item_Trap", Database.Inventory_Item_2);

		Rig.Tap(s.Bag_Button);
		// While the wolf lives, the key fails with Missing_Sound and stays in the bag. A tap on
		// the shut door loads nothing.
		Rig.Drag(s.Slots[0], c.Door_Object);
		Assert.False(Database.Used_Item_FirstKey);
		Assert.True(Database.Inventory_Active_1 && Rig.Sounded(s.Cam, c.Missing_Sound));
		Rig.Tap(c.Door_Object);
		Engine.Run(1.1f);
		Assert.Empty(Engine.LoadedLevels);
	}

	[Fact]
	public void Cave2_1_2_sword_cuts_canes_4_and_5_and_the_hero_walks_through_to_cave2_1_3()
	{
		Rig.NewGame();
		Items("Game_Item_Sword");
		Rig.Stage s = Rig.NewStage();
		Cave_2_1_2_CameraRay c = Cave212(s);
		Rig.Tap(s.Bag_Button);
		Rig.Press(s.Slots[0]);
		// As in Cave 1, one stroke cuts Cane_5 and then Cane_4.
		Rig.DragTo(c.Cane_5);
		Assert.True(Database.Remove_Trap_Cane_5 && Rig.Sounded(s.Cam, c.Slash_Sound));
		Assert.False(Database.Remove_Trap_Cane_4 || c.Cane_5.activeSelf);
		Assert.Equal(c.Cane_5.transform.position, CutClone().transform.position);
		Rig.DragTo(c.Cane_4);
		Rig.Release();
		Assert.True(Database.Remove_Trap_Cane_4);
		Engine.Run(1.1f);
		Assert.Null(CutClone());

		// 285 frames of right arrow carry the hero past the right edge, and 6_Cave_2_1_3 loads
		// with him at x -140.
		Rig.Hold(s.Right_Arrow, 285);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_2_1_3" }, Engine.LoadedLevels);
		Assert.Equal(new Vector3(-140, -15, 0), Database.Character_Position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Cave2_1_2_clears_a_stale_game_over_and_an_uncut_cane_kills_with_game_over_after_2s()
	{
		Rig.NewGame();
		// GameOver_Check is a static on Cave 1's class, so it is set by hand here to check that
		// this room clears it on entry.
		Cave_1_CameraRay.GameOver_Check = true;
		Rig.Stage s = Rig.NewStage();
		Cave_2_1_2_CameraRay c = Cave212(s);
		Engine.Run(1.5f);
		Assert.False(Cave_1_CameraRay.GameOver_Check);
		// An uncut Cane_4 at x 0 kills the hero and sets GameOver_Check again.
		Rig.Hold(s.Right_Arrow, 80);
		Assert.False(s.Hero.activeSelf || c.Cane_4.activeSelf);
		Assert.True(Cave_1_CameraRay.GameOver_Check);
		Engine.Run(1.5f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(1.5f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);
	}

	[Theory]
	[InlineData("2", true, "6_Cave_3", -140, false)]
	[InlineData("2_1", false, "6_Cave_2", -1, true)]
	[InlineData("2_1", true, "6_Cave_2_2", -140, false)]
	[InlineData("2_1_2", false, "6_Cave_2_1", 45, true)]
	public void Later_cave_edges_load_the_next_room(string cave, bool right, string next, float x, bool sightLeft)
	{
		Rig.NewGame();
		// These flags clear the wolf and both canes, so no hazard stops the hero before an edge.
		Database.Remove_Trap_Wolf = Database.Remove_Trap_Cane_4 = Database.Remove_Trap_Cane_5 = true;
		Rig.Stage s = Rig.NewStage();
		Puzzle_Scripts p;
		if (cave == "2") Cave2(s, out p);
		else if (cave == "2_1") Cave21(s, 0, 150);
		else Cave212(s);
		// The hero starts one step from the tested edge, and two arrow frames cross it. For
		// example, the row "2_1_2", false gives Cave 2_1 with the hero at x 45 and
		// Lusca_Sight_Left true.
		Rig.At(s.Hero, right ? 140 : -140, -15);
		Rig.Hold(right ? s.Right_Arrow : s.Left_Arrow, 2);
		Engine.Run(1.1f);
		Assert.Equal(new[] { next }, Engine.LoadedLevels);
		Assert.Equal(new Vector3(x, -15, 0), Database.Character_Position);
		Assert.Equal(sightLeft, Database.Lusca_Sight_Left);
		Assert.Empty(Engine.Errors);
	}
}

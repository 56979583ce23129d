/*
 * Tests Cave 3 (Mudy, his missiles, the falling stone and the second-key door), the Cave 4
 * corridor and the Cave 5 tile puzzle. Every scene helper calls Paid before building its stage.
 * Tests that cross a room edge put a builder into Engine.Levels, so the next room is built on load
 * and its arrival positions can be checked. Saves are checked by looking for the room's name in
 * the save file's text.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Caves 3 to 5: Mudy and the falling stone, the corridor, the tile puzzle.</summary>
public class Cave3Tests
{
	/// <summary>
	/// Both flags are set before the stage is built.
	/// </summary>
	static void Paid() { Database.Check_Purchase = true; Database.InActiveAD = true; }

	/// <summary>
	/// Stone_Active and then Stone_Velocity are sent, in that order, to start the stone's fall.
	/// </summary>
	static void Drop(Drop_Stone d) { d.gameObject.SendMessage("Stone_Active"); d.gameObject.SendMessage("Stone_Velocity"); }

	static GameObject NextMissile()
	{
		GameObject m;
		while ((m = GameObject.Find("Missile(Clone)")) == null) Engine.Step();
		return m;
	}

	static Cave_3_CameraRay Cave3(float mudyX, float stoneX, out Drop_Stone drop)
	{
		Paid();
		Rig.Stage st = Rig.NewStage();
		Cave_3_CameraRay c = Rig.Scene<Cave_3_CameraRay>(st);
		Character_Collision hit = Rig.Script<Character_Collision>(st.Hero);
		// The hero's death sprite starts hidden. The stone's collision script shares it, so the
		// stone can show it too.
		hit.Character_Die.SetActive(false);
		Rig.Box(Rig.At(c.Door_Object, -40, 60), "6_4_Door", 30, 40);
		Engine.Asset(c.Missile_Cut);
		GameObject missile = Engine.Asset(Rig.Box("Missile", "6_2_4_Missile", 0, 0));
		missile.AddComponent<Rigidbody>();
		missile.AddComponent<Missile>();
		Rig.Box(Rig.At(c.Mudy, mudyX, -15), "6_2_4_Mudy", 40, 40).AddComponent<Rigidbody>();
		c.Mudy.AddComponent<Mudy>().Missile = missile;
		c.Mudy_Die.SetActive(false);
		drop = Rig.Script<Drop_Stone>();
		// The stone hangs at y 100 above stoneX and stays hidden until Drop.
		GameObject stone = Rig.Box(Rig.At(drop.Stone_Object, stoneX, 100), "Stone");
		stone.AddComponent<Rigidbody>();
		Collision_Stone cs = Rig.Script<Collision_Stone>(stone);
		cs.Character_Die = hit.Character_Die;
		cs.Mudy_Die = c.Mudy_Die;
		stone.SetActive(false);
		return c;
	}

	static Cave_4_CameraRay Cave4()
	{
		Paid();
		Cave_4_CameraRay c = Rig.Scene<Cave_4_CameraRay>(Rig.NewStage());
		Rig.Box(Rig.At(c.SoulGem_2, 0, 60), "SoulGem_2");
		return c;
	}

	static Cave_5_CameraRay Cave5(out Puzzle_5 p, out GameObject[] slot)
	{
		Paid();
		Rig.Stage st = Rig.NewStage();
		Cave_5_CameraRay c = Rig.Scene<Cave_5_CameraRay>(st);
		Rig.Box(Rig.At(c.Puzzle_Object, -60, 80), "6_5_Puzzle_5");
		Rig.Box(Rig.At(c.Door_Object, 20, 80), "6_5_Door", 30, 40);
		Rig.Box(Rig.At(c.SoulGem_7, 0, 150), "SoulGem_7").SetActive(false);
		p = Rig.Script<Puzzle_5>(c.Puzzle);
		p.Main_Camera = st.Cam;
		Rig.Box("Close", "Button_Close", 150, 150).transform.parent = c.Puzzle.transform;
		slot = new GameObject[10];
		for (int i = 1; i <= 9; i++)
		{
			// Lays out the slots as a 36 by 36 grid, 40 apart at z -1: slot 1 at (-170, 40), slot
			// 9 at (-90, -40). Tiles sit in front at z -4.
			slot[i] = Rig.Box("Slot_" + i, "Original_Puzzle_" + i, -170 + 40 * ((i - 1) % 3), 40 - 40 * ((i - 1) / 3), -1, 36, 36);
			slot[i].transform.parent = c.Puzzle.transform;
			GameObject t = Rig.Box(Rig.At(p.Puzzle_Piece[i], 0, 0, -4), "Puzzle_" + i, 36, 36);
			t.renderer.material = new Material("Tile_" + i);
			t.transform.parent = c.Puzzle.transform;
			p.Reset_Puzzle_Position(i);
		}
		c.Puzzle.SetActiveRecursively(false);
		return c;
	}

	[Fact]
	public void Cave3_sword_cuts_missiles_the_stone_kills_Mudy_and_the_second_key_opens_the_way_to_the_corridor()
	{
		Rig.NewGame();
		Rig.Carry(1, "Game_Item_Sword");
		Rig.Carry(2, "Game_Item_SecondKey");
		Drop_Stone drop;
		Cave_3_CameraRay c = Cave3(1250, 0, out drop);
		Cave_4_CameraRay c4 = null;
		Engine.Levels["6_Cave_4"] = () => c4 = Cave4();
		Rig.Tap(c.Bag_Button);
		// The save file now names 6_Cave_3.
		Assert.Contains(">6_Cave_3<", File.ReadAllText(Rig.SaveFile));
		Drop(drop);
		Engine.Run(0.5f);
		// Stone_InAcitve resets the stone hidden at (0, 100, 0) and leaves the drop trigger shown,
		// so the stone can fall again.
		drop.gameObject.SendMessage("Stone_InAcitve");
		Assert.False(drop.Stone_Object.activeSelf);
		Assert.True(drop.Drop_Stone_Object.activeSelf);
		Assert.Equal(new Vector3(0, 100, 0), drop.Stone_Object.transform.position);

		GameObject m = NextMissile();
		float t1 = Time.time;
		// Mudy walks left at 100 per second from 1250. His missile spawns 43.3 to 43.4 left of
		// him, at y 5, moving left at 200.
		Assert.InRange(c.Mudy.transform.position.x, 1249 - 100 * t1, 1251 - 100 * t1);
		Assert.InRange(c.Mudy.transform.position.x - m.transform.position.x, 43.3f, 43.4f);
		Assert.Equal(5f, m.transform.position.y);
		Assert.Equal(new Vector3(-200, 0, 0), m.rigidbody.velocity);
		while (m.transform.position.x > 300) Engine.Step();
		Rig.Press(c.Game_Item[0]);
		Vector3 at = m.transform.position;
		Rig.DragTo(m);
		Rig.Release();
		Assert.False(m);
		GameObject cut = GameObject.Find("Missile_Cut(Clone)");
		Assert.Equal(at, cut.transform.position);
		Assert.True(Rig.Sounded(c.gameObject, c.Slash_Sound));
		Engine.Run(0.4f);
		Assert.False(cut);

		m = NextMissile();
		// The second missile comes 5.9 to 6.2 s after the first.
		Assert.InRange(Time.time - t1, 5.9f, 6.2f);
		Rig.Drag(c.Game_Item[0], m);
		Assert.False(m);

		while (c.Mudy.transform.position.x > 40) Engine.Step();
		Drop(drop);
		Assert.False(drop.Drop_Stone_Object.activeSelf);
		Engine.Run(0.5f);
		Assert.True(Database.Remove_Trap_Mudy);
		Assert.False(c.Mudy.activeSelf || drop.Stone_Object.activeSelf);
		Assert.True(c.Mudy_Die.activeSelf && c.Character_Object.activeSelf);

		Rig.Drag(c.Game_Item[1], c.Door_Object);
		Assert.True(Database.Used_Item_SecondKey);
		Assert.Same(c.Door_Open, c.Door_Object.renderer.material);
		Assert.False(Database.Inventory_Active_2 || c.Game_Item[1].activeSelf);
		Rig.Tap(c.Door_Object);
		Engine.Run(1.1f);
		// Cave 4 is entered with the hero at -140 and both backgrounds at x 220, at depths -3 and
		// 2.
		Assert.Equal(1, Rig.Loads("6_Cave_4"));
		Assert.Equal(new Vector3(-140, -15, 0), c4.Character_Object.transform.position);
		Assert.Equal(new Vector3(220, 1, -3), c4.BackGround.transform.position);
		Assert.Equal(new Vector3(220, 1, 2), c4.BackGround_2.transform.position);
		Assert.Empty(Engine.Errors);
	}

	[Theory, InlineData(0), InlineData(1), InlineData(2)]
	public void Cave3_a_missile_Mudy_or_the_stone_on_the_hero_kills_him_and_GameOver_loads_2s_later(int by)
	{
		Rig.NewGame();
		Drop_Stone drop;
		// The "by" value picks the killer: 0 a missile, 1 Mudy placed at -60 beside the hero, 2
		// the stone dropped at -140 above him. The loop gives up at Time.time 8.
		Cave_3_CameraRay c = Cave3(by == 1 ? -60 : 600, by == 2 ? -140 : 300, out drop);
		Engine.Step();
		if (by == 2) Drop(drop);
		GameObject m = by == 0 ? NextMissile() : null;
		while (c.Character_Object.activeSelf && Time.time < 8) Engine.Step();
		Assert.False(c.Character_Object.activeSelf);
		Assert.True(c.Character_Object.GetComponent<Character_Collision>().Character_Die.activeSelf);
		if (by == 0) Assert.False(m.activeSelf);
		Assert.True(c.Mudy.activeSelf);
		Assert.False(drop.Stone_Object.activeSelf);
		Assert.Equal(1, Engine.Vibrations);
		// The fade has not started 1.9 s after the death. By 3.2 s GameOver has loaded.
		Engine.Run(1.9f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(1.3f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Cave3_the_key_misses_while_Mudy_lives_and_the_left_edge_leads_to_Cave_2()
	{
		Rig.NewGame();
		Rig.Carry(1, "Game_Item_SecondKey");
		Drop_Stone drop;
		Cave_3_CameraRay c = Cave3(600, 300, out drop);
		Rig.Tap(c.Bag_Button);
		// While Mudy lives, the key fails with Missing_Sound, the door stays shut and tapping it
		// starts no fade.
		Rig.Drag(c.Game_Item[0], c.Door_Object);
		Assert.True(Rig.Sounded(c.gameObject, c.Missing_Sound));
		Assert.False(Database.Used_Item_SecondKey);
		Assert.True(Database.Inventory_Active_1);
		Assert.NotSame(c.Door_Open, c.Door_Object.renderer.material);
		Rig.Tap(c.Door_Object);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		// Two frames left queue 6_Cave_2, with the hero to arrive at x 140.
		Rig.Hold(c.Left_Arrow, 2);
		Assert.Equal("6_Cave_2", StaticFadeInOut.Load_Scene_Name);
		Assert.Equal(new Vector3(140, -15, 0), Database.Character_Position);
		Engine.Run(1.1f);
		Assert.Equal(1, Rig.Loads("6_Cave_2"));
	}

	[Fact]
	public void Cave4_right_walks_to_the_middle_scrolls_the_corridor_walks_on_to_Cave_5_and_the_gem_is_collected()
	{
		Rig.NewGame();
		Database.Character_Position = new Vector3(-140, -15, 0);
		Cave_4_CameraRay c = Cave4();
		Transform hero = c.Character_Object.transform, bg = c.BackGround.transform, bg2 = c.BackGround_2.transform;
		Rig.Tap(c.SoulGem_2);
		Assert.True(Database.Collect_2);
		// Collecting the gem sets Collect_2 and leaves Collection_Box.Initialize_Check false.
		Assert.False(c.SoulGem_2.activeSelf || Collection_Box.Initialize_Check);
		Assert.Contains(">6_Cave_4<", File.ReadAllText(Rig.SaveFile));
		// Holds the pointer on the right arrow. Each frame moves either the hero or the background
		// by 1.
		Engine.SetPointer(Rig.ScreenOf(c.Right_Arrow.transform.position), true);
		// The hero walks from -140 to 0 in 140 frames before any scrolling.
		Rig.Frames(140);
		Assert.Equal(new Vector3(0, -15, 0), hero.position);
		Assert.Equal(220f, bg.position.x);
		Rig.Frames(10);
		Assert.Equal(0f, hero.position.x);
		// Ten frames of scrolling move BackGround from 220 to 210 and BackGround_2 from 220 to
		// 215, half as far.
		Assert.Equal(new Vector3(210, 1, -3), bg.position);
		Assert.Equal(new Vector3(215, 1, 2), bg2.position);
		// A further 431 frames bring BackGround to its stop at 210 - 431 = -221. The hero then
		// walks from 0 to 141, and the next frame starts the Cave 5 load with the hero placed at
		// -140.
		Rig.Frames(431);
		Assert.Equal(0f, hero.position.x);
		Assert.Equal(-221f, bg.position.x);
		Rig.Frames(141);
		Assert.Equal(141f, hero.position.x);
		Assert.Equal(-221f, bg.position.x);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Rig.Frames(1);
		Assert.Equal("6_Cave_5", StaticFadeInOut.Load_Scene_Name);
		Assert.Equal(new Vector3(-140, -15, 0), Database.Character_Position);
		Rig.Release();
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_5" }, Engine.LoadedLevels);
	}

	[Fact]
	public void Cave4_left_edge_returns_to_Cave_3_where_a_dead_Mudy_and_the_open_door_stay()
	{
		Rig.NewGame();
		Database.Collect_2 = true;
		Database.Remove_Trap_Mudy = true;
		Database.Used_Item_SecondKey = true;
		Cave_4_CameraRay c4 = Cave4();
		Cave_3_CameraRay c = null;
		Drop_Stone drop;
		Engine.Levels["6_Cave_3"] = () => c = Cave3(600, 300, out drop);
		Engine.Step();
		Assert.False(c4.SoulGem_2.activeSelf);
		Rig.Hold(c4.Left_Arrow, 3);
		Assert.Equal("6_Cave_3", StaticFadeInOut.Load_Scene_Name);
		Engine.Run(1.1f);
		// Returning to Cave 3 puts the hero at (50, -15), with Mudy still dead and the door still
		// open.
		Assert.Equal(new Vector3(50, -15, 0), c.Character_Object.transform.position);
		Assert.False(c.Mudy.activeSelf);
		Assert.True(c.Mudy_Die.activeSelf);
		Assert.Same(c.Door_Open, c.Door_Object.renderer.material);
		Rig.Tap(c.Door_Object);
		Assert.Equal("6_Cave_4", StaticFadeInOut.Load_Scene_Name);
	}

	[Fact]
	public void Cave5_solving_the_tile_puzzle_shows_the_gem_and_the_third_key_opens_the_way_to_Cave_6()
	{
		Rig.NewGame();
		Rig.Carry(1, "Game_Item_ThirdKey");
		Puzzle_5 p;
		GameObject[] slot;
		Cave_5_CameraRay c = Cave5(out p, out slot);
		Rig.Tap(c.Puzzle_Object);
		Assert.Contains(">6_Cave_5<", File.ReadAllText(Rig.SaveFile));
		Assert.True(c.Puzzle.activeSelf);
		// The open puzzle moves Right_Arrow to layer 2. Closing it puts the arrow back on layer 0.
		Assert.Equal(2, c.Right_Arrow.layer);
		for (int i = 1; i <= 8; i++) Rig.Drag(p.Puzzle_Piece[i], slot[i]);
		Assert.Same(p.Puzzle_Piece[4].renderer.material, slot[4].renderer.material);
		Assert.False(p.Puzzle_Piece[4].activeSelf);
		Vector3 home = p.Puzzle_Piece[9].transform.position;
		// Slot 1 is full, so tile 9 returns to where it started and Original_Puzzle[1] stays 1.
		Rig.Drag(p.Puzzle_Piece[9], slot[1]);
		Assert.Equal(home, p.Puzzle_Piece[9].transform.position);
		Assert.True(p.Puzzle_Piece[9].activeSelf);
		Assert.Equal(1, p.Original_Puzzle[1]);
		Rig.Drag(p.Puzzle_Piece[9], slot[9]);
		Assert.True(Database.Remove_Trap_Puzzle_5);
		Assert.True(Rig.Played(c.gameObject, "Camera_Vibration"));
		// The completion sound and material show after the next frame.
		Engine.Step();
		Assert.True(Rig.Sounded(c.gameObject, c.Complete_Sound));
		Assert.Same(c.Complete_Puzzle_Material, c.Puzzle_Object.renderer.material);
		Assert.True(c.SoulGem_7.activeSelf);

		Rig.Tap(GameObject.Find("Close"));
		Assert.False(c.Puzzle.activeSelf);
		Assert.Equal(0, c.Right_Arrow.layer);
		Rig.Tap(c.SoulGem_7);
		Assert.True(Database.Collect_7);
		Assert.False(c.SoulGem_7.activeSelf);
		Rig.Tap(c.Bag_Button);
		Rig.Drag(c.Game_Item[0], c.Door_Object);
		Assert.True(Database.Used_Item_ThirdKey);
		Assert.Same(c.Door_Open, c.Door_Object.renderer.material);
		Rig.Tap(c.Door_Object);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_6_1" }, Engine.LoadedLevels);
		Assert.Equal(new Vector3(-140, -15, 0), Database.Character_Position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Cave5_a_seated_tile_can_be_lifted_out_wrong_tiles_do_not_solve_and_reopening_hides_seated_tiles()
	{
		Rig.NewGame();
		Puzzle_5 p;
		GameObject[] slot;
		Cave_5_CameraRay c = Cave5(out p, out slot);
		GameObject[] t = p.Puzzle_Piece;
		Rig.Tap(c.Puzzle_Object);
		// Swapping tiles 1 and 2 fills every slot without solving the puzzle. On reopening, the
		// seated tiles stay hidden.
		Rig.Drag(t[1], slot[2]);
		Rig.Drag(t[2], slot[1]);
		for (int i = 3; i <= 9; i++) Rig.Drag(t[i], slot[i]);
		Assert.False(Database.Remove_Trap_Puzzle_5);
		Rig.Tap(GameObject.Find("Close"));
		Rig.Tap(c.Puzzle_Object);
		Engine.Step();
		Assert.True(c.Puzzle.activeSelf);
		Assert.False(t[1].activeSelf || t[9].activeSelf);

		// Dragging slot 2 onto the full slot 1 lifts tile 1 out to its home at (50, 40, -4) and
		// gives slot 2 its Original_Material back.
		Rig.Drag(slot[2], slot[1]);
		Assert.True(t[1].activeSelf);
		Assert.Equal(new Vector3(50, 40, -4), t[1].transform.position);
		Assert.Same(p.Original_Material, slot[2].renderer.material);
		// Slot 1's tile 2 moves into the now empty slot 2, and tile 1 then completes the puzzle in
		// slot 1.
		Rig.Drag(slot[1], slot[2]);
		Rig.Drag(t[1], slot[1]);
		Assert.True(Database.Remove_Trap_Puzzle_5);
	}

	[Fact]
	public void Cave5_a_solved_puzzle_stays_solved_on_entry_and_the_left_edge_enters_the_corridor_from_its_far_end()
	{
		Rig.NewGame();
		Database.Remove_Trap_Puzzle_5 = true;
		Puzzle_5 p;
		GameObject[] slot;
		Cave_5_CameraRay c = Cave5(out p, out slot);
		Cave_4_CameraRay c4 = null;
		Engine.Levels["6_Cave_4"] = () => c4 = Cave4();
		// A puzzle solved earlier does not open again. It shows the completed material and the gem
		// without replaying the sound.
		Rig.Tap(c.Puzzle_Object);
		Assert.False(c.Puzzle.activeSelf);
		Assert.Same(c.Complete_Puzzle_Material, c.Puzzle_Object.renderer.material);
		Assert.True(c.SoulGem_7.activeSelf);
		Assert.False(Rig.Sounded(c.gameObject, c.Complete_Sound));

		Rig.Hold(c.Left_Arrow, 2);
		Engine.Run(1.1f);
		Transform bg = c4.BackGround.transform;
		// Entering the corridor from its far end puts the hero at 140, BackGround at -220 and
		// BackGround_2 at 0.
		Assert.Equal(new Vector3(140, -15, 0), c4.Character_Object.transform.position);
		Assert.Equal(new Vector3(-220, 1, -3), bg.position);
		Assert.Equal(new Vector3(0, 1, 2), c4.BackGround_2.transform.position);
		// Walking left takes 140 frames from 140 to 0, 441 frames scrolling BackGround from -220
		// to 221 (BackGround_2 moves from 0 to 220.5 at half rate) and 141 frames from 0 to -141.
		// That is 722 frames, and the 723rd queues 6_Cave_3.
		Rig.Hold(c4.Left_Arrow, 723);
		Assert.Equal(new Vector3(221, 1, -3), bg.position);
		Assert.Equal(new Vector3(220.5f, 1, 2), c4.BackGround_2.transform.position);
		Assert.Equal(-141f, c4.Character_Object.transform.position.x);
		Assert.Equal("6_Cave_3", StaticFadeInOut.Load_Scene_Name);
	}
}

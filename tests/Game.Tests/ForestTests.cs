/*
 * Plays forest scenes 2 to 5 through the test tools. Each scene helper builds a fresh Rig stage,
 * keeps it in the static S, and places boxes at given coordinates for the objects the scene script
 * uses. Objects that only appear later start hidden. Tests put items in the inventory with
 * Rig.Carry, walk the hero with the arrow buttons and drop items from the bag onto targets. They
 * then check Database flags, which objects are shown and which level loads next. Several tests
 * rebuild a scene after Engine.Load to check that the saved flags restore it.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Forest scenes 2 to 5: the grounds, the gatekeeper, the light puzzle and Sally.</summary>
public class ForestTests
{
	/// <summary>
	/// The stage of the scene built most recently; Drop and WalkRightUntil read its bag, slots,
	/// arrows and hero, so a scene helper must run before them.
	/// </summary>
	static Rig.Stage S;

	/// <summary>
	/// Hides the object and all its children, and returns it so the call can wrap a setup
	/// expression.
	/// </summary>
	static GameObject Off(GameObject g) { g.SetActiveRecursively(false); return g; }

	static void Drop(GameObject target)
	{
		// Opens the bag only when it is closed, then drags whatever is in the first slot onto the
		// target and lets go there.
		if (!S.Bag_Box.activeSelf) Rig.Tap(S.Bag_Button);
		Rig.Press(S.Slots[0]);
		Rig.DragTo(target);
		Rig.Release();
	}

	static void WalkRightUntil(Func<bool> stop)
	{
		// One right-arrow press per pass until the condition holds, capped at 400 presses so a
		// failing test ends instead of looping forever.
		for (int i = 0; i < 400 && !stop(); i++) Rig.Press(S.Right_Arrow);
		Rig.Release();
	}

	static Forest_2_CameraRay Forest2()
	{
		Forest_2_CameraRay f = Rig.Scene<Forest_2_CameraRay>(S = Rig.NewStage());
		// The real ground sits at x -100 and the fake ground at x 0. The gem is placed under the
		// fake one and the red ball under the real one. Both are one unit nearer the camera and
		// hidden until dug up.
		Rig.At(Rig.Box(f.ColorGround_Object, "5_2_Forest_ColorGround", 40, 20), -100, -80);
		Rig.At(Rig.Box(f.ColorGround_Object_2, "5_2_Forest_ColorGround_Fake", 40, 20), 0, -80);
		Off(Rig.At(Rig.Box(f.SoulGem_5, "SoulGem_5"), 0, -80, -1));
		Off(Rig.At(Rig.Box(f.RedBall_Object, "Game_Item_RedBall"), -100, -80, -1));
		Off(f.Balloon_Object);
		return f;
	}

	[Fact]
	public void Forest_2_shovel_digs_up_the_ball_the_fake_ground_the_gem_and_reentry_restores_them()
	{
		Rig.NewGame();
		Rig.Carry(1, "Game_Item_Shovel");
		Forest_2_CameraRay f = Forest2();
		Engine.Step();
		// Digging the fake ground first reveals only the gem and keeps the shovel; the second dig,
		// on the real ground, reveals the ball and uses up the shovel, emptying slot one.
		Drop(f.ColorGround_Object_2);
		Assert.True(f.SoulGem_5.activeSelf && Database.Remove_Trap_ColorGround_2 && Database.Inventory_Active_1);
		Assert.False(f.ColorGround_Object_2.activeSelf || f.RedBall_Object.activeSelf || Database.Remove_Trap_ColorGround);
		Drop(f.ColorGround_Object);
		Assert.True(f.RedBall_Object.activeSelf && Database.Remove_Trap_ColorGround);
		Assert.False(f.ColorGround_Object.activeSelf || S.Slots[0].activeSelf || Database.Inventory_Active_1);
		Assert.Equal("", Database.Inventory_Item_1);

		// Re-entry reads both Remove_Trap flags: both grounds stay gone, the ball and gem show
		// again, and the gem can still be collected.
		Engine.Load("5_Forest_2");
		f = Forest2();
		Engine.Step();
		Assert.False(f.ColorGround_Object.activeSelf || f.ColorGround_Object_2.activeSelf);
		Assert.True(f.RedBall_Object.activeSelf && f.SoulGem_5.activeSelf);
		Rig.Tap(f.SoulGem_5);
		Assert.True(Database.Collect_5 && !f.SoulGem_5.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	static Forest_3_CameraRay Forest3(out Fucky k)
	{
		Forest_3_CameraRay f = Rig.Scene<Forest_3_CameraRay>(S = Rig.NewStage());
		// The gatekeeper stands at x 0 in a 40 by 60 box; his kill object and the object shown
		// after his removal start hidden.
		k = Rig.Script<Fucky>(Rig.At(Rig.Box(f.GateKeeper_Object, "5_3_GateKeeper", 40, 60), 0, -15));
		Rig.Script<Fucky_Kill>(Off(k.Fucky_Kill));
		Off(f.GateKeeper_Remove);
		Off(f.Balloon_Object);
		return f;
	}

	[Fact]
	public void Forest_3_gatekeeper_asks_for_money_and_the_apple_sends_him_away()
	{
		Rig.NewGame();
		Rig.Carry(1, "Game_Item_Apple");
		Fucky k;
		Forest_3_CameraRay f = Forest3(out k);
		// After 30 presses the hero is still too far away to be asked; 20 more bring him close
		// enough that the apple becomes usable, the balloon appears and the money animation plays.
		Rig.Hold(S.Right_Arrow, 30);
		Assert.False(Fucky.Apple_Active || f.Balloon_Object.activeSelf);
		Rig.Hold(S.Right_Arrow, 20);
		Assert.True(Fucky.Apple_Active && f.Balloon_Object.activeSelf && Rig.Played(k.gameObject, "Fucky_Money"));
		// Dropping the apple while he asks removes him and shows GateKeeper_Remove at (105, 10,
		// -5.9). The apple is spent, and the hero can then walk well past x 20 alive.
		Drop(k.gameObject);
		Assert.True(Database.Remove_Trap_GateKeeper && f.GateKeeper_Remove.activeSelf && !k.gameObject.activeSelf);
		Assert.Equal(new Vector3(105, 10, -5.9f), f.GateKeeper_Remove.transform.position);
		Assert.False(Database.Inventory_Active_1 || S.Slots[0].activeSelf);
		Rig.Hold(S.Right_Arrow, 120);
		Assert.True(S.Hero.activeSelf && S.Hero.transform.position.x > 20);
		Assert.False(k.Fucky_Kill.activeSelf || f.Balloon_Object.activeSelf);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Forest_3_once_he_stops_asking_the_apple_misses_and_coming_near_kills_the_hero()
	{
		Rig.NewGame();
		Rig.Carry(1, "Game_Item_Apple");
		Fucky k;
		Forest_3_CameraRay f = Forest3(out k);
		// After 95 presses the hero is past the asking range, so Apple_Active is false again; a
		// drop now plays the miss sound and keeps the apple.
		Rig.Hold(S.Right_Arrow, 95);
		Assert.False(Fucky.Apple_Active || f.Balloon_Object.activeSelf);
		Drop(k.gameObject);
		Assert.True(Rig.Sounded(S.Cam, f.Missing_Sound) && Database.Inventory_Active_1 && k.gameObject.activeSelf);
		Assert.False(Database.Remove_Trap_GateKeeper);
		// Walking on, the hero dies between x -20 and -19. The kill object replaces the gatekeeper
		// at his exact position and one vibration fires.
		WalkRightUntil(() => !S.Hero.activeSelf);
		Assert.InRange(S.Hero.transform.position.x, -20f, -19f);
		Assert.True(k.Fucky_Kill.activeSelf && !k.gameObject.activeSelf);
		Assert.Equal(k.transform.position, k.Fucky_Kill.transform.position);
		Assert.Equal(1, Engine.Vibrations);
		// The kill animation's Next_Scene message starts the fade, and GameOver has loaded 1.1 s
		// later.
		k.Fucky_Kill.SendMessage("Next_Scene");
		Engine.Run(1.1f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	static Forest_4_CameraRay Forest4(out Puzzle z)
	{
		Forest_4_CameraRay f = Rig.Scene<Forest_4_CameraRay>(S = Rig.NewStage());
		// The stone is a 40 by 40 box at the origin; the sword and potion rewards sit below it at
		// y -60 and start hidden with the table and the particle.
		Rig.At(Rig.Box(f.MyStone, "5_4_MyStone", 40, 40), 0, 0);
		Off(Rig.At(Rig.Box(f.Sword_Object, "Game_Item_Sword"), -60, -60));
		Off(Rig.At(Rig.Box(f.BlindPotion_Object, "Game_Item_BlindPotion"), 0, -60));
		Off(f.Puzzle_Table);
		Off(f.Active_Particle);
		z = f.Puzzle.AddComponent<Puzzle>();
		z.Phantom_Puzzle = f.Puzzle;
		z.Main_Camera = S.Cam;
		Rig.Fill(z);
		// Five buttons in a row at y 100, from x -100 to 100 in steps of 50, then reset, close and
		// map boxes at y 50. All are parented to the puzzle so hiding it hides them.
		for (int i = 0; i < 5; i++) Rig.At(Rig.Box(z.Button[i], "Button_" + i), 50 * i - 100, 100, -7).transform.parent = f.Puzzle.transform;
		string[] n = { "Button_Reset", "Button_Close", "0_Map" };
		for (int i = 0; i < 3; i++) Rig.Box(n[i], n[i], 100 * i - 100, 50, -7).transform.parent = f.Puzzle.transform;
		Off(f.Puzzle);
		return f;
	}

	[Fact]
	public void Forest_4_red_ball_arms_the_light_puzzle_and_solving_it_gives_sword_and_potion()
	{
		Rig.NewGame();
		Rig.Carry(1, "Game_Item_RedBall");
		Puzzle z;
		Forest_4_CameraRay f = Forest4(out z);
		Engine.Step();
		// Tapping the stone opens the puzzle and hides the stone; before the red ball is used, the
		// map shows Puzzle_Off.
		Rig.Tap(f.MyStone);
		Assert.True(f.Puzzle.activeSelf && !f.MyStone.activeSelf);
		Assert.Equal(f.Puzzle_Off, GameObject.Find("0_Map").renderer.material);
		// Even after 0.4 s, a button tap leaves its state off, because the puzzle has not been
		// armed yet.
		Engine.Run(0.4f);
		Rig.Tap(z.Button[0]);
		Assert.False(z.Button_Active[0]);
		Rig.Tap(GameObject.Find("Button_Close"));
		Assert.True(!f.Puzzle.activeSelf && f.MyStone.activeSelf);
		Rig.Tap(f.MyStone);
		// Dropping the red ball on the reset box arms the puzzle. The flag and the particle come
		// on, the ball leaves the inventory, and both the map and the stone change material.
		Drop(GameObject.Find("Button_Reset"));
		Assert.True(Database.Puzzle_Active_1 && f.Active_Particle.activeSelf && !Database.Inventory_Active_1);
		Assert.Equal(f.Puzzle_On, GameObject.Find("0_Map").renderer.material);
		Assert.Equal(f.Input_RedBall, f.MyStone.renderer.material);
		// Tapping buttons 3, 2, 1, 0, 4, with 0.3 s before each of the last three, turns every
		// button green; the reward only follows a further 0.4 s later.
		Rig.Tap(z.Button[3]);
		Rig.Tap(z.Button[2]);
		foreach (int b in new[] { 1, 0, 4 }) { Engine.Run(0.3f); Rig.Tap(z.Button[b]); }
		Assert.All(z.Button, b => Assert.Equal(z.Green, b.renderer.material));
		Assert.False(Database.Remove_Trap_MyStone);
		Engine.Run(0.4f);
		Assert.True(Database.Remove_Trap_MyStone && !f.Puzzle.activeSelf && !f.MyStone.activeSelf);
		Assert.True(f.Puzzle_Table.activeSelf && f.Sword_Object.activeSelf && f.BlindPotion_Object.activeSelf);
		Assert.True(Rig.Played(S.Cam, "Camera_Vibration") && Rig.Sounded(S.Cam, f.Puzzle_Complete_Sound));
		Rig.Tap(f.BlindPotion_Object);
		Assert.True(Database.Get_Item_BlindPotion && !f.BlindPotion_Object.activeSelf);
		Assert.Equal("Game_Item_BlindPotion", Database.Inventory_Item_1);

		// Re-entry keeps the table and the sword but not the potion already taken; the sword then
		// goes to slot two, since slot one holds the potion.
		Engine.Load("5_Forest_4");
		f = Forest4(out z);
		Engine.Step();
		Assert.True(f.Puzzle_Table.activeSelf && f.Sword_Object.activeSelf);
		Assert.False(f.MyStone.activeSelf || f.BlindPotion_Object.activeSelf);
		Rig.Tap(f.Sword_Object);
		Assert.True(Database.Get_Item_Sword && !f.Sword_Object.activeSelf);
		Assert.Equal("Game_Item_Sword", Database.Inventory_Item_2);
		Assert.Empty(Engine.Errors);
	}

	static Forest_5_CameraRay Forest5(out Sally_3 c)
	{
		Forest_5_CameraRay f = Rig.Scene<Forest_5_CameraRay>(S = Rig.NewStage());
		// Sally stands at x 60 in a 60 by 80 box. The blind monster, the chaser, the eat object
		// and the walk object all start hidden, and each test moves the chaser itself.
		Rig.Script<Sally>(Rig.At(Rig.Box(f.Monster1_Object, "5_5_Monster1", 60, 80), 60, -15));
		Sally_2 s2 = Rig.Script<Sally_2>(Off(f.Monster2_Object));
		c = Rig.Script<Sally_3>(Off(s2.Sally_3));
		Rig.Script<Sally_4>(Off(c.Right_Eat));
		Off(c.Left_Walk);
		Off(f.Balloon_Object);
		return f;
	}

	[Fact]
	public void Forest_5_blind_potion_swaps_sally_for_the_blind_monster_which_waits_then_chases()
	{
		Rig.NewGame();
		Rig.Carry(1, "Game_Item_BlindPotion");
		Sally_3 c;
		Forest_5_CameraRay f = Forest5(out c);
		Rig.At(c.gameObject, -80, -15);
		// 100 presses keep the hero short of Sally's range, so a potion drop now only plays the
		// miss sound; 20 more make her smile and arm the potion.
		Rig.Hold(S.Right_Arrow, 100);
		Assert.False(Sally.Smile_Check || f.Balloon_Object.activeSelf);
		Drop(f.Monster1_Object);
		Assert.True(Rig.Sounded(S.Cam, f.Missing_Sound) && Database.Inventory_Active_1);
		Rig.Hold(S.Right_Arrow, 20);
		Assert.True(Sally.BlindPosition_Active && f.Balloon_Object.activeSelf && Rig.Played(f.Monster1_Object, "Sally_1_Smile"));
		// The second drop swaps Sally for the blind monster, which locks the hero in place: 50
		// further presses leave x unchanged.
		Drop(f.Monster1_Object);
		Assert.True(Database.Remove_Trap_Monster1 && f.Monster2_Object.activeSelf && !f.Monster1_Object.activeSelf);
		Assert.False(Database.Inventory_Active_1);
		float x = S.Hero.transform.position.x;
		Rig.Hold(S.Right_Arrow, 50);
		Assert.Equal(x, S.Hero.transform.position.x);
		Assert.False(c.gameObject.activeSelf || f.Balloon_Object.activeSelf);
		// After 0.4 s the chaser appears, the monster hides and the lock lifts. The chaser then
		// catches the hero 35 to 40 units ahead of the eat object.
		Engine.Run(0.4f);
		Assert.True(c.gameObject.activeSelf && !f.Monster2_Object.activeSelf && !Sally_2.Character_Move_Lock);
		WalkRightUntil(() => !S.Hero.activeSelf);
		float gap = S.Hero.transform.position.x - c.Right_Eat.transform.position.x;
		Assert.True(gap > 35 && gap < 40 && S.Hero.transform.position.x > x);
		Assert.True(c.Right_Eat.activeSelf && !c.gameObject.activeSelf);
		// No fade has started 1.8 s after the catch; within 1.4 s more the fade runs and GameOver
		// loads.
		Engine.Run(1.8f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(1.4f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Forest_5_walking_past_sally_while_she_smiles_gets_the_hero_eaten()
	{
		Rig.NewGame();
		Sally_3 c;
		Forest_5_CameraRay f = Forest5(out c);
		// 125 presses bring the hero into range and she smiles. Stepping back 20 clears every
		// Sally flag, so the hero's second approach is the one that gets him eaten.
		Rig.Hold(S.Right_Arrow, 125);
		Assert.True(Sally.Smile_Check && f.Balloon_Object.activeSelf);
		Rig.Hold(S.Left_Arrow, 20);
		Assert.False(Sally.Smile_Check || Sally.BlindPosition_Active || f.Balloon_Object.activeSelf);
		WalkRightUntil(() => !S.Hero.activeSelf);
		// The eat comes with the hero between x 0.5 and 1.5, plays the eat animation, and plays
		// exactly one clip on Sally.
		Assert.InRange(S.Hero.transform.position.x, 0.5f, 1.5f);
		Assert.True(Rig.Played(f.Monster1_Object, "Sally_1_Eat") && f.Monster1_Object.audio.Played.Count == 1);
		Engine.Run(1.8f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(1.4f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Forest_5_reentered_after_the_swap_keeps_the_blind_monster_and_the_right_edge_leads_to_the_cave()
	{
		Rig.NewGame();
		// Presets the saved state as if the swap had already happened, with the hero starting at x
		// 120 near the right edge.
		Database.Remove_Trap_Monster1 = true;
		Database.Character_Position = new Vector3(120, -15, 0);
		Sally_3 c;
		Forest_5_CameraRay f = Forest5(out c);
		Rig.At(c.gameObject, -130, -15);
		Engine.Step();
		Assert.True(f.Monster2_Object.activeSelf && !f.Monster1_Object.activeSelf && Sally_2.Character_Move_Lock);
		// After waiting 2.1 s, 40 presses carry the hero over the right edge. That loads 6_Cave_1
		// with the start position (-140, -15, 0) and Lusca_Sight_Left cleared.
		Engine.Run(2.1f);
		Rig.Hold(S.Right_Arrow, 40);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_1" }, Engine.LoadedLevels);
		Assert.Equal(new Vector3(-140, -15, 0), Database.Character_Position);
		Assert.False(Database.Lusca_Sight_Left);
		Assert.Empty(Engine.Errors);
	}
}

/*
 * Tests rooms 2_1_3, 2_2 and 2_3 of cave 2, plus the Pong and Mudy strike scripts. Paid starts
 * each game past the purchase gate. Poy and Dials wire up the Poy chain and the dial puzzle.
 * Strike builds a ready/attack/kill/miss set for either boss, and Strikes checks the timeline that
 * both bosses share. Clones counts spawned instances by their "(Clone)" name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Cave 2 rooms 2_1_3, 2_2 (the Poy) and 2_3 (the dial puzzle), and the strike scripts.</summary>
public class Cave2Tests
{
	// Past the purchase gate, as the store's Purchase_Full_Version callback leaves it.
	static Rig.Stage Paid()
	{
		Rig.NewGame();
		Database.Check_Purchase = true;
		return Rig.NewStage();
	}

	static GameObject[] Clones(string name)
	{
		// Only names ending in "(Clone)" match, so objects registered with Engine.Asset are not
		// counted themselves.
		return Engine.SceneObjects().Where(g => g.name == name + "(Clone)").ToArray();
	}

	[Fact]
	public void Cave_2_1_3_second_key_is_taken_and_left_edge_loads_2_1_2()
	{
		Rig.Stage s = Paid();
		Cave_2_1_3_CameraRay c = Rig.Scene<Cave_2_1_3_CameraRay>(s);
		Rig.Box(Rig.At(c.SecondKey_Object, 40, -15), "Game_Item_SecondKey");
		// One step lets the room record its name as Present_Scene_Name.
		Engine.Step();
		Assert.Equal("6_Cave_2_1_3", Database.Present_Scene_Name);

		Rig.Tap(c.SecondKey_Object);
		Assert.False(c.SecondKey_Object.activeSelf);
		Assert.True(Database.Get_Item_SecondKey);
		Assert.True(Database.Inventory_Active_1);
		Assert.Equal("Game_Item_SecondKey", Database.Inventory_Item_1);
		// The second key goes into slot 1 and shows Item_Materials[8].
		Assert.Same(s.Item_Materials[8], s.Slots[0].renderer.material);

		Rig.Hold(s.Left_Arrow, 3);
		Engine.Run(1.1f);
		Assert.Equal(1, Rig.Loads("6_Cave_2_1_2"));
		Assert.Equal(new Vector3(140, -15, 0), Database.Character_Position);
		Assert.True(Database.Lusca_Sight_Left);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Cave_2_1_3_key_stays_with_a_full_bag_and_is_gone_once_taken()
	{
		Rig.Stage s = Paid();
		// With all five slots taken, the tap leaves the key in place and the flag unset.
		Database.Inventory_Active_1 = Database.Inventory_Active_2 = Database.Inventory_Active_3 = Database.Inventory_Active_4 = Database.Inventory_Active_5 = true;
		Cave_2_1_3_CameraRay c = Rig.Scene<Cave_2_1_3_CameraRay>(s);
		Rig.Box(Rig.At(c.SecondKey_Object, 40, -15), "Game_Item_SecondKey");
		Engine.Step();
		Rig.Tap(c.SecondKey_Object);
		Assert.True(c.SecondKey_Object.activeSelf);
		Assert.False(Database.Get_Item_SecondKey);

		Rig.NewGame();
		// Once the key has been taken, a fresh visit hides it on entry.
		Database.Get_Item_SecondKey = true;
		c = Rig.Scene<Cave_2_1_3_CameraRay>(Rig.NewStage());
		Engine.Step();
		Assert.False(c.SecondKey_Object.activeSelf);
	}

	// The Poy at x 0 and its eat -> roll -> roll-die -> return chain, each step off until shown.
	static GameObject[] Poy(Rig.Stage s, Cave_2_2_CameraRay c)
	{
		Rig.Box(Rig.At(c.Poy, 0, -15), "6_2_2_Poy", 60, 60);
		Poy_Object p = Rig.Script<Poy_Object>(c.Poy);
		p.Character = s.Hero;
		Poy_Eat_Object eat = Rig.Script<Poy_Eat_Object>();
		Poy_Roll_Object roll = Rig.Script<Poy_Roll_Object>();
		Poy_Roll_Die_Object die = Rig.Script<Poy_Roll_Die_Object>();
		Poy_Return_Object ret = Rig.Script<Poy_Return_Object>();
		p.Eat_Poy_Object = eat.gameObject;
		eat.Roll_Poy_Object = roll.gameObject;
		roll.Roll_Die_Object = die.gameObject;
		die.Return_Object = ret.gameObject;
		ret.Wait_Poy_Object = c.Poy;
		Rig.At(c.Poy_Cut_Object, 0, -15);
		Rig.Script<Poy_Cut_Object>(c.Poy_Cut_Object).Character_Object = s.Hero;
		// Chain order: 0 Poy, 1 eat, 2 roll, 3 roll-die, 4 return, 5 cut. Only the Poy stays
		// shown.
		GameObject[] chain = { c.Poy, eat.gameObject, roll.gameObject, die.gameObject, ret.gameObject, c.Poy_Cut_Object };
		foreach (GameObject g in chain.Skip(1)) g.SetActive(false);
		return chain;
	}

	static void Showing(GameObject[] chain, int i)
	{
		// Checks the first five entries so that only index i is active. An index of -1 means none
		// are.
		for (int k = 0; k < 5; k++) Assert.Equal(k == i, chain[k].activeSelf);
	}

	[Fact]
	public void Cave_2_2_Poy_eats_the_hero_runs_its_chain_and_the_sword_cuts_him_free()
	{
		Rig.Stage s = Paid();
		Database.Inventory_Active_1 = true;
		Database.Inventory_Item_1 = "Game_Item_Sword";
		Database.Inventory_Active_2 = true;
		Database.Inventory_Item_2 = "Game_Item_Stone";
		Database.Lusca_Sight_Left = true;
		Cave_2_2_CameraRay c = Rig.Scene<Cave_2_2_CameraRay>(s);
		GameObject[] chain = Poy(s, c);
		Engine.Step();

		// Presses right until the Poy eats the hero, giving up after 100 presses. The hero
		// vanishes at x -59.
		for (int i = 0; i < 100 && s.Hero.activeSelf; i++) Rig.Press(s.Right_Arrow);
		Rig.Release();
		Assert.False(s.Hero.activeSelf);
		Assert.Equal(-59f, s.Hero.transform.position.x);
		Showing(chain, 1);
		Assert.True(chain[1].GetComponent<Poy_Eat_Object>().Poy_Eat_Sound.activeSelf);
		// Time from each step of the chain to the next, each allowed 0.1 s extra. Roll shows 1.0 s
		// after eat, roll-die 3.0 s after roll, return 0.5 s after that, and the Poy, index (3 +
		// 2) % 5 = 0, returns 0.7 s later.
		float[] waits = { 1.0f, 3.0f, 0.5f, 0.7f };
		for (int i = 0; i < 4; i++)
		{
			float t0 = Time.time;
			while (!chain[(i + 2) % 5].activeSelf && Time.time < t0 + 5) Engine.Step();
			Assert.InRange(Time.time - t0, waits[i], waits[i] + 0.1f);
			Showing(chain, (i + 2) % 5);
		}
		Assert.True(c.Poy.animation.IsPlaying("Wait"));
		Assert.False(s.Hero.activeSelf);

		// The stone in slot 2 does nothing to the Poy. The sword in slot 1 cuts it, shows the cut
		// object and stops the Poy sound.
		Rig.Tap(s.Bag_Button);
		Rig.Press(s.Slots[1]);
		Rig.DragTo(c.Poy);
		Rig.Release();
		Assert.True(c.Poy.activeSelf);
		Assert.False(Database.Remove_Trap_Monster2);
		Rig.Press(s.Slots[0]);
		Rig.DragTo(c.Poy);
		Assert.False(c.Poy.activeSelf);
		Assert.True(c.Poy_Cut_Object.activeSelf);
		Assert.False(c.Poy_Sound.activeSelf);
		Assert.True(Database.Remove_Trap_Monster2);
		Assert.True(Rig.Sounded(s.Cam, c.Slash_Sound));
		Rig.Release();

		// The hero reappears between 2.8 and 3 s after the cut, at x 8 and facing right, with
		// exactly one more "Right" animation played.
		int rights = s.Hero.animation.Played.Count(a => a == "Right");
		Engine.Run(2.8f);
		Assert.False(s.Hero.activeSelf);
		Engine.Run(0.2f);
		Assert.True(s.Hero.activeSelf);
		Assert.Equal(8f, s.Hero.transform.position.x);
		Assert.Equal(rights + 1, s.Hero.animation.Played.Count(a => a == "Right"));
		Assert.False(Database.Lusca_Sight_Left);
		Assert.False(c.Poy_Cut_Object.activeSelf);

		// Walking on past the right edge loads 6_Cave_2_3 with the hero at x -140.
		Rig.Hold(s.Right_Arrow, 140);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_2_3" }, Engine.LoadedLevels);
		Assert.Equal(new Vector3(-140, -15, 0), Database.Character_Position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Cave_2_2_a_cut_Poy_stays_gone_and_the_left_edge_loads_2_1()
	{
		Rig.Stage s = Paid();
		Database.Remove_Trap_Monster2 = true;
		// The hero enters from the right. With the Poy already cut, walking 290 frames left shows
		// no chain object and loads 2_1.
		Database.Character_Position = new Vector3(140, -15, 0);
		Cave_2_2_CameraRay c = Rig.Scene<Cave_2_2_CameraRay>(s);
		GameObject[] chain = Poy(s, c);
		Engine.Step();
		Assert.False(c.Poy.activeSelf);

		Rig.Hold(s.Left_Arrow, 290);
		Assert.True(s.Hero.activeSelf);
		Showing(chain, -1);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_2_1" }, Engine.LoadedLevels);
		Assert.Equal(new Vector3(140, -15, 0), Database.Character_Position);
		Assert.True(Database.Lusca_Sight_Left);
	}

	static Puzzle_3 Dials(Rig.Stage s, Cave_2_3_CameraRay c)
	{
		Rig.Box(Rig.At(c.Puzzle_Active_Button, 0, 40), "3_Puzzle");
		Rig.Box(Rig.At(c.ThirdKey_Object, 60, -15), "Game_Item_ThirdKey");
		c.ThirdKey_Object.SetActive(false);
		Puzzle_3 p = Rig.Script<Puzzle_3>(c.Puzzle_3_Object);
		p.iCam_ = s.Cam;
		GameObject[] parts = { p.Puzzle_Piece_1, p.Puzzle_Piece_2, p.Puzzle_Piece_3, Rig.Make("Close") };
		string[] tags = { "Puzzle_3_1", "Puzzle_3_2", "Puzzle_3_3", "Button_Close" };
		for (int i = 0; i < 4; i++)
		{
			// Places the three dials and the close button at x -90, -30, 30 and 90, at y 100 and z
			// -8, all under the puzzle, which is hidden until opened.
			Rig.Box(Rig.At(parts[i], -90 + 60 * i, 100, -8), tags[i]);
			parts[i].transform.parent = c.Puzzle_3_Object.transform;
		}
		c.Puzzle_3_Object.SetActiveRecursively(false);
		return p;
	}

	[Fact]
	public void Cave_2_3_dials_turn_30_degrees_a_tap_and_matching_them_shows_the_third_key()
	{
		Rig.Stage s = Paid();
		Cave_2_3_CameraRay c = Rig.Scene<Cave_2_3_CameraRay>(s);
		Puzzle_3 p = Dials(s, c);
		Engine.Step();
		Assert.False(p.Puzzle_Piece_1.activeSelf);

		Rig.Tap(c.Puzzle_Active_Button);
		Assert.True(p.Puzzle_Piece_1.activeSelf && p.Puzzle_Piece_2.activeSelf && p.Puzzle_Piece_3.activeSelf);
		int[] start = { p.accel_1, p.accel_2, p.accel_3 };
		GameObject[] pieces = { p.Puzzle_Piece_1, p.Puzzle_Piece_2, p.Puzzle_Piece_3 };
		// Dial angles come in steps of 30, and Puzzle_Count_2 is the second angle divided by 30.
		Assert.Equal(start[1] / 30, p.Puzzle_Count_2);
		Assert.True(start.Distinct().Count() > 1);

		// One tap turns a dial 30 degrees over several frames: it is 10 degrees along after 9
		// frames and done by 30. Other dials do not move.
		Rig.Tap(pieces[1]);
		Rig.Frames(9);
		Assert.Equal(start[1] + 10, p.accel_2);
		Assert.Equal(Quaternion.Euler(0, 0, start[1] + 10), pieces[1].transform.localRotation);
		Rig.Frames(21);
		Assert.Equal((start[1] + 30) % 360, p.accel_2);
		Assert.Equal(start[0], p.accel_1);

		// Taps needed to bring each dial to 0. The second dial has already turned once, so it uses
		// 11. For example, a second dial starting at 60 is now at 90 and needs (11 - 2) % 12 = 9
		// taps: 90 + 270 = 360, which wraps to 0.
		int[] taps = { (12 - start[0] / 30) % 12, (11 - start[1] / 30) % 12, (12 - start[2] / 30) % 12 };
		for (int i = 0; i < 3; i++)
			for (int t = 0; t < taps[i]; t++)
			{
				Assert.False(Database.Remove_Trap_Puzzle_3);
				Rig.Tap(pieces[i]);
				// Thirty frames let each turn finish before the next tap.
				Rig.Frames(30);
			}
		Engine.Step();
		Assert.Equal(new[] { 0, 0, 0 }, new[] { p.accel_1, p.accel_2, p.accel_3 });
		Assert.True(Database.Remove_Trap_Puzzle_3);
		Assert.True(s.Cam.animation.IsPlaying("Camera_Vibration"));
		Assert.True(Rig.Sounded(c.Puzzle_3_Object, p.Complete_Sound));
		Assert.Equal(1, Engine.Vibrations);
		Assert.True(c.ThirdKey_Object.activeSelf);

		// Once solved, the dials no longer turn: after 31 frames dial 1 is still at 0.
		Rig.Tap(p.Puzzle_Piece_1);
		Rig.Frames(31);
		Assert.Equal(0, p.accel_1);
		// The close button was made with Rig.Make, so it is found here by its name.
		Rig.Tap(Engine.SceneObjects().First(g => g.name == "Close"));
		Assert.False(p.Puzzle_Piece_1.activeSelf);
		Rig.Tap(c.ThirdKey_Object);
		Assert.False(c.ThirdKey_Object.activeSelf);
		Assert.True(Database.Get_Item_ThirdKey);
		Assert.Equal("Game_Item_ThirdKey", Database.Inventory_Item_1);
		// The third key goes into slot 1 and shows Item_Materials[9].
		Assert.Same(s.Item_Materials[9], s.Slots[0].renderer.material);

		Rig.Hold(s.Left_Arrow, 3);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_2_2" }, Engine.LoadedLevels);
		Assert.Equal(new Vector3(140, -15, 0), Database.Character_Position);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Cave_2_3_solved_before_shows_the_key_at_once_and_keeps_the_dials_shut()
	{
		Rig.Stage s = Paid();
		Database.Remove_Trap_Puzzle_3 = true;
		Cave_2_3_CameraRay c = Rig.Scene<Cave_2_3_CameraRay>(s);
		Puzzle_3 p = Dials(s, c);
		Engine.Step();
		// A puzzle solved earlier shows the key at once. Its button opens nothing and causes no
		// vibration.
		Assert.True(c.ThirdKey_Object.activeSelf);
		Rig.Tap(c.Puzzle_Active_Button);
		Assert.False(p.Puzzle_Piece_1.activeSelf);
		Assert.Equal(0, Engine.Vibrations);
	}

	// The strike object (named Pong_Ready, off until its event), its attack prefab, and the kill
	// and miss prefabs the attack leaves.
	static GameObject Strike<TReady, TAttack, TKill, TMiss>(Rig.Stage s)
		where TReady : MonoBehaviour where TAttack : MonoBehaviour where TKill : MonoBehaviour where TMiss : MonoBehaviour
	{
		GameObject ready = Rig.Make("Pong_Ready");
		TReady r = ready.AddComponent<TReady>();
		GameObject miss = Engine.Asset(Rig.Make("Miss", 0, 50, 2)), kill = Engine.Asset(Rig.Make("Kill", 0, 50, 2));
		GameObject attack = Engine.Asset(Rig.Make("Attack", 0, 50, 2));
		miss.AddComponent<TMiss>();
		kill.AddComponent<TKill>();
		TAttack a = attack.AddComponent<TAttack>();
		// Rig.Set fills fields by name. Both boss sets use the same field names, so this one
		// helper serves Pong and Mudy. The attack's Attack_Pong field receives the miss prefab.
		Rig.Set(r, "Attack_Pong", attack);
		Rig.Set(r, "Character", s.Hero);
		Rig.Set(a, "Attack_Pong", miss);
		Rig.Set(a, "Kill_Pong", kill);
		Rig.Set(a, "Character", s.Hero);
		Rig.Set(a, "Pong_Ready", ready);
		ready.SetActive(false);
		return ready;
	}

	// From the frame the first attack spawned: it misses the hero who stepped 40 away, the next one
	// 3 s later falls on him and kills him.
	static void Strikes(Rig.Stage s, GameObject ready)
	{
		GameObject first = Clones("Attack").Single();
		// Times below are counted from the first attack's spawn. The attack appears at x -140
		// under the ready object, and the hero then steps 40 away to -100.
		Assert.Equal(new Vector3(-140, 50, 2), first.transform.position);
		Assert.Same(ready.transform, first.transform.parent);
		Rig.At(s.Hero, -100, -15);
		Engine.Run(0.9f);
		Assert.Single(Clones("Attack"));
		Assert.Empty(Clones("Miss"));
		// Between 0.9 and 1.2 s the attack is replaced by a miss at -140. The miss is gone by 2.2
		// s.
		Engine.Run(0.3f);
		Assert.Empty(Clones("Attack"));
		Assert.Equal(-140f, Clones("Miss").Single().transform.position.x);
		Engine.Run(1f);
		Assert.Empty(Clones("Miss"));
		Assert.True(s.Hero.activeSelf);
		Engine.Run(1f);
		// At 3.2 s the next attack spawns at the hero's new x, -100. By 4.2 s he is dead, with one
		// kill and one vibration.
		Assert.Equal(-100f, Clones("Attack").Single().transform.position.x);
		Engine.Run(1f);
		Assert.False(s.Hero.activeSelf);
		Assert.Single(Clones("Kill"));
		Assert.Equal(1, Engine.Vibrations);
		// The fade has not started at 6.0 s. By 6.3 s the attack is gone and GameOver is queued,
		// and it has loaded by 7.4 s.
		Engine.Run(1.8f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(0.3f);
		Assert.Empty(Clones("Attack"));
		Assert.Equal("GameOver", StaticFadeInOut.Load_Scene_Name);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Pong_readies_after_5_s_and_its_event_starts_strikes_that_miss_then_kill()
	{
		Rig.Stage s = Paid();
		GameObject ready = Strike<Pong_Ready, Pong_Attack_Ready, Pong_Kill, Pong_Miss>(s);
		GameObject pong = Rig.Make("Pong");
		pong.AddComponent<Pong>().Pong_Ready = ready;
		// The Pong's ready animation starts between 4.9 and 5.1 s, before any attack exists.
		Engine.Run(4.9f);
		Assert.False(Rig.Played(pong, "Pong_Ready"));
		Engine.Run(0.2f);
		Assert.True(Rig.Played(pong, "Pong_Ready"));
		Assert.Empty(Clones("Attack"));
		// Pong_InActive hides the Pong. After one more step the first attack exists.
		pong.SendMessage("Pong_InActive");
		Assert.False(pong.activeSelf);
		Engine.Step();
		Strikes(s, ready);
	}

	[Fact]
	public void Mudy_strikes_start_with_the_boss_event_every_3_s_then_miss_or_kill()
	{
		Rig.Stage s = Paid();
		GameObject ready = Strike<Mudy_Ready, Mudy_Attack_Ready, Mudy_Kill, Mudy_Miss>(s);
		GameObject boss = Rig.Make("Boss_Mudy");
		boss.AddComponent<Boss_Mudy>().Mudy_Attack = ready;
		Engine.Run(1f);
		// The boss event goes out at 1 s. Steps run, capped at Time.time 4, until the first attack
		// appears, which must be at 3 to 3.05 s.
		boss.SendMessage("Mudy_Active");
		while (Clones("Attack").Length == 0 && Time.time < 4) Engine.Step();
		Assert.InRange(Time.time, 3f, 3.05f);
		Strikes(s, ready);
	}
}

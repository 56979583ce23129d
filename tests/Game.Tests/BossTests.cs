/*
 * Tests two cave scenes of the game end to end. Each test starts a new game through Rig and builds
 * the scene's objects, wiring the scripts that the scene's fields point at. It then drives play
 * with Engine.Step, Engine.Run, taps, presses and drags. The checks read the shared Database
 * flags, which objects are active, the clips and sounds Rig saw played and the levels Engine
 * loaded. Cave61 and BossScene hand back the built scene, and CleanStone adds the stone that the
 * hero taps. Attack animation events are sent by hand with SendMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>6_Cave_6_1 (the dials, the soul gem, the clean stone) and 6_Cave_6 (the boss fight).</summary>
public class BossTests
{
	/// <summary>
	/// Builds the tappable clean stone at (200, 100), aimed at the stage's hero; its Clean_Attack
	/// object gets its script and starts inactive.
	/// </summary>
	static GameObject CleanStone(Rig.Stage s)
	{
		CleanStone c = Rig.Script<CleanStone>(Rig.Box("CleanStone", "6_6_CleanStone", 200, 100));
		c.Character = s.Hero;
		c.Clean_Attack.AddComponent<Clean_Attack>();
		c.Clean_Attack.SetActive(false);
		return c.gameObject;
	}

	/// <summary>
	/// Sets Database.Check_Purchase before the stage is built, then lays the puzzle panel's three
	/// dials and a close button in one row under the panel.
	/// </summary>
	static Cave_6_1_CameraRay Cave61(out Rig.Stage s)
	{
		Rig.NewGame();
		Database.Check_Purchase = true;
		s = Rig.NewStage();
		Cave_6_1_CameraRay c = Rig.Scene<Cave_6_1_CameraRay>(s);
		Rig.Box(Rig.At(c.Puzzle_Active_Button, -20, 0), "4_Puzzle");
		Rig.Box(Rig.At(c.SoulGem_1, 0, 100), "SoulGem_1");
		Puzzle_4 p = Rig.Script<Puzzle_4>(c.Puzzle_4_Object);
		p.iCam_ = s.Cam;
		GameObject[] parts = { p.Puzzle_Piece_1, p.Puzzle_Piece_2, p.Puzzle_Piece_3, Rig.Make("Close") };
		for (int i = 0; i < 4; i++)
		{
			// Parts step 60 apart: i = 0..3 gives x = -100, -40, 20 and 80 at 150 and -8, each 40
			// by 40; the fourth takes the close-button image.
			Rig.Box(Rig.At(parts[i], -100 + 60 * i, 150, -8), i < 3 ? "6_6_Puzzle_" + (i + 1) : "Button_Close", 40, 40);
			// The parent setter keeps each part's world position, so the row stays where Rig.At
			// put it.
			parts[i].transform.parent = c.Puzzle_4_Object.transform;
		}
		// Turns the panel and every part off, so it shows only once its button is tapped.
		c.Puzzle_4_Object.SetActiveRecursively(false);
		return c;
	}

	[Fact]
	public void Cave_6_1_equal_dials_free_the_gem_and_the_armed_clean_stone_leads_to_the_boss()
	{
		Cave_6_1_CameraRay c = Cave61(out Rig.Stage s);
		GameObject stone = CleanStone(s);
		Engine.Step();
		Assert.Equal("6_Cave_6_1", Database.Present_Scene_Name);
		// The gem starts hidden, and tapping the stone before the dials match starts no fade.
		Assert.False(c.SoulGem_1.activeSelf);
		Rig.Tap(stone);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);

		Rig.Tap(c.Puzzle_Active_Button);
		Assert.True(c.Puzzle_4_Object.activeSelf);
		// Opening the panel moves the hero to layer 2; closing it later puts him back on 0.
		Assert.Equal(2, s.Hero.layer);
		Puzzle_4 p = c.Puzzle_4_Object.GetComponent<Puzzle_4>();
		int[] n = { p.Puzzle_Count_1, p.Puzzle_Count_2, p.Puzzle_Count_3 };
		GameObject[] dials = { p.Puzzle_Piece_1, p.Puzzle_Piece_2, p.Puzzle_Piece_3 };
		// The dials must start unequal, or the match would need no taps.
		Assert.True(n.Distinct().Count() > 1);
		for (int i = 0; i < 3; i++)
			for (int k = n[i]; k < n.Max(); k++) Rig.Tap(dials[i]);
		Assert.False(Database.Remove_Trap_Puzzle_4);
		// The match is not registered at once; twelve seconds of play let it complete, after which
		// the gem shows, the camera shakes and the device vibrates exactly once.
		Engine.Run(12f);
		Assert.True(Database.Remove_Trap_Puzzle_4);
		Assert.True(c.SoulGem_1.activeSelf);
		Assert.True(Rig.Played(s.Cam, "Camera_Vibration"));
		Assert.Equal(1, Engine.Vibrations);

		// Find returns only active objects, so the close button is found because the panel is
		// still open.
		Rig.Tap(GameObject.Find("Close"));
		Assert.False(c.Puzzle_4_Object.activeSelf);
		Assert.Equal(0, s.Hero.layer);
		Rig.Tap(c.SoulGem_1);
		Assert.True(Database.Collect_1);
		Assert.False(c.SoulGem_1.activeSelf);

		// With the dials matched, the stone now starts a fade to 6_Cave_6, and that level loads
		// once 1.1 s have passed.
		Rig.Tap(stone);
		Assert.Equal("6_Cave_6", StaticFadeInOut.Load_Scene_Name);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_6" }, Engine.LoadedLevels);
	}

	/// <summary>
	/// First dial at count 11 with accel_1 330, the other two at 0: one tap is expected to wrap
	/// both of the first dial's values to 0, making all three equal.
	/// </summary>
	[Fact]
	public void Puzzle_4_a_dial_turned_past_a_full_turn_wraps_to_zero_and_matches()
	{
		Cave_6_1_CameraRay c = Cave61(out _);
		Engine.Step();
		Rig.Tap(c.Puzzle_Active_Button);
		Puzzle_4 p = c.Puzzle_4_Object.GetComponent<Puzzle_4>();
		p.Puzzle_Count_1 = 11; p.accel_1 = 330;
		p.Puzzle_Count_2 = p.accel_2 = p.Puzzle_Count_3 = p.accel_3 = 0;
		Rig.Tap(p.Puzzle_Piece_1);
		Engine.Run(1.1f);
		Assert.Equal(0, p.accel_1);
		Assert.Equal(0, p.Puzzle_Count_1);
		Assert.True(Database.Remove_Trap_Puzzle_4);
	}

	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void Cave_6_1_on_return_the_gem_shows_only_while_uncollected_and_the_dials_stay_shut(bool collected, bool shown)
	{
		Cave_6_1_CameraRay c = Cave61(out _);
		Database.Remove_Trap_Puzzle_4 = true;
		Database.Collect_1 = collected;
		// Two frames let the scene's start-up code apply the saved flags before anything is
		// checked.
		Rig.Frames(2);
		Assert.Equal(shown, c.SoulGem_1.activeSelf);
		Rig.Tap(c.Puzzle_Active_Button);
		Assert.False(c.Puzzle_4_Object.activeSelf);
	}

	[Fact]
	public void Cave_6_1_left_edge_leads_back_to_cave_5_facing_left()
	{
		Cave61(out Rig.Stage s);
		// Holding the left arrow walks the hero off the left edge; the position (1, -15, 0) and
		// the left-facing flag are stored for the next scene.
		Rig.Hold(s.Left_Arrow, 3);
		Assert.Equal("6_Cave_5", StaticFadeInOut.Load_Scene_Name);
		Assert.Equal(new Vector3(1, -15, 0), Database.Character_Position);
		Assert.True(Database.Lusca_Sight_Left);
		Engine.Run(1.1f);
		Assert.Equal(new[] { "6_Cave_5" }, Engine.LoadedLevels);
	}

	/// <summary>
	/// Handles gathered by BossScene so the boss tests can reach objects nested inside the scene's
	/// scripts.
	/// </summary>
	class Boss
	{
		public Rig.Stage S;
		public Cave_6_CameraRay C;
		public GameObject Stand, Stone, Mudy, Missile, Boom, Bim_Die, Portal, Portal_In;
		public GameObject[] Att, Drop;
	}

	static readonly string[] Clips = { "Boss_Quake", "Boss_Mudy", "Boss_Bim" };
	/// <summary>
	/// Clips[k] and Events[k] belong to attack k: quake, mud and beam. Each event list is sent in
	/// order by SendMessage, as the clip's animation events would be, and ends that attack by
	/// bringing back the stand.
	/// </summary>
	static readonly string[][] Events =
	{
		new[] { "Active_Drop_Stone", "Boss_Stand_Active" },
		new[] { "Mudy_Active", "Boss_Mudy2", "Mudy_InActive" },
		new[] { "Shoot_Bim", "Shoot_Bim2", "Stand_Active" },
	};

	/// <summary>
	/// Wires the whole boss fight: entry and stand, the four attack objects (quake, mud, beam,
	/// exit), the stones, sounds, beam prefab and portal. It then turns them all off, so the
	/// scene's own timing must bring them in.
	/// </summary>
	static Boss BossScene()
	{
		Rig.NewGame();
		Database.Check_Purchase = true;
		Boss b = new Boss { S = Rig.NewStage() };
		b.C = Rig.Scene<Cave_6_CameraRay>(b.S);
		// The sword test later finds a copy of this object named Bim_Cut(Clone).
		Engine.Asset(b.C.Bim_Cut);
		Character_Collision hit = Rig.Script<Character_Collision>(b.S.Hero);
		hit.Character_Die = b.C.Character_Die;
		b.Bim_Die = hit.Bim_Die;
		Boss_Stand st = Rig.Script<Boss_Stand>(Rig.Script<Boss_Enter>(b.C.Boss_Enter).Boss_Stand_Object);
		b.Stand = st.gameObject;
		b.Att = st.Partern;
		Boss_Quake q = Rig.Script<Boss_Quake>(b.Att[0]);
		q.Boss_Stand = b.Stand;
		b.Boom = q.Boom_Sound;
		b.Boom.AddComponent<Boss_Boom>();
		b.Drop = q.Drop_Stone;
		// Each falling stone gets its two scripts, and the object it drops gets a Rigidbody so the
		// quake test can watch it fall.
		foreach (GameObject d in b.Drop)
		{
			d.AddComponent<Drop_Stone_6_Cave_6>();
			Rig.Script<Boss_Drop_Stone>(d).Stone_Object.AddComponent<Rigidbody>();
		}
		Boss_Mudy m = Rig.Script<Boss_Mudy>(b.Att[1]);
		m.Boss_Stand = b.Stand;
		b.Mudy = m.Mudy_Attack;
		Boss_Bim bim = Rig.Script<Boss_Bim>(b.Att[2]);
		bim.Boss_Stand = b.Stand;
		b.Missile = bim.Missile;
		// The beam prefab is 40 by 60 at the origin; each shot is a copy that the tests look up as
		// Bim_Shoot_Object(Clone).
		GameObject beam = Engine.Asset(Rig.Box("Bim_Shoot_Object", "6_6_Boss_Bim", 0, 0, 0, 40, 60));
		beam.AddComponent<Rigidbody>();
		beam.AddComponent<Bim_Shoot>();
		Rig.Script<Bim_Wait>(b.Missile).Bim_Shoot_Object = beam;
		GameObject exit = Rig.Script<Boss_Exit>(b.Att[3]).Exit_Sound;
		Portal portal = Rig.Script<Portal>(Rig.At(st.Portal, -60, -20));
		portal.Character = b.S.Hero;
		b.Portal = portal.gameObject;
		b.Portal_In = portal.Portal_In;
		b.Portal_In.AddComponent<Portal_In>();
		// Everything starts inactive, all four attacks included, so the first test can watch the
		// boss enter on its own.
		foreach (GameObject g in b.Drop.Concat(b.Att).Concat(new[] { b.C.Boss_Enter, b.Stand, b.C.Character_Die, b.Bim_Die,
			b.Boom, b.Mudy, b.Missile, bim.Boss_Missile_2, exit, b.Portal, b.Portal_In }))
			g.SetActive(false);
		b.Stone = CleanStone(b.S);
		return b;
	}

	[Fact]
	public void Boss_enters_attacks_every_5_s_loses_a_life_per_armed_stone_tap_and_its_death_opens_the_portal_to_the_credits()
	{
		Boss b = BossScene();
		// The boss enters after 5 s, switches to its stand within another 1.1 s and starts at life
		// 7.
		Engine.Run(5.1f);
		Assert.True(b.C.Boss_Enter.activeSelf);
		Assert.False(b.Stand.activeSelf);
		Engine.Run(1.1f);
		Assert.False(b.C.Boss_Enter.activeSelf);
		Assert.True(b.Stand.activeSelf);
		Assert.True(Rig.Played(b.Stand, "Boss_Stand"));
		Assert.Equal(7, Boss_Stand.Boss_Life);
		// 5.2 s on the stand brings the first attack.
		Engine.Run(5.2f);

		HashSet<int> seen = new HashSet<int>();
		// Seven rounds, one per life. In each, one attack from 0 to 2 is active and its events
		// bring back the stand. A tap on the stone costs a life, a second tap 9.7 s later costs
		// none, and 0.5 s more brings the next attack.
		for (int life = 6; life >= 0; life--)
		{
			Assert.False(b.Stand.activeSelf);
			int k = Array.FindIndex(b.Att, a => a.activeSelf);
			Assert.InRange(k, 0, 2);
			Assert.True(Rig.Played(b.Att[k], Clips[k]));
			seen.Add(k);
			foreach (string e in Events[k]) b.Att[k].SendMessage(e);
			Assert.True(b.Stand.activeSelf);
			Assert.False(b.Att[k].activeSelf);

			Rig.Tap(b.Stone);
			Assert.Equal(life, Boss_Stand.Boss_Life);
			Engine.Run(9.7f);
			Rig.Tap(b.Stone);
			Assert.Equal(life, Boss_Stand.Boss_Life);
			Engine.Run(0.5f);
		}
		// seen must hold all three attack kinds after the seven rounds.
		Assert.Equal(3, seen.Count);
		Assert.True(Rig.Played(b.Stone.GetComponent<CleanStone>().Clean_Attack, "Clean_Attack"));
		Assert.False(Boss_Stand.Boss_Die);
		// Life is now 0; ending the last attack lets the boss die on the next step, which turns on
		// the exit attack and the portal.
		int last = Array.FindIndex(b.Att, a => a.activeSelf);
		foreach (string e in Events[last]) b.Att[last].SendMessage(e);
		Engine.Step();
		Assert.True(Boss_Stand.Boss_Die);
		Assert.False(b.Stand.activeSelf);
		Assert.True(b.Att[3].activeSelf);
		Assert.True(b.Portal.activeSelf);
		// After 1.1 s the exit attack is off and only its sound object stays on.
		Engine.Run(1.1f);
		Assert.False(b.Att[3].activeSelf);
		Assert.True(b.Att[3].GetComponent<Boss_Exit>().Exit_Sound.activeSelf);

		// Walking right into the portal hides the hero and shows Portal_In; the credits load 5.2 s
		// later, and no errors may have been recorded.
		Rig.Hold(b.S.Right_Arrow, 70);
		Assert.False(b.S.Hero.activeSelf);
		Assert.True(b.Portal_In.activeSelf);
		Engine.Run(5.2f);
		Assert.Equal(new[] { "7_1_Credit" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Sword_dragged_over_the_beam_cuts_it_but_a_beam_that_reaches_the_hero_kills_him()
	{
		Boss b = BossScene();
		// The sword sits in the first inventory slot.
		Database.Inventory_Active_1 = true;
		Database.Inventory_Item_1 = "Game_Item_Sword";
		GameObject bim = b.Att[2];
		bim.SetActive(true);
		Engine.Step();
		// Shoot_Bim shows the waiting missile; Bim_Shoot then hides it and spawns a beam copy at
		// (-60, 15, 0).
		bim.SendMessage("Shoot_Bim");
		Assert.True(b.Missile.activeSelf);
		Assert.True(Rig.Played(b.Missile, "Bim_Wait"));
		b.Missile.SendMessage("Bim_Shoot");
		Assert.False(b.Missile.activeSelf);
		GameObject beam = GameObject.Find("Bim_Shoot_Object(Clone)");
		Assert.Equal(new Vector3(-60, 15, 0), beam.transform.position);

		// Opening the bag and dragging the first slot onto the beam destroys it, so its bool test
		// gives false, and plays the cut clip and the slash sound.
		Rig.Tap(b.S.Bag_Button);
		Rig.Press(b.S.Slots[0]);
		Rig.DragTo(beam);
		Assert.False(beam);
		Assert.True(Rig.Played(GameObject.Find("Bim_Cut(Clone)"), "Bim_Cut"));
		Assert.True(Rig.Sounded(b.S.Cam, b.C.Slash_Sound));
		Rig.Release();
		// The hero survives a beam that was cut.
		Engine.Run(1f);
		Assert.True(b.S.Hero.activeSelf);

		// A second beam left uncut reaches the hero within 0.5 s: he is hidden, the beam is gone
		// and GameOver loads 3.2 s later.
		bim.SendMessage("Shoot_Bim");
		b.Missile.SendMessage("Bim_Shoot");
		Engine.Run(0.5f);
		Assert.False(b.S.Hero.activeSelf);
		Assert.True(b.Bim_Die.activeSelf);
		Assert.Null(GameObject.Find("Bim_Shoot_Object(Clone)"));
		Engine.Run(3.2f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);
	}

	[Fact]
	public void Walking_into_the_living_boss_kills_the_hero_and_GameOver_loads_once_2_s_later()
	{
		// One step starts the scene; pressing right walks the hero into the living boss at once.
		Boss b = BossScene();
		Engine.Step();
		Rig.Press(b.S.Right_Arrow);
		Assert.False(b.S.Hero.activeSelf);
		Assert.True(b.C.Character_Die.activeSelf);
		Rig.Release();
		// No fade has started 1.9 s after the death, and by 4.4 s GameOver has loaded exactly
		// once.
		Engine.Run(1.9f);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(2.5f);
		Assert.Equal(new[] { "GameOver" }, Engine.LoadedLevels);
	}

	[Fact]
	public void Quake_drops_stones_and_a_stone_a_later_quake_turns_on_again_stays_and_falls()
	{
		// The quake is turned on by hand. After 4.1 s its drop event turns on some stones, each
		// playing Drop_Stone, with the boom sound on. 3.1 s later all of them are off again.
		Boss b = BossScene();
		GameObject q = b.Att[0];
		q.SetActive(true);
		Engine.Run(4.1f);
		q.SendMessage("Active_Drop_Stone");
		GameObject[] first = b.Drop.Where(d => d.activeSelf).ToArray();
		Assert.NotEmpty(first);
		Assert.All(first, d => Assert.True(Rig.Played(d, "Drop_Stone")));
		Assert.True(b.Boom.activeSelf);
		Engine.Run(3.1f);
		Assert.All(first, d => Assert.False(d.activeSelf));

		// A second drop turns some of the same stones on again, and they must stay on through a
		// step.
		q.SendMessage("Active_Drop_Stone");
		GameObject[] again = first.Where(d => d.activeSelf).ToArray();
		Assert.NotEmpty(again);
		Engine.Step();
		Assert.All(again, d => Assert.True(d.activeSelf));
		GameObject stone = again[0];
		// Sent in the order the stone's animation would send them; one step later its dropped
		// object is below y 100, and the stone is off after 3 s more.
		stone.SendMessage("Stone_Active");
		stone.SendMessage("Stone_InAcitve");
		stone.SendMessage("Stone_Velocity");
		GameObject fall = stone.GetComponent<Boss_Drop_Stone>().Instantiate_Object;
		Engine.Step();
		Assert.True(fall.transform.position.y < 100);
		Engine.Run(3f);
		Assert.False(stone.activeSelf);
	}
}

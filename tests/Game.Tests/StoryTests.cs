/*
 * Drives the story scenes, the cutscene message handlers, the looping clip scripts and the hero
 * controls through the fake engine, one frame at a time. Each test starts with Rig.NewGame so
 * Database and the other statics start from the same values, then either builds a small scene by
 * hand or uses Rig's helpers. Inputs are screen-space pointer states that are stepped through
 * frames. Checks read the played clip and sound lists, the fade statics, the save file and
 * Engine.LoadedLevels. The fade object is made before the camera scripts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The story scenes, the cutscene events, the looping clips and the hero.</summary>
public class StoryTests
{
	// A story scene: hero Character with Human_Character, arrows in the 100-size view, background.
	static T HumanScene<T>(out GameObject hero, out GameObject bg) where T : MonoBehaviour
	{
		// The fade is made first, as in Rig.Fade's own rule, so it starts before the scene script
		// that raises it.
		Rig.Fade();
		GameObject cam = Rig.Camera();
		hero = Rig.Make("Character");
		GameObject foot = Rig.Make("Foot_Sound");
		foot.transform.parent = hero.transform;
		Human_Character h = hero.AddComponent<Human_Character>();
		h._iCam = cam;
		h.Foot_Sound = foot;
		bg = Rig.Make("BackGround");
		// The scene script sits on the camera object, which is where Rig.Scene puts scene scripts
		// on the shared stage. The arrows are boxed at ±120, -80, inside the 100-size view that
		// the story scene switches to, so a press through Rig.ScreenOf lands on them.
		T s = cam.AddComponent<T>();
		Rig.Set(s, "Character_Object", hero);
		Rig.Set(s, "Foot_Sound", foot);
		Rig.Set(s, "BackGround", bg);
		Rig.Set(s, "SaveLoad", Rig.Make("SaveLoad").AddComponent<_GameSaveLoad>());
		Rig.Set(s, "Right_Arrow", Rig.Box("Right_Arrow", "Right_Arrow", 120, -80, -5));
		Rig.Set(s, "Left_Arrow", Rig.Box("Left_Arrow", "Left_Arrow", -120, -80, -5));
		Rig.Fill(s);
		return s;
	}

	/// <summary>
	/// Unlike Rig.Hold, this never releases. The pointer stays down across later Engine.Step and
	/// Rig.Frames calls until a test calls Rig.Release, so a walk can be checked partway and then
	/// carried on.
	/// </summary>
	static void Hold(GameObject g, int frames)
	{
		Engine.SetPointer(Rig.ScreenOf(g.transform.position), true);
		Rig.Frames(frames);
	}

	static string Saved() { return File.ReadAllText(Rig.SaveFile); }

	[Fact]
	public void Story_1_1_walks_to_the_girl_takes_gem_4_and_moves_on()
	{
		Rig.NewGame();
		GameObject hero, bg;
		Story_5_Camera_Ray s = HumanScene<Story_5_Camera_Ray>(out hero, out bg);
		// The gem is boxed with its tag so a later tap can hit it, and it starts hidden so the
		// test can see the walk reveal it.
		GameObject gem = Rig.Box(Rig.At(s.SoulGem_4, 60, 20), "SoulGem_4");
		gem.SetActive(false);
		Easel_Girl girl = Rig.Script<Easel_Girl>(Rig.Make("Girl", 120, 0));
		girl.SoulGem_4 = gem;
		// Four frames let Start run, save the scene name and shrink the camera to 100 before any
		// pointer math uses orthographicSize.
		Rig.Frames(4);
		Assert.Equal(100, Camera.main.orthographicSize);
		Assert.Contains("<Present_Scene_Name>3_Story_1_1</Present_Scene_Name>", Saved());
		Assert.False(s.Foot_Sound.activeSelf);

		Hold(s.Right_Arrow, 71);
		Assert.Same(s.Right_Arrow_On, s.Right_Arrow.renderer.material);
		Assert.Equal(new Vector3(-51, 0, 0), bg.transform.position);
		Assert.Equal(20, hero.transform.position.x);
		Assert.True(hero.animation.IsPlaying("Human_Right") && s.Foot_Sound.activeSelf);
		Assert.False(gem.activeSelf);
		Assert.Equal(0, Engine.Vibrations);

		// The right arrow is still held from the previous call. Ten more frames take the hero from
		// 20 to 30, where the gem appears and exactly one vibration fires.
		Rig.Frames(10);
		Assert.Equal(30, hero.transform.position.x);
		Assert.True(gem.activeSelf);
		Assert.Equal(1, Engine.Vibrations);
		Assert.True(Rig.Played(hero, "Human_Move_Back") && Rig.Played(girl.gameObject, "Girl_Boom"));
		Assert.True(Rig.Sounded(girl.gameObject, girl.Head_Boom));
		Assert.Same(girl.Easel_1, girl.Easel.renderer.material);

		Rig.Release();
		// Two steps are needed before Human_Wait plays: it is not playing one frame after release,
		// but it is two frames later.
		Rig.Frames(1);
		Assert.Same(s.Right_Arrow_Off, s.Right_Arrow.renderer.material);
		Assert.False(hero.animation.IsPlaying("Human_Wait"));
		Rig.Frames(2);
		Assert.True(hero.animation.IsPlaying("Human_Wait"));
		Assert.False(s.Foot_Sound.activeSelf);

		Hold(s.Left_Arrow, 30 + 102 + 5);
		Assert.Same(s.Left_Arrow_On, s.Left_Arrow.renderer.material);
		Assert.Equal(new Vector3(51, 0, 0), bg.transform.position);
		Assert.Equal(-5, hero.transform.position.x);
		Assert.True(hero.animation.IsPlaying("Human_Left") && s.Foot_Sound.activeSelf);
		Rig.Release();

		// The flag is set beforehand so that its being cleared in the next assertions proves the
		// gem tap cleared it.
		Collection_Box.Initialize_Check = true;
		Rig.Tap(gem);
		Assert.True(Database.Collect_4);
		Assert.False(gem.activeSelf || Collection_Box.Initialize_Check);
		Assert.True(Rig.Sounded(s.gameObject, s.Collection_Sound));
		Assert.Equal(1, Engine.Vibrations);
		// Only one clip is on the first girl's list, so her boom did not replay during the later
		// walking.
		Assert.Single(girl.animation.Played);
		// With vibration muted, a fresh girl still plays Girl_Boom, but the count stays at 1 from
		// the earlier unmuted boom.
		Database.Check_Vibration_Mute = true;
		Easel_Girl muted = Rig.Script<Easel_Girl>(Rig.Make("Girl_2", 0, 0));
		Engine.Step();
		Assert.True(Rig.Played(muted.gameObject, "Girl_Boom") && Engine.Vibrations == 1);

		girl.gameObject.SendMessage("Next_Scene");
		// Running 1.2 s lets the fade finish. LoadedLevels holding exactly one name shows the load
		// happened once.
		Engine.Run(1.2f);
		Assert.Equal(new[] { "3_Story_1_2" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Walk_scene_scrolls_both_layers_then_walks_and_loads_story_2_once()
	{
		Rig.NewGame();
		GameObject hero, bg;
		Story_Camera_Ray s = HumanScene<Story_Camera_Ray>(out hero, out bg);
		Engine.Step();
		Assert.Contains("<Present_Scene_Name>3_Story_1</Present_Scene_Name>", Saved());

		// After 331 held frames the near background is at -331 and the second layer at -165.5,
		// half as far. The hero is still at 0, so scrolling comes before walking.
		Hold(s.Right_Arrow, 331);
		Assert.Same(s.Right_Arrow_On, s.Right_Arrow.renderer.material);
		Assert.Equal(-331, bg.transform.position.x);
		Assert.Equal(-165.5f, s.BackGround_2.transform.position.x);
		Assert.Equal(0, hero.transform.position.x);
		// The background stays at -331 while the hero walks to 141. The fade is raised only on the
		// following step.
		Rig.Frames(141);
		Assert.Equal(-331, bg.transform.position.x);
		Assert.Equal(141, hero.transform.position.x);
		Assert.True(hero.animation.IsPlaying("Human_Right"));
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Step();
		Assert.Equal("3_Story_2", StaticFadeInOut.Load_Scene_Name);
		Engine.Run(1.2f);
		Assert.Equal(new[] { "3_Story_2" }, Engine.LoadedLevels);
		Assert.Empty(Engine.Errors);
	}

	// The first tap raises the fade to the scene; a second tap raises nothing; the scene loads once.
	static void FirstTapOnly(Vector3 at, string scene)
	{
		// This first tap raises the fade. Clearing the flag afterwards lets the second tap show
		// that it raises nothing new.
		Rig.Tap(at);
		Assert.True(StaticFadeInOut.Static_FadeInOut_Check);
		Assert.Equal(scene, StaticFadeInOut.Load_Scene_Name);
		StaticFadeInOut.Static_FadeInOut_Check = false;
		Rig.Tap(at);
		Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
		Engine.Run(1.2f);
		Assert.Equal(new[] { scene }, Engine.LoadedLevels);
	}

	[Fact]
	public void Skip_buttons_load_their_scene_once()
	{
		// Each pass builds a bare scene with only a fade, a camera, a skip box and the ray script.
		foreach (var (type, scene) in new[] { (typeof(Story_4_1_2_CameraRay), "3_Story_1_3"), (typeof(Story_2_CameraRay), "7_Game_End"), (typeof(Story_4_1_3_CameraRay), "4_Village") })
		{
			Rig.NewGame();
			Rig.Fade();
			Rig.Camera();
			Database.Lusca_Sight_Left = true;
			GameObject skip = Rig.Box("Skip", "Skip_Button", 300, 200);
			Rig.Make("Ray").AddComponent(type);
			// The tap at the origin misses the skip box at (300, 200), so no fade is raised.
			Rig.Tap(Vector3.zero);
			Assert.False(StaticFadeInOut.Static_FadeInOut_Check);
			FirstTapOnly(skip.transform.position, scene);
		}
		// Each NewGame restores the statics, so these checks reflect only the last pass, the
		// 4_Village skip.
		Assert.Equal(new Vector3(-140, -15, 0), Database.Character_Position);
		Assert.False(Database.Lusca_Sight_Left);

		// The script here is added outside any camera or fade setup. Event checks only the fade
		// statics that Next_Scene_2 sets.
		Rig.NewGame();
		Event(Rig.Make("Ray").AddComponent<Story_4_1_2_CameraRay>().gameObject, "Next_Scene_2", "3_Story_1_3");
	}

	[Fact]
	public void Tap_anywhere_pages_move_on_at_the_first_tap_only()
	{
		foreach (var (type, scene) in new[] { (typeof(Story_3_CameraRay), "3_Story_4_1"), (typeof(Story_4_1_CameraRay), "3_Story_4_2"), (typeof(Story_4_2_CameraRay), "3_Story_4_3"), (typeof(Story_4_3_CameraRay), "3_Story_5") })
		{
			Rig.NewGame();
			Rig.Fade();
			Rig.Camera();
			Rig.Make("Page").AddComponent(type);
			// The point (-200, 100) has no collider on it, so any tap there counts as a tap
			// anywhere.
			FirstTapOnly(new Vector3(-200, 100, 0), scene);
		}
	}

	static void Event(GameObject g, string name, string scene)
	{
		// The flag is cleared first so that the assertion proves this message raised it, not an
		// earlier one.
		StaticFadeInOut.Static_FadeInOut_Check = false;
		g.SendMessage(name);
		Assert.True(StaticFadeInOut.Static_FadeInOut_Check);
		Assert.Equal(scene, StaticFadeInOut.Load_Scene_Name);
	}

	/// <summary>
	/// Returns the same object so a placeholder can be switched off and stored in one expression.
	/// </summary>
	static GameObject Off(GameObject g) { g.SetActive(false); return g; }

	[Fact]
	public void Cutscene_events_change_scene_switch_objects_and_play_clips()
	{
		Rig.NewGame();
		Rig.Fade();
		Change_Body_Animation cb = Rig.Script<Change_Body_Animation>();
		Character_Select_3_1 c31 = Rig.Script<Character_Select_3_1>();
		Character_Select_3_3 c33 = Rig.Script<Character_Select_3_3>();
		Camera_Scripts meteors = Rig.Script<Camera_Scripts>();
		Balloon balloon = Rig.Script<Balloon>();
		GameObject body = cb.gameObject;
		// These objects start inactive so the messages that show them can be seen working.
		Off(cb.Run_Boy);
		Off(c33.Monster);
		GameObject[] ms = { Off(meteors.Meteor_1), Off(meteors.Meteor_2), Off(meteors.Meteor_3) };
		// The knot is a child of Balloon_3 and is itself inactive. Its activeSelf turning true
		// after Ballon_3_Active shows that the message switches the child too.
		GameObject knot = Off(Rig.Make("Knot"));
		knot.transform.parent = Off(balloon.Balloon_3).transform;
		Off(balloon.Balloon_1);
		Off(balloon.Balloon_2);
		Engine.Step();

		body.SendMessage("Exclemation_Active");
		Assert.True(cb.Exclemation_Mark.activeSelf && !cb.Exclemation_Mark_2.activeSelf);
		body.SendMessage("Exclemation_InActive");
		Assert.True(!cb.Exclemation_Mark.activeSelf && cb.Exclemation_Mark_2.activeSelf);
		body.SendMessage("Exclemation_Mark_3_InActive");
		Assert.False(cb.Exclemation_Mark_3.activeSelf);
		body.SendMessage("Exclemation_Mark_3_Active");
		Assert.True(cb.Exclemation_Mark_3.activeSelf);
		// Replay_Find_Check is sent twice, yet the expected clip list below has only one
		// Finding_Lusca after Finding_Lusca_2.
		foreach (string e in new[] { "Change_Body", "Finding_Lusca", "Finding_Lusca_2", "Replay_Find_Check", "Replay_Find_Check" })
			body.SendMessage(e);
		Database.Check_Vibration_Mute = true;
		// When muted, Char_Die still plays (it appears twice in the list), but the vibration count
		// only rises on the unmuted call.
		body.SendMessage("Charater_Die_Animation");
		Assert.Equal(0, Engine.Vibrations);
		Database.Check_Vibration_Mute = false;
		body.SendMessage("Charater_Die_Animation");
		Assert.Equal(1, Engine.Vibrations);
		Assert.Equal(new[] { "Change_Body_Animation", "Finding_Lusca", "Finding_Lusca_2", "Finding_Lusca", "Char_Die", "Char_Die" }, body.animation.Played);
		body.SendMessage("Camera_Animation");
		Assert.True(Rig.Played(cb.Camera_Object, "CameraAnimation"));
		body.SendMessage("Run_Sound_Function");
		Assert.True(Rig.Sounded(body, cb.Run_Sound));
		Event(body, "Next_Scene", "3_Story_4_3");
		Event(body, "Next_Scene_2", "3_Story_5");
		Event(body, "Next_Scene_3", "GameOver");
		body.SendMessage("Walk");
		Assert.True(cb.Run_Boy.activeSelf && !body.activeSelf);

		Event(c31.gameObject, "Next_Scene", "3_Story_4_1_2");
		c31.gameObject.SendMessage("Girl_Boom");
		// The count is two: one from the unmuted Charater_Die call and one from this Girl_Boom.
		Assert.Equal(2, Engine.Vibrations);
		Assert.True(Rig.Sounded(c31.gameObject, c31.Head_Boom) && Rig.Played(c31.Girl, "Girl_Boom"));
		Assert.Same(c31.Easel_2, c31.Easel.renderer.material);
		c31.gameObject.SendMessage("Back_Animation");
		Assert.True(Rig.Played(c31.gameObject, "Human_Move_Back"));

		Event(c33.gameObject, "Next_Scene", "7_Game_End");
		c33.gameObject.SendMessage("Monster_Active");
		Assert.True(c33.Monster.activeSelf);
		// Several events set Load_Scene_Name before this point. The Run below loads only one
		// level, the name the last event set.
		Event(c33.gameObject, "Netx_Scene_5", "3_Story_4_1");

		for (int i = 0; i < 3; i++)
		{
			// Each Active_Meteor_n turns on one more meteor, so the active count grows 1, 2, 3 and
			// includes meteor n.
			meteors.gameObject.SendMessage("Active_Meteor_" + (i + 1));
			Assert.Equal(i + 1, ms.Count(m => m.activeSelf));
			Assert.True(ms[i].activeSelf);
		}

		balloon.gameObject.SendMessage("Balloon_1_Active");
		Assert.True(balloon.Balloon_1.activeSelf);
		balloon.gameObject.SendMessage("Balloon_2_Active");
		Assert.True(!balloon.Balloon_1.activeSelf && balloon.Balloon_2.activeSelf);
		balloon.gameObject.SendMessage("Ballon_3_Active");
		Assert.True(!balloon.Balloon_2.activeSelf && balloon.Balloon_3.activeSelf && knot.activeSelf);

		GameObject select = Rig.Script<Character_Select_Animation>().gameObject;
		select.SendMessage("Left_Animation");
		select.SendMessage("Right_Animation");
		Assert.Equal(new[] { "Character_Move_Left", "Character_Move" }, select.animation.Played);
		GameObject people = Rig.Script<People_Animation>().gameObject;
		foreach (string e in new[] { "R_Girl_Animation", "L_Girl_Animation", "R_Boy_Animation", "L_Boy_Animation" })
			people.SendMessage(e);
		Assert.Equal(new[] { "People_R_Girl_Animation", "People_L_Girl_Animation", "People_R_Boy_Animation", "People_L_Boy_Animation" }, people.animation.Played);
		ninja n = Rig.Script<ninja>();
		n.PlayAnimationClip("Ninja_Jump");
		Assert.True(n.animation.IsPlaying("Ninja_Jump"));
		Assert.Contains("Ninja_Jump", Engine.Logs);

		Engine.Run(1.2f);
		Assert.Equal(new[] { "3_Story_4_1" }, Engine.LoadedLevels);
	}

	/// <summary>
	/// Builds the expected list by repeating the clip names and sorting them ordinally, so the
	/// order in which objects played does not matter. For example, Clips(2, "A B") gives "A A B B",
	/// and times 0 gives an empty string.
	/// </summary>
	static string Clips(int times, string clips)
	{
		return string.Join(" ", Enumerable.Repeat(clips.Split(' '), times).SelectMany(c => c).OrderBy(c => c, StringComparer.Ordinal));
	}

	static string Played()
	{
		// Every scene object's played clips are gathered and sorted the same way as in Clips, so
		// the two strings can be compared directly.
		return string.Join(" ", Engine.SceneObjects().SelectMany(g => g.animation.Played).OrderBy(c => c, StringComparer.Ordinal));
	}

	[Fact]
	public void Looping_clips_replay_each_period_and_people_greet_a_near_hero()
	{
		foreach (var (type, p, clips) in new[] {
			(typeof(Animation_1), 1f, "Human_Animation Monster_Animation"), (typeof(Animation_2), 1f, "Human_Animation 2_Monster_Animation"),
			(typeof(Animation_3), 1f, "3_Human_Animation 2_Monster_Animation"), (typeof(Animation_4), 1f, "4_Human_Animation 4_Monster_Animation"),
			(typeof(Animation_5), 2f, "5_Soul_Animation"), (typeof(Animation_6), 1f, "6_Monster_Animation"), (typeof(Animation_7), 1f, "7_Monster_Animation"),
			(typeof(Give), 1f, "Give_Animation"), (typeof(Balloon_Animation_Kit), 1f, "Kit_Clip"), (typeof(Rope), 1f, "Rope_Animation") })
		{
			Rig.NewGame();
			// Rig.Set ignores names the type does not have, so Animation_String only takes effect
			// on scripts that declare it. Balloon_Animation_Kit's expected clip is therefore
			// Kit_Clip.
			MonoBehaviour s = (MonoBehaviour)Rig.Make(type.Name).AddComponent(type);
			Rig.Fill(s);
			Rig.Set(s, "Animation_String", "Kit_Clip");
			foreach (var (t, n) in new[] { (0.95f, 0), (1.1f, 1), (2f, 1), (2.2f, 2) })
			{
				// Time.time keeps growing, so running t * p - Time.time brings the clock to an
				// absolute t * p. For a period of 2, the checks fall at 1.9, 2.2, 4 and 4.4 s,
				// expecting 0, 1, 1 and 2 plays.
				Engine.Run(t * p - Time.time);
				Assert.Equal(Clips(n, clips), Played());
			}
		}

		Rig.NewGame();
		GameObject hero = Rig.Make("Character", -150);
		People people = Rig.Script<People>(Rig.Make("People", 0));
		Off(people.Hi_Texture);
		// With the people at x 0, these samples pin both sides: -90 greets and -101 does not, -50
		// greets and 10 does not.
		foreach (var (x, shown) in new[] { (-150f, false), (-50f, true), (10f, false), (-90f, true), (-101f, false) })
		{
			Rig.At(hero, x, 0);
			Engine.Step();
			Assert.Equal(shown, people.Hi_Texture.activeSelf);
		}
	}

	[Fact]
	public void Hero_starts_where_saved_walks_by_keys_idles_and_the_touch_point_follows()
	{
		Rig.NewGame();
		// These are set before the stage is built, so the hero's Start reads them on the first
		// step. The hero is placed at (60, -15) and plays Wait2.
		Database.Character_Position = new Vector3(60, -15, 0);
		Database.Lusca_Sight_Left = true;
		Rig.Stage st = Rig.NewStage();
		Character c = st.Hero.GetComponent<Character>();
		Engine.Step();
		Assert.Equal(new Vector3(60, -15, 0), st.Hero.transform.position);
		Assert.Equal(new[] { "Wait2" }, st.Hero.animation.Played);
		Database.Character_Position = new Vector3(0, 30, 0);
		Database.Lusca_Sight_Left = false;
		// A second Character made after the saved values change keeps its own (5, 5) and plays
		// Wait. It is then destroyed so it cannot react to the keys below.
		GameObject other = Rig.Make("Other", 5, 5);
		other.AddComponent<Character>().Foot_Sound = Rig.Make("Other_Foot");
		Engine.Step();
		Assert.Equal(new Vector3(5, 5, 0), other.transform.position);
		Assert.Equal(new[] { "Wait" }, other.animation.Played);
		UnityEngine.Object.Destroy(other);
		Rig.Frames(3);

		foreach (var (key, walk, idle, dx) in new[] { (KeyCode.D, "Right", "Wait", 3), (KeyCode.A, "Left", "Wait2", -3) })
		{
			float x = st.Hero.transform.position.x;
			Engine.Keys.Add(key);
			// KeyBoard_Control is called by hand each frame alongside the step. Three frames give
			// a move of 3, one unit per frame.
			for (int i = 0; i < 3; i++) { c.KeyBoard_Control(); Engine.Step(); }
			Engine.Keys.Clear();
			Assert.Equal(x + dx, st.Hero.transform.position.x);
			Assert.True(st.Hero.animation.IsPlaying(walk) && st.Foot_Sound.activeSelf && !Character.Not_Input_Arrow);
			Rig.Frames(1);
			// One frame after the key is let go the walk clip is still playing. Two more frames
			// bring the idle clip and set Not_Input_Arrow.
			Assert.True(st.Hero.animation.IsPlaying(walk));
			Rig.Frames(2);
			Assert.True(st.Hero.animation.IsPlaying(idle) && Character.Not_Input_Arrow);
			Assert.False(st.Foot_Sound.activeSelf);
			st.Foot_Sound.SetActive(true);
		}

		Human_Character h = Rig.Script<Human_Character>(Rig.Make("Human"));
		h._iCam = st.Cam;
		Rig.Frames(5);
		Engine.Keys.Add(KeyCode.RightArrow);
		for (int i = 0; i < 3; i++) { h.KeyBoard_Control(); Engine.Step(); }
		Engine.Keys.Clear();
		Engine.Keys.Add(KeyCode.LeftArrow);
		h.KeyBoard_Control();
		Engine.Step();
		Engine.Keys.Clear();
		// Three frames right and one left leave the human at x 2.
		Assert.Equal(2, h.transform.position.x);
		Assert.Equal(new[] { "Human_Wait", "Human_Right", "Human_Left" }, h.animation.Played);
		Rig.Frames(3);
		Assert.True(h.animation.IsPlaying("Human_Wait"));

		GameObject point = Rig.Script<MousePoint>().gameObject;
		Engine.Step();
		// The point sits at z -9 throughout. It follows the press and the drag, and after release
		// it stays at the last drag point.
		Assert.Equal(new Vector3(800, 480, -9), point.transform.position);
		Rig.Press(new Vector3(30, 40, 0));
		Assert.Equal(new Vector3(30, 40, -9), point.transform.position);
		Rig.DragTo(new Vector3(-50, 10, 0));
		Rig.Release();
		Assert.Equal(new Vector3(-50, 10, -9), point.transform.position);
		Assert.Empty(Engine.Errors);
	}
}

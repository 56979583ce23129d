/*
 * Runs one cave scene. Each frame it casts a ray from the main camera through the pointer, and
 * presses on tagged colliders become walking, scene changes, opening the puzzle, collecting the
 * soul gem and dragging inventory items. Start records this scene and saves, copies the five
 * inventory slots from the static Database into local arrays, sets their home positions and
 * restores the door, puzzle and gem from saved flags. Scene changes are requested by setting
 * StaticFadeInOut's flag and scene name rather than by loading directly. State is shared with
 * other scenes through static fields on Database, Character, StaticFadeInOut, Cave_1_CameraRay and
 * Cave_4_CameraRay.
 */
using UnityEngine;

public class Cave_5_CameraRay : MonoBehaviour {

	public GameObject _iCam;
	public GameObject Character_Object;
	public GameObject Bag_Button;
	public GameObject Bag_Box;

	public GameObject Left_Arrow;
	public GameObject Right_Arrow;

	public GameObject Door_Object;
	public Material Door_Open;
	public GameObject SoulGem_7;

	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	
	/// <summary>
	/// True while one arrow is shown lit. Arrow_Right_Check says which one is lit (true means
	/// right), so materials are swapped only when the held direction changes.
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;


	public GameObject Puzzle_Object;
	public GameObject Puzzle;
	public Material Not_Complete_Puzzle_Material;
	public Material Complete_Puzzle_Material;
	/// <summary>
	/// Local copy of the solved state. Update compares it with Database.Remove_Trap_Puzzle_5 so the
	/// completion sound, vibration and gem appear only once.
	/// </summary>
	public bool Complete_Puzzle;
	public AudioClip Complete_Sound;



	/// <summary>
	/// Indexed by item kind in Material_Change, which reads up to index 9.
	/// </summary>
	public Material[] Game_Item_Material = new Material[10];
	public Vector2 Drag_Check;
	
	/// <summary>
	/// Drag state: Drag_Item stays true from a press on an inventory item until the button is
	/// released. Drag_Item_Num is that item's slot (0 to 4) and Drag_Item_Code is the item name
	/// held in that slot.
	/// </summary>
	public bool Drag_Item;
	public string Drag_Item_Code;
	public int Drag_Item_Num;
	
	/// <summary>
	/// These four arrays run in parallel, with one entry per inventory slot, indexed 0 to 4.
	/// </summary>
	public string[] Game_Item_Name = new string[5];
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
	public bool[] Game_Item_Active_Check = new bool[5];
	
	public AudioClip Button_On_Sound;
	public AudioClip Button_Off_Sound;
	public AudioClip Slash_Sound;
	public AudioClip Door_Sound;
	public AudioClip Item_Sound;
	public AudioClip Missing_Sound;
	public AudioClip Collection_Sound;
	public AudioClip Hat_Sound;

	public GameObject Foot_Sound;

	public _GameSaveLoad SaveLoad;

	// Use this for initialization
	void Start () {
		// Clears a game-over flag that may be left over, so Update does not start the delayed
		// GameOver transition in this scene.
		Cave_1_CameraRay.GameOver_Check = false;
		Debug.Log ("Active5 : " + Database.Inventory_Active_5);

		// The scene name is set before saving, so the saved data points at this scene.
		Database.Present_Scene_Name = "6_Cave_5";
		SaveLoad.SaveData();
		
		Inventory_Item_Check ();
		Initialize_Item_Positon();
		Initial_Game_Item ();		
	}
	
	public void Initial_Game_Item()
	{
		if (Database.Remove_Trap_Puzzle_5) { 
			Puzzle_Object.renderer.material = Complete_Puzzle_Material; 
			Complete_Puzzle = true;
		}
		else { Puzzle_Object.renderer.material = Not_Complete_Puzzle_Material; }
		
		if (Database.Used_Item_ThirdKey) { Door_Object.renderer.material = Door_Open; }
		// The gem shows only when the puzzle is solved and the gem is not yet collected.
		if (Database.Remove_Trap_Puzzle_5 && !Database.Collect_7) { SoulGem_7.SetActiveRecursively (true); }

		if (Database.Remove_Trap_Puzzle_5) Complete_Puzzle = true;
	}
	
	public void Item_Active_Check()
	{
		// Matches each slot object's visibility to its flag. This is called when the bag opens, so
		// only held items appear.
		for(int i=0; i<=4; i++)
		{
			if(Game_Item_Active_Check[i] == false) { Game_Item[i].active = false; }
			else { Game_Item[i].active = true; }
		}
	}
	
	public void Initialize_Item_Positon()
	{
		Drag_Item = false;
		Drag_Item_Code = string.Empty;
		Drag_Item_Num = 0;
		
		// Home position for each slot. Reset_Item_Position snaps every item back here after a
		// drag.
		Game_Item_Position [0] = new Vector3 (90, -40, -6);
		Game_Item_Position [1] = new Vector3 (115, -25, -6);
		Game_Item_Position [2] = new Vector3 (140, -35, -6);
		Game_Item_Position [3] = new Vector3 (90, -70, -6);
		Game_Item_Position [4] = new Vector3 (115, -55, -6);
	}
	

	/// <summary>
	/// Must run before Item_Active_Check or a drag, because those read the arrays filled here. Only
	/// active slots get a new material; empty slots keep the one they had.
	/// </summary>
	public void Inventory_Item_Check()
	{
		Game_Item_Active_Check [0] = Database.Inventory_Active_1;
		Game_Item_Active_Check [1] = Database.Inventory_Active_2;
		Game_Item_Active_Check [2] = Database.Inventory_Active_3;
		Game_Item_Active_Check [3] = Database.Inventory_Active_4;
		Game_Item_Active_Check [4] = Database.Inventory_Active_5;
		
		Game_Item_Name [0] = Database.Inventory_Item_1;
		Game_Item_Name [1] = Database.Inventory_Item_2;
		Game_Item_Name [2] = Database.Inventory_Item_3;
		Game_Item_Name [3] = Database.Inventory_Item_4;
		Game_Item_Name [4] = Database.Inventory_Item_5;
		
		for(int i=0; i<=4; i++)
		{
			if(Game_Item_Active_Check[i] == true)
			{
				Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
			}
		}
	}
	
	/// <summary>
	/// Maps an item name to its material by exact string match. An unknown or empty name falls back
	/// to index 0. For example, "Game_Item_Sword" gives index 5 and "" gives index 0.
	/// </summary>
	public Material Material_Change(string item_name)
	{
		if(item_name == "Game_Item_Stone") { Debug.Log ("Change Material 0"); return Game_Item_Material[0]; }
		if(item_name == "Game_Item_Apple") { Debug.Log ("Change Material 1"); return Game_Item_Material[1]; }
		if(item_name == "Game_Item_Trap") { Debug.Log ("Change Material 2"); return Game_Item_Material[2]; }
		if(item_name == "Game_Item_Shovel") { Debug.Log ("Change Material 3"); return Game_Item_Material[3]; }
		if(item_name == "Game_Item_RedBall") { Debug.Log ("Change Material 4"); return Game_Item_Material[4]; }
		if(item_name == "Game_Item_Sword") { Debug.Log ("Change Material 5"); return Game_Item_Material[5]; }
		if(item_name == "Game_Item_BlindPotion") { Debug.Log ("Change Material 5"); return Game_Item_Material[6]; }
		if(item_name == "Game_Item_FirstKey") { Debug.Log ("Change Material 5"); return Game_Item_Material[7]; }
		if(item_name == "Game_Item_SecondKey") { Debug.Log ("Change Material 5"); return Game_Item_Material[8]; }
		if(item_name == "Game_Item_ThirdKey") { Debug.Log ("Change Material 5"); return Game_Item_Material[9]; }
		
		return Game_Item_Material[0];
	}
	
	public void Reset_Item_Position()
	{
		for(int i=0; i<=4; i++)
		{
			// Layer 0 undoes the layer 2 set when a drag starts, so items can be clicked again.
			Game_Item[i].layer = 0;
			Game_Item[i].transform.position = Game_Item_Position[i];
		}
	}

	// Update is called once per frame
	void Update () {
		Village_Camera_Ray ();
		
		// Once GameOver_Time is more than two seconds in the past, the fade to GameOver is
		// requested. For example, a game over at 10.0 s fires on the first frame after 12.0 s.
		if(Cave_1_CameraRay.GameOver_Check && ((Time.time - Cave_1_CameraRay.GameOver_Time) > 2.0f)) 
		{ 
			StaticFadeInOut.Static_FadeInOut_Check = true; 
			StaticFadeInOut.Load_Scene_Name = "GameOver"; 
		}
		// Catches the moment the Database flag turns true while the local copy is still false.
		// Setting Complete_Puzzle makes the effects run once.
		if (!Complete_Puzzle && Database.Remove_Trap_Puzzle_5) 
		{
			audio.PlayOneShot(Complete_Sound); 
			if(!Database.Check_Vibration_Mute) { iPhoneUtils.Vibrate(); }
			Puzzle_Object.renderer.material = Complete_Puzzle_Material;
			Complete_Puzzle = true;
			if (!Database.Collect_7) { SoulGem_7.SetActiveRecursively (true); }
		}
	}


	public void Village_Camera_Ray()
	{
		// One ray is built per frame and reused for the held, pressed and released checks below.
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;

		// This branch runs on every frame the button is held, so walking moves one unit per frame.
		// It is skipped during a drag, so dragging an item never walks the character.
		if (Input.GetMouseButton (0) && !Drag_Item) 
		{
			if(Physics.Raycast (ray, out hit))
			{
				if(Character_Object.active)
				{
					if(hit.collider.tag == "Right_Arrow") 
					{
						// On the first frame of a press, only the pressed arrow lights. On later
						// frames, the two arrows swap only if the direction changed.
						if(Arrow_Material_Check && !Arrow_Right_Check)
						{
							Right_Arrow.renderer.material = Right_Arrow_On;
							Left_Arrow.renderer.material = Left_Arrow_Off;
							Arrow_Right_Check = true;
						}
						else if(!Arrow_Material_Check)
						{
							Right_Arrow.renderer.material = Right_Arrow_On;
							Arrow_Material_Check = true;
							Arrow_Right_Check = true;
						}
						
						// Moves while x is 140 or less, so x can reach 141. There is no exit to
						// the right, because the door leads on instead.
						if(Character_Object.transform.position.x <= 140)
						{
							Character_Object.transform.position += new Vector3(1,0,0);
						}
						
						// The walk animation and footstep object start only when the direction
						// changes, so the animation is not restarted every frame.
						Character.Check_Input_ArrowTime = Time.time;
						if(!Character.Animation_Right)
						{
							Character.Animation_Right = true;
							Character_Object.animation.Play("Right");
							Foot_Sound.active = true;
						}
						if(Character.Not_Input_Arrow) { Character.Not_Input_Arrow = false; }
						if(Character.Animation_Left) { Character.Animation_Left = false; }
					}
					else if(hit.collider.tag == "Left_Arrow") 
					{
						if(Arrow_Material_Check && Arrow_Right_Check)
						{
							Left_Arrow.renderer.material = Left_Arrow_On;
							Right_Arrow.renderer.material = Right_Arrow_Off;
							Arrow_Right_Check = false;
						}
						else if(!Arrow_Material_Check)
						{
							Left_Arrow.renderer.material = Left_Arrow_On;
							Arrow_Material_Check = true;
							Arrow_Right_Check = false;
						}
						
						// Below x = -140 the character stops moving and a move to 6_Cave_4 is
						// requested. The fade-flag check makes that request only once, and the
						// character is placed at x 140 in that scene.
						if(Character_Object.transform.position.x >= -140)
						{
							Character_Object.transform.position += new Vector3(-1,0,0);
						}
						else
						{
							if(!StaticFadeInOut.Static_FadeInOut_Check)
							{
								Database.Character_Position = new Vector3 (140, -15, 0);
								Cave_4_CameraRay.BackGround_Position = new Vector3 (-220, 1, -3);
								Cave_4_CameraRay.BackGround_Position_2 = new Vector3 (0, 1, 2);
								Database.Lusca_Sight_Left = true;
								
								StaticFadeInOut.Static_FadeInOut_Check = true;
								StaticFadeInOut.Load_Scene_Name = "6_Cave_4"; 
							}
						}
						
						Character.Check_Input_ArrowTime = Time.time;
						if(!Character.Animation_Left) 
						{
							Character.Animation_Left = true;
							Character_Object.animation.Play("Left");
							Foot_Sound.active = true;
						}
						if(Character.Not_Input_Arrow) { Character.Not_Input_Arrow = false; }
						if(Character.Animation_Right) { Character.Animation_Right = false; }
					}
				}
			}
		} 
		else if(Arrow_Material_Check)
		{
			// Runs once after release, or once a drag starts, turning both arrows off.
			Arrow_Material_Check = false;
			Arrow_Right_Check = false;
			Left_Arrow.renderer.material = Left_Arrow_Off;
			Right_Arrow.renderer.material = Right_Arrow_Off;
		}
				
		// Runs once per click. Get_Item and Camera_Drag_Check_Item see every hit tag before the
		// scene-specific checks below.
		if (Input.GetMouseButtonDown (0)) 
		{
			if(Physics.Raycast (ray, out hit))
			{
				Get_Item(hit.collider.tag);
				Camera_Drag_Check_Item(hit.collider.tag);

				// The door leads on only after the third key has been used. The character enters
				// the next scene at x = -140.
				if(hit.collider.tag == "6_5_Door" && Database.Used_Item_ThirdKey)
				{
					audio.PlayOneShot(Button_On_Sound);
					
					Database.Character_Position = new Vector3 (-140, -15, 0);
					Database.Lusca_Sight_Left = false;
					StaticFadeInOut.Static_FadeInOut_Check = true;
					StaticFadeInOut.Load_Scene_Name = "6_Cave_6_1";
				}
				else if(hit.collider.tag == "6_5_Puzzle_5" && !Database.Remove_Trap_Puzzle_5)
				{
					// Opening the puzzle closes the bag and moves scene objects to layer 2,
					// Unity's Ignore Raycast layer, so clicks reach only the puzzle. Button_Close
					// puts them back on layer 0.
					if(!this.Puzzle.active)
					{
						audio.PlayOneShot(Button_On_Sound);
						if(Bag_Box.active) { Bag_Button.animation.Play("Hat_Spin_Back"); Bag_Box.SetActiveRecursively(false); }
						Puzzle_5.Check_Puzzle_5 = true;
						this.Puzzle.SetActiveRecursively (true);
						Character_Object.layer = 2;
						Right_Arrow.layer = 2;
						Left_Arrow.layer = 2;
						Bag_Button.layer = 2;
						Puzzle_Object.layer = 2;
						Door_Object.layer = 2;
					}					
				}
				else if(hit.collider.tag == "Button_Close") 
				{
					audio.PlayOneShot(Button_Off_Sound); 
					this.Puzzle.SetActiveRecursively (false);
					Character_Object.layer = 0;
					Right_Arrow.layer = 0;
					Left_Arrow.layer = 0;
					Bag_Button.layer = 0;
					Puzzle_Object.layer = 0;
					Door_Object.layer = 0;
				}
				else if(hit.collider.tag == "SoulGem_7")
				{
					audio.PlayOneShot(Collection_Sound);
					Database.Collect_7 = true;
					SoulGem_7.SetActiveRecursively(false);
					Collection_Box.Initialize_Check = false;
				}
			}
		}
				
		if (Drag_Item) 
		{
			Item_Drag();
		}
		
		// When the button is released during a drag, dropping the third key on the door opens it
		// and consumes the key. Any other item or target, or a miss, plays Missing_Sound.
		// Raycasting does not hit the dragged item itself, because it sits on layer 2.
		if (Input.GetMouseButtonUp (0) && Drag_Item) 
		{
			if(Physics.Raycast (ray, out hit))
			{
				if(hit.collider.tag == "6_5_Door")
				{
					if(Drag_Item_Code == "Game_Item_ThirdKey")
					{
						audio.PlayOneShot(Door_Sound);
						if(!Database.Check_Vibration_Mute) { iPhoneUtils.Vibrate(); }
						hit.collider.gameObject.renderer.material = Door_Open;
						
						// The key is removed from the local arrays and from Database alike, so the
						// emptied slot stays empty after the scene reloads.
						Game_Item[Drag_Item_Num].active = false;
						Game_Item_Active_Check[Drag_Item_Num] = false;
						Game_Item_Name[Drag_Item_Num] = string.Empty;
						Database_Inventory_InActive(Drag_Item_Num);
						Database.Used_Item_ThirdKey = true;
						
						_iCam.animation.Play("Camera_Vibration");
					}
					else if(Drag_Item_Code != "Game_Item_ThirdKey")
					{
						audio.PlayOneShot(Missing_Sound);
					}
				}
				else if(hit.collider.tag != "6_5_Door")
				{
					audio.PlayOneShot(Missing_Sound);
				}
				// Returns all five items home, including the hidden consumed key.
				Reset_Item_Position ();
			}
			else 
			{
				audio.PlayOneShot(Missing_Sound);
				Reset_Item_Position ();
			}
			Drag_Item = false;
			Drag_Item_Code = string.Empty;
		}
	}
	
	public void Get_Item(string collider_tag)
	{
	}
	
	/// <summary>
	/// Shows a slot's object only while the bag is open.
	/// </summary>
	public void Get_Item_Box_Active_Check(int iNum)
	{
		if(Bag_Box.active) { Game_Item[iNum].active = true; }
	}
	
	/// <summary>
	/// Maps a slot index to its Database fields. Indices outside 0 to 4 change nothing.
	/// </summary>
	public void Database_Inventory_Active(int iNum, string iName)
	{
		if(iNum == 0) { Database.Inventory_Active_1 = true; Database.Inventory_Item_1 = iName; }
		else if(iNum == 1) { Database.Inventory_Active_2 = true; Database.Inventory_Item_2 = iName; }
		else if(iNum == 2) { Database.Inventory_Active_3 = true; Database.Inventory_Item_3 = iName; }
		else if(iNum == 3) { Database.Inventory_Active_4 = true; Database.Inventory_Item_4 = iName; }
		else if(iNum == 4) { Database.Inventory_Active_5 = true; Database.Inventory_Item_5 = iName; }
	}
	
	public void Database_Inventory_InActive(int iNum)
	{
		if(iNum == 0) { Database.Inventory_Active_1 = false; Database.Inventory_Item_1 = string.Empty; }
		else if(iNum == 1) { Database.Inventory_Active_2 = false; Database.Inventory_Item_2 = string.Empty; }
		else if(iNum == 2) { Database.Inventory_Active_3 = false; Database.Inventory_Item_3 = string.Empty; }
		else if(iNum == 3) { Database.Inventory_Active_4 = false; Database.Inventory_Item_4 = string.Empty; }
		else if(iNum == 4) { Database.Inventory_Active_5 = false; Database.Inventory_Item_5 = string.Empty; }
	}
	
	/// <summary>
	/// Returns the first empty slot, or -1 when all five are full. For example, with slots 0 and 1
	/// filled and slot 2 empty, it returns 2.
	/// </summary>
	public int Blank_Inventory_Num()
	{
		for(int i=0; i<=4; i++)
		{
			if(!Game_Item_Active_Check[i])
			{
				return i;
			}
		}
		Debug.Log("Full Inventory");
		return -1;
	}
	
	public void Camera_Drag_Check_Item(string collider_tag)
	{
		Debug.Log (collider_tag);
		// The hat toggles the bag. Opening the bag also syncs item visibility with the slot flags.
		if(collider_tag == "Game_Bag_Button")
		{
			audio.PlayOneShot(Hat_Sound);
			if(!Bag_Box.active) { Bag_Button.animation.Play("Hat_Spin"); Bag_Box.SetActiveRecursively(true); Item_Active_Check(); }
			else if(Bag_Box.active) { Bag_Button.animation.Play("Hat_Spin_Back"); Bag_Box.SetActiveRecursively(false); }
		}
		// Pressing a slot item starts a drag and moves the item to layer 2, so the release raycast
		// hits whatever lies under it.
		if(collider_tag == "Game_Item_0") { Game_Item [0].layer = 2; Drag_Item = true; Drag_Item_Num=0; Drag_Item_Code = Game_Item_Name[0]; }
		if(collider_tag == "Game_Item_1") { Game_Item [1].layer = 2; Drag_Item = true; Drag_Item_Num=1; Drag_Item_Code = Game_Item_Name[1]; }
		if(collider_tag == "Game_Item_2") { Game_Item [2].layer = 2; Drag_Item = true; Drag_Item_Num=2; Drag_Item_Code = Game_Item_Name[2]; }
		if(collider_tag == "Game_Item_3") { Game_Item [3].layer = 2; Drag_Item = true; Drag_Item_Num=3; Drag_Item_Code = Game_Item_Name[3]; }
		if(collider_tag == "Game_Item_4") { Game_Item [4].layer = 2; Drag_Item = true; Drag_Item_Num=4; Drag_Item_Code = Game_Item_Name[4]; }
	}
	
	public void Item_Drag()
	{
		// Keeps the dragged item under the pointer, 3 units in front of the main camera.
		Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3.0f));
	}
}

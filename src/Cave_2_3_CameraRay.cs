/*
 * Drives one cave screen: each frame it casts a ray from the mouse into the scene, and the tag of
 * the collider it hits decides what happens. Those tags walk the character with the on-screen
 * arrows, open and close a puzzle panel, toggle the bag, pick up a key and drag bag items.
 * Inventory state lives in the static Database fields; Start copies it into the five local slot
 * arrays before anything reads them, and pickups write back through Database_Inventory_Active.
 * Once Database.Remove_Trap_Puzzle_3 turns true, the key object is revealed once, guarded by
 * Complete_Puzzle. Walking past the left edge hands off to StaticFadeInOut to load the
 * neighbouring scene.
 */
using UnityEngine;

public class Cave_2_3_CameraRay : MonoBehaviour {

	public GameObject Character_Object;
	public GameObject Bag_Button;
	public GameObject Bag_Box;
	public GameObject Left_Arrow;
	public GameObject Right_Arrow;
	public GameObject Puzzle_Active_Button;
	public GameObject Puzzle_3_Object;
	public GameObject ThirdKey_Object;

	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	/// <summary>
	/// True while either arrow shows its On material; Arrow_Right_Check records which one (true
	/// means right), so materials are swapped only when the pressed arrow changes.
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;

	public bool Complete_Puzzle;

	/// <summary>
	/// Read by Material_Change: indices 0 to 9 follow the ten item names it recognises, in order,
	/// and unknown names fall back to index 0.
	/// </summary>
	public Material[] Game_Item_Material = new Material[10];
	/// <summary>
	/// The five slot arrays share one index 0 to 4; Game_Item_Position holds each slot's home
	/// position, used to snap items back after a drag.
	/// </summary>
	public string[] Game_Item_Name = new string[5];
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
	public bool[] Game_Item_Active_Check = new bool[5];
	public Vector2 Drag_Check;
	/// <summary>
	/// While true, the arrow handling is skipped and Item_Drag moves slot Drag_Item_Num each frame.
	/// </summary>
	public bool Drag_Item;
	public string Drag_Item_Code;
	public int Drag_Item_Num;

	public AudioClip Button_On_Sound;
	public AudioClip Button_Off_Sound;
	public AudioClip Item_Sound;
	public AudioClip Missing_Sound;
	public AudioClip Collection_Sound;
	public AudioClip Hat_Sound;

	public GameObject Foot_Sound;
	
	public _GameSaveLoad SaveLoad;
	

	// Use this for initialization
	void Start () {
		// Cleared first so Initial_Game_Item can set it from the saved puzzle state.
		Complete_Puzzle = false;
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
		Database.Present_Scene_Name = "6_Cave_2_3";
		SaveLoad.SaveData ();
		// Must run before Item_Active_Check or Get_Item, which read the slot arrays it fills.
		Inventory_Item_Check ();
		Initialize_Item_Positon ();
		Initial_Game_Item ();
	}

	public void Initial_Game_Item() {
		// The key appears only if the puzzle is solved and the key is not yet collected; setting
		// Complete_Puzzle afterwards stops Update from vibrating on entering an already-solved
		// scene.
		if (Database.Remove_Trap_Puzzle_3 && !Database.Get_Item_ThirdKey) {
			ThirdKey_Object.active = true;
		}
		if (Database.Remove_Trap_Puzzle_3) {
			Complete_Puzzle = true;
		}
	}

	public void Item_Active_Check() {
		// Syncs each slot object's visibility with its flag; called when the bag opens so empty
		// slots stay hidden.
		for (int i = 0; i <= 4; i++) {
			if (!Game_Item_Active_Check[i]) {
				Game_Item[i].active = false;
			}
			else {
				Game_Item[i].active = true;
			}
		}
	}

	/// <summary>
	/// Clears drag state and fixes home positions, for example slot 1 rests at (115, -25, -6).
	/// </summary>
	public void Initialize_Item_Positon() {
		Drag_Item = false;
		Drag_Item_Code = "";
		Drag_Item_Num = 0;
		Game_Item_Position[0] = new Vector3(90, -40, -6);
		Game_Item_Position[1] = new Vector3(115, -25, -6);
		Game_Item_Position[2] = new Vector3(140, -35, -6);
		Game_Item_Position[3] = new Vector3(90, -70, -6);
		Game_Item_Position[4] = new Vector3(115, -55, -6);
	}

	public void Inventory_Item_Check() {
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

		// Only occupied slots get a material; empty ones keep whatever they had.
		for (int i = 0; i <= 4; i++) {
			if(Game_Item_Active_Check[i])
				Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
		}
	}

	/// <summary>
	/// Maps a stored item name to its icon material by exact string match, so "Game_Item_Shovel"
	/// returns Game_Item_Material[3]; any other name returns index 0, the stone's material.
	/// </summary>
	public Material Material_Change(string item_name) {
		if (item_name == "Game_Item_Stone") {
			Debug.Log ("Change Material 0");
			return Game_Item_Material[0];
		}
		else if (item_name == "Game_Item_Apple") {
			Debug.Log ("Change Material 1");
			return Game_Item_Material[1];
		}
		else if (item_name == "Game_Item_Trap") {
			Debug.Log ("Change Material 2");
			return Game_Item_Material[2];
		}
		else if (item_name == "Game_Item_Shovel") {
			Debug.Log ("Change Material 3");
			return Game_Item_Material[3];
		}
		else if (item_name == "Game_Item_RedBall") {
			Debug.Log ("Change Material 4");
			return Game_Item_Material[4];
		}
		else if (item_name == "Game_Item_Sword") {
			Debug.Log ("Change Material 5");
			return Game_Item_Material[5];
		}
		else if (item_name == "Game_Item_BlindPotion") {
			Debug.Log ("Change Material 5");
			return Game_Item_Material[6];
		}
		else if (item_name == "Game_Item_FirstKey") {
			Debug.Log ("Change Material 5");
			return Game_Item_Material[7];
		}
		else if (item_name == "Game_Item_SecondKey") {
			Debug.Log ("Change Material 5");
			return Game_Item_Material[8];
		}
		else if (item_name == "Game_Item_ThirdKey") {
			Debug.Log ("Change Material 5");
			return Game_Item_Material[9];
		}
		else{
			return Game_Item_Material[0];
		}
	}


	
	/// <summary>
	/// Puts every slot back at its home position and on layer 0 so raycasts hit them again, since a
	/// drag moves the dragged item to layer 2 (Ignore Raycast).
	/// </summary>
	public void Reset_Item_Position() {
		for (int i = 0; i <= 4; i++) {
			Game_Item[i].layer = 0;
			Game_Item[i].transform.position = Game_Item_Position[i];
		}
	}





	// Update is called once per frame
	void Update () {
		Village_Camera_Ray ();
		// Catches the frame the puzzle becomes solved while this scene runs; Complete_Puzzle stays
		// false only until then, so the vibration and key reveal happen once.
		if(!Complete_Puzzle && Database.Remove_Trap_Puzzle_3 && !Database.Get_Item_ThirdKey){
			if(!Database.Check_Vibration_Mute)
				iPhoneUtils.Vibrate();
			Complete_Puzzle = true;
			ThirdKey_Object.active = true;
		}
	}


	public void Village_Camera_Ray() {
		
		// The held-button walk and the click handling below both reuse this one ray.
		Ray Camera_Ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit Hit;
		
		
		// Holding the button walks the character, but not during a drag; the else turns both
		// arrows Off once the button is released or a drag starts.
		if (Input.GetMouseButton (0) && !Drag_Item) {			
			// Walking also needs Character_Object to be active.
			if (Physics.Raycast(Camera_Ray, out Hit) && Character_Object.active) {
				if(Hit.collider.tag == "Right_Arrow") {
					// The first press lights the right arrow, switching from left swaps both
					// materials, and holding right again changes nothing.
					if(Arrow_Material_Check && !Arrow_Right_Check) {
						Right_Arrow.renderer.material = Right_Arrow_On;
						Left_Arrow.renderer.material = Left_Arrow_Off;
						Arrow_Right_Check = true;
					}
					else if(!Arrow_Material_Check) {
						Right_Arrow.renderer.material = Right_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = true;
					}
					
					Vector3 Character_Temp_Position = Character_Object.transform.position;
					// Moves 1 unit per frame while x is at most 140, so the character stops at 141
					// at most; this side loads no scene.
					if(Character_Temp_Position.x <= 140.0f) {
						Character_Object.transform.position = Character_Object.transform.position + new Vector3(1.0f, 0, 0);
					}
					
					// The timestamp and flags live in the static Character class; Play("Right")
					// runs only when the direction changes, so the animation is not restarted
					// every frame.
					Character.Check_Input_ArrowTime = Time.time;
					
					if(!Character.Animation_Right) {
						Character.Animation_Right = true;
						Character_Object.animation.Play("Right");
						Foot_Sound.active = true;
					}
					if(Character.Not_Input_Arrow) {
						Character.Not_Input_Arrow = false;
					}
					
					if(Character.Animation_Left) {
						Character.Animation_Left = false;
					}
				}
				else if(Hit.collider.tag == "Left_Arrow") {
					if(Arrow_Material_Check && Arrow_Right_Check) {
						Left_Arrow.renderer.material = Left_Arrow_On;
						Right_Arrow.renderer.material = Right_Arrow_Off;
						Arrow_Right_Check = false;
					}
					else if(!Arrow_Material_Check) {
						Left_Arrow.renderer.material = Left_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = false;
					}
					
					// Walks left down to x = -140, which leaves it at -141; a press at -141 stores
					// the entry position (140, -15) and queues "6_Cave_2_2" through
					// StaticFadeInOut.
					if(Character_Object.transform.position.x >= -140.0f) {
						Character_Object.transform.position = Character_Object.transform.position + new Vector3(-1.0f, 0, 0);
					}
					
					else {
						// The fade flag makes the hand-off happen once even though this branch
						// runs every frame the button is held.
						if(!StaticFadeInOut.Static_FadeInOut_Check) {
							Database.Character_Position = new Vector3(140.0f, -15.0f, 0);
							Database.Lusca_Sight_Left = true;
							StaticFadeInOut.Static_FadeInOut_Check = true;
							StaticFadeInOut.Load_Scene_Name = "6_Cave_2_2";
						}
						
					}
					
					Character.Check_Input_ArrowTime = Time.time;
					
					if(!Character.Animation_Left) {
						Character.Animation_Left = true;
						Character_Object.animation.Play("Left");
						Foot_Sound.active = true;
					}
					if(Character.Not_Input_Arrow) {
						Character.Not_Input_Arrow = false;
					}
					
					
					
					if(Character.Animation_Right) {
						Character.Animation_Right = false;
					}
				}
				
				
			}
		} else if(Arrow_Material_Check) {
			Arrow_Material_Check = false;
			Arrow_Right_Check = false;
			Left_Arrow.renderer.material = Left_Arrow_Off;
			Right_Arrow.renderer.material = Right_Arrow_Off;
		}

		// Runs only on the press frame; every hit tag goes to Get_Item and Camera_Drag_Check_Item,
		// and each acts only on its own tags.
		if (Input.GetMouseButtonDown (0)) {
			if(Physics.Raycast(Camera_Ray, out Hit)) {
				Get_Item(Hit.collider.tag);
				Camera_Drag_Check_Item(Hit.collider.tag);
				// Opening the puzzle closes the bag and moves the character, arrows, bag and
				// puzzle button to layer 2 so clicks reach only the puzzle; "Button_Close" returns
				// them to layer 0.
				if(Hit.collider.tag == "3_Puzzle" && !Database.Remove_Trap_Puzzle_3) {
					if(Bag_Box.active) {
						Bag_Button.animation.Play("Hat_Spin_Back");
						Bag_Box.SetActiveRecursively(false);
					}
					audio.PlayOneShot(Button_On_Sound);
					Puzzle_3_Object.SetActiveRecursively(true);
					Character_Object.layer = 2;
					Right_Arrow.layer = 2;
					Left_Arrow.layer = 2;
					Bag_Button.layer = 2;
					Puzzle_Active_Button.layer = 2;
					
				}
				else if(Hit.collider.tag == "Button_Close") {
					audio.PlayOneShot(Button_Off_Sound);
					Puzzle_3_Object.SetActiveRecursively(false);
					Character_Object.layer = 0;
					Right_Arrow.layer = 0;
					Left_Arrow.layer = 0;
					Bag_Button.layer = 0;
					Puzzle_Active_Button.layer = 0;
				}
			}
		}
		
		// Runs every frame of a drag, including the frame it began.
		if (Drag_Item) {
			Item_Drag();
		}
		// On release, a dragged item plays the miss sound and all slots snap home; this scene
		// checks no drop target.
		if (Input.GetMouseButtonUp (0)) {
			if(Drag_Item) {
				if(Physics.Raycast(Camera_Ray, out Hit)) {
					audio.PlayOneShot(Missing_Sound);
					Reset_Item_Position();
				}
				else {
					audio.PlayOneShot(Missing_Sound);
					Reset_Item_Position();
				}
				Drag_Item = false;
				Drag_Item_Code = "";
			}
		}
	}

	/// <summary>
	/// Picks up the key only if a slot is free: Blank_Inventory_Num returns the lowest empty index
	/// (slots 0 and 1 full gives 2), or -1 when all five are full, and then the key stays in the
	/// scene.
	/// </summary>
	public void Get_Item(string collider_tag) {
		if (collider_tag == "Game_Item_ThirdKey") {
			Debug.Log(collider_tag);
			int Inventory_Num = Blank_Inventory_Num();
			if(Inventory_Num > -1) {
				audio.PlayOneShot(Item_Sound);
				Bag_Button.animation.Play("Hat_Get");
				ThirdKey_Object.active = false;
				Game_Item_Active_Check[Inventory_Num] = true;
				Game_Item_Name[Inventory_Num] = "Game_Item_ThirdKey";
				Game_Item[Inventory_Num].renderer.material = Material_Change(collider_tag);
				// The key's icon shows at once only if the bag is open; otherwise
				// Item_Active_Check shows it when the bag next opens.
				Get_Item_Box_Active_Check(Inventory_Num);
				// Written to Database so the key stays collected and Initial_Game_Item leaves it
				// hidden on re-entry.
				Database.Get_Item_ThirdKey = true;
				Database_Inventory_Active(Inventory_Num, Game_Item_Name[Inventory_Num]);
			}
		}
	}

	public void Get_Item_Box_Active_Check(int iNum) {
		if (Bag_Box.active) {
			Game_Item[iNum].active = true;
		}
	}

	/// <summary>
	/// Copies a local slot into the matching numbered Database fields; any index outside 0 to 4 is
	/// ignored.
	/// </summary>
	public void Database_Inventory_Active(int iNum, string iName) {
		if(iNum == 0){
			Database.Inventory_Active_1 = true;
			Database.Inventory_Item_1 = iName;
		}
		else if(iNum == 1) {
			Database.Inventory_Active_2 = true;
			Database.Inventory_Item_2 = iName;
		}
		else if(iNum == 2) {
			Database.Inventory_Active_3 = true;
			Database.Inventory_Item_3 = iName;
		}
		else if(iNum == 3) {
			Database.Inventory_Active_4 = true;
			Database.Inventory_Item_4 = iName;
		}
		else if(iNum == 4) {
			Database.Inventory_Active_5 = true;
			Database.Inventory_Item_5 = iName;
		}
	}

	/// <summary>
	/// Reverse of Database_Inventory_Active: marks the numbered slot empty and clears its name.
	/// </summary>
	public void Database_Inventory_InActive(int iNum) {
		if(iNum == 0) {
			Database.Inventory_Active_1 = false;
			Database.Inventory_Item_1 = "";
		}
		else if(iNum == 1) {
			Database.Inventory_Active_2 = false;
			Database.Inventory_Item_2 = "";
		}
		else if(iNum == 2) {
			Database.Inventory_Active_3 = false;
			Database.Inventory_Item_3 = "";
		}
		else if(iNum == 3) {
			Database.Inventory_Active_4 = false;
			Database.Inventory_Item_4 = "";
		}
		else if(iNum == 4) {
			Database.Inventory_Active_5 = false;
			Database.Inventory_Item_5 = "";
		}
	}

	public int Blank_Inventory_Num() {
		for (int i = 0; i <= 4; i++) {
			if(!Game_Item_Active_Check[i])
				return i;
		}
		Debug.Log("Full Inventory");
		return -1;
	}

	/// <summary>
	/// The bag button toggles the bag; a "Game_Item_N" tag starts dragging slot N and moves it to
	/// layer 2 so raycasts pass through it while it follows the cursor.
	/// </summary>
	public void Camera_Drag_Check_Item(string collider_tag) {
		Debug.Log(collider_tag);
		if (collider_tag == "Game_Bag_Button") {
			audio.PlayOneShot(Hat_Sound);
			if(!Bag_Box.active) {
				Bag_Button.animation.Play("Hat_Spin");
				Bag_Box.SetActiveRecursively(true);
				Item_Active_Check();
			}
			else if(Bag_Box.active) {
				Bag_Button.animation.Play("Hat_Spin_Back");
				Bag_Box.SetActiveRecursively(false);
			}
		}
		if (collider_tag == "Game_Item_0") {
			Game_Item[0].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 0;
			Drag_Item_Code = Game_Item_Name[0];
		}
		if (collider_tag == "Game_Item_1") {
			Game_Item[1].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 1;
			Drag_Item_Code = Game_Item_Name[1];
		}
		if (collider_tag == "Game_Item_2") {
			Game_Item[2].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 2;
			Drag_Item_Code = Game_Item_Name[2];
		}
		if (collider_tag == "Game_Item_3") {
			Game_Item[3].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 3;
			Drag_Item_Code = Game_Item_Name[3];
		}
		if (collider_tag == "Game_Item_4") {
			Game_Item[4].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 4;
			Drag_Item_Code = Game_Item_Name[4];
		}
	}

	public void Item_Drag() {
		// Places the item 3 units in front of the main camera, under the cursor.
		Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3));
	}




}

/*
 * Runs one scene of a point-and-click game. Each frame it casts a ray from the mouse into the
 * scene and uses it to walk a character with two arrow buttons, open the stone puzzle panel, pick
 * up scene items into a five-slot inventory, and drag inventory items onto a drop target.
 * Inventory state is kept twice: in the local slot arrays and in the static Database fields, which
 * outlive the scene. Start copies Database into the arrays, and every pickup or use writes the
 * changed slot back. Walking past either edge asks StaticFadeInOut to load a neighbouring scene.
 */
using UnityEngine;

public class Forest_4_CameraRay : MonoBehaviour {
	
	/// <summary>
	/// Read only through Material_Change. Entries 0 to 9 belong to the ten item names it
	/// recognises, and any other name falls back to entry 0.
	/// </summary>
	public Material[] Game_Item_Material = new Material[10];
	public GameObject Character_Object;
	public GameObject Bag_Button;
	public GameObject Bag_Box;
	public GameObject Puzzle;
	public GameObject MyStone;
	public GameObject Sword_Object;
	public GameObject BlindPotion_Object;
	public GameObject Active_Particle;
	public GameObject Puzzle_Table;
	/// <summary>
	/// Set by Update once it has revealed the sword and potion, so that the reveal and its sound
	/// happen once per scene load.
	/// </summary>
	public bool Complete_Puzzle;
	public Material Input_RedBall;
	
	public GameObject Left_Arrow, Right_Arrow;
	public Material Left_Arrow_On, Left_Arrow_Off;
	public Material Right_Arrow_On, Right_Arrow_Off;
	/// <summary>
	/// Arrow_Material_Check is true while an arrow is highlighted, and Arrow_Right_Check records
	/// which one (true means right). Together they let the highlight swap only when the pressed
	/// arrow changes, not on every frame it is held.
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;
	    
	public Material Puzzle_On, Puzzle_Off;
	 
	public Vector2 Drag_Check;

	/// <summary>
	/// Drag state. Drag_Item is set when a slot is clicked, Drag_Item_Num is that slot's index 0 to
	/// 4, and Drag_Item_Code is the item name in it.
	/// </summary>
	public bool Drag_Item;
	public string Drag_Item_Code;
	public int Drag_Item_Num;
	
	
	public AudioClip Puzzle_Complete_Sound;
	public AudioClip Button_On_Sound, Button_Off_Sound;
	public AudioClip Item_Sound;
	public AudioClip Missing_Sound;
	public AudioClip Collection_Sound;
	public AudioClip Hat_Sound;
	public GameObject Foot_Sound;
	/// <summary>
	/// These four arrays run in parallel by slot index 0 to 4. Game_Item_Position holds each slot's
	/// home position.
	/// </summary>
	public string[] Game_Item_Name = new string[5];
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
	public bool[] Game_Item_Active_Check = new bool[5];
	
	public string Now_Game_Scene_Name;
	public _GameSaveLoad SaveLoad;
	// Use this for initialization
	void Start () {
		
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
		// The scene name is recorded before saving, so the save taken on entry names this scene.
		Database.Present_Scene_Name = "5_Forest_4";
		SaveLoad.SaveData();
		
		// Inventory_Item_Check must run first so the slot arrays hold Database state. The other
		// two calls clear drag state and set home positions, then arrange the scene objects.
		Inventory_Item_Check();
		Initialize_Item_Positon();
		Initial_Game_Item();
		
	}
	
	/// <summary>
	/// Rebuilds the scene from Database. If the stone's trap was removed, the stone is hidden and
	/// the table shown, and the sword and potion appear only if not yet picked up. Otherwise, if
	/// the red ball was already placed, the stone keeps the red-ball material.
	/// </summary>
	public void Initial_Game_Item() {
		
		if(Database.Remove_Trap_MyStone) {
			MyStone.SetActiveRecursively(false);
			Puzzle_Table.SetActiveRecursively(true);
			
			if(!Database.Get_Item_BlindPotion) {
				BlindPotion_Object.active = true;
			}
			
			if(!Database.Get_Item_Sword) {
				Sword_Object.SetActiveRecursively(true);
			}
		}
		else if(Database.Puzzle_Active_1) {
			MyStone.renderer.material = Input_RedBall;
		}

	}
	
	/// <summary>
	/// Called when the bag opens. It makes each slot object's visibility match its flag, which also
	/// shows items picked up while the bag was closed.
	/// </summary>
	public void Item_Active_Check() {
		
		for(int i=0; i<=4; i++) {
		
			if(!Game_Item_Active_Check[i]) {
				Game_Item[i].active = false;
			}
			else if(Game_Item_Active_Check[i]) {
				Game_Item[i].active = true;
			}
		}
	}
		
	public void Initialize_Item_Positon() {
		
		Drag_Item = false;
		Drag_Item_Code = "";
		Drag_Item_Num = 0;
		
		// Reset_Item_Position snaps dragged slot objects back to these points.
		Game_Item_Position[0] = new Vector3(90, -40, -6);
		Game_Item_Position[1] = new Vector3(115, -25, -6);
		Game_Item_Position[2] = new Vector3(140, -35, -6);
		Game_Item_Position[3] = new Vector3(90, -70, -6);
		Game_Item_Position[4] = new Vector3(115, -55, -6);

	}
		
	/// <summary>
	/// Only occupied slots get a material. Empty slots keep whatever material they had, since
	/// Item_Active_Check hides them anyway.
	/// </summary>
	public void Inventory_Item_Check() {
		
		Game_Item_Active_Check[0] = Database.Inventory_Active_1;
		Game_Item_Active_Check[1] = Database.Inventory_Active_2;
		Game_Item_Active_Check[2] = Database.Inventory_Active_3;
		Game_Item_Active_Check[3] = Database.Inventory_Active_4;
		Game_Item_Active_Check[4] = Database.Inventory_Active_5;
		
		Game_Item_Name[0] = Database.Inventory_Item_1;
		Game_Item_Name[1] = Database.Inventory_Item_2;
		Game_Item_Name[2] = Database.Inventory_Item_3;
		Game_Item_Name[3] = Database.Inventory_Item_4;
		Game_Item_Name[4] = Database.Inventory_Item_5;
		
		for(int i=0; i<=4; i++) {
			
			if(Game_Item_Active_Check[i]) {
				Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
			}
			
		}
	}
	
	/// <summary>
	/// Compares names in order and returns on the first match. An empty name, as left by a used-up
	/// slot, matches nothing and gets entry 0.
	/// </summary>
	public Material Material_Change(string item_name) {

		if(item_name == "Game_Item_Stone") {
			Debug.Log("Change Material 0");
			return Game_Item_Material[0];
		}
		else if(item_name == "Game_Item_Apple") {
			Debug.Log("Change Material 1");
			return Game_Item_Material[1];
		}
		else if(item_name == "Game_Item_Trap") {
			Debug.Log("Change Material 2");
			return Game_Item_Material[2];
		}
		else if(item_name == "Game_Item_Shovel") {
			Debug.Log("Change Material 3");
			return Game_Item_Material[3];
		}
		else if(item_name == "Game_Item_RedBall") {
			Debug.Log("Change Material 4");
			return Game_Item_Material[4];
		}
		
		else if(item_name == "Game_Item_Sword") {
			Debug.Log("Change Material 5");
			return Game_Item_Material[5];
		}
		else if(item_name == "Game_Item_BlindPotion") {
			Debug.Log("Change Material 5");
			return Game_Item_Material[6];
		}
		else if(item_name == "Game_Item_FirstKey") {
			Debug.Log("Change Material 5");
			return Game_Item_Material[7];
		}
		else if(item_name == "Game_Item_SecondKey") {
			Debug.Log("Change Material 5");
			return Game_Item_Material[8];
		}
		else if(item_name == "Game_Item_ThirdKey") {
			Debug.Log("Change Material 5");
			return Game_Item_Material[9];
		}
		
		else return Game_Item_Material[0];
		
	}
	
	/// <summary>
	/// Returns all five slots home and puts them back on layer 0. While an item is dragged its slot
	/// is on layer 2, Unity's Ignore Raycast layer, so this makes it clickable again.
	/// </summary>
	public void Reset_Item_Position() {
		
		for(int i=0; i<=4; i++) {
			Game_Item[i].layer = 0;
			Game_Item[i].transform.position = Game_Item_Position[i];
		}
	}
	
	// Update is called once per frame
	
	void Update () {

		Village_Camera_Ray();
		
		// Fires when the trap is gone and neither reward has been taken. With Complete_Puzzle
		// false at load, it also fires on the first frame of a scene loaded in that state,
		// replaying the sound.
		if(!Complete_Puzzle && Database.Remove_Trap_MyStone
			&& !Database.Get_Item_Sword
			&& !Database.Get_Item_BlindPotion
				) {
			
			gameObject.audio.PlayOneShot(Puzzle_Complete_Sound);
			Puzzle_Table.SetActiveRecursively(true);
			Complete_Puzzle = true;
			BlindPotion_Object.active = true;
			Sword_Object.SetActiveRecursively(true);

		}
		
	}
	
	/// <summary>
	/// One ray per frame serves three checks: walking while the button is held, clicks on the frame
	/// it is pressed, and drops on the frame it is released.
	/// </summary>
	public void Village_Camera_Ray() {
		
		Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition );
		RaycastHit hit;
		
		// Right, Left 
		if(Input.GetMouseButton(0)==true
			&& !Drag_Item
			&& Puzzle.active == false
			) {
			if(Physics.Raycast(ray, out hit)) {
				if(hit.collider.GetComponent<Transform>().tag == "Right_Arrow") {

					// Change arrow material
					if(Arrow_Material_Check == true && Arrow_Right_Check == false) {
						
						Right_Arrow.renderer.material = Right_Arrow_On;
						Left_Arrow.renderer.material = Left_Arrow_Off;
						Arrow_Right_Check = true;
					}
					else if(Arrow_Material_Check == false) {
						Right_Arrow.renderer.material = Right_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = true;
					}
					
					// Camera Move			
					if(Character_Object.transform.position.x <= 140) {
						Character_Object.transform.position += new Vector3 (1, 0, 0);
					}
					else if(StaticFadeInOut.Static_FadeInOut_Check == false) {
						Database.Character_Position = new Vector3(-140, -15, 0);
						Database.Lusca_Sight_Left = false;
						StaticFadeInOut.Static_FadeInOut_Check = true;
						StaticFadeInOut.Load_Scene_Name = "5_Forest_5";	
					}
					
					// Character_Animation
					Character.Check_Input_ArrowTime = Time.time;
					
					if(Character.Animation_Right == false) {
						Character.Animation_Right = true;
						Character_Object.animation.Play("Right");
						
						Foot_Sound.active = true;
					}
						
					if(Character.Not_Input_Arrow == true) {
						Character.Not_Input_Arrow = false;
					}
						
					if(Character.Animation_Left == true) {
						Character.Animation_Left = false;
					}
						
				}
				else if(hit.collider.GetComponent<Transform>().tag == "Left_Arrow" ) {
					
					// Change arrow material
					if(Arrow_Material_Check == true && Arrow_Right_Check == true) {
						Left_Arrow.renderer.material = Left_Arrow_On;
						Right_Arrow.renderer.material = Right_Arrow_Off;
						Arrow_Right_Check = false;
					}
					else if(Arrow_Material_Check == false) {
						Left_Arrow.renderer.material = Left_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = false;
					}
				
					// Camera Move
					if(Character_Object.transform.position.x >= -140) {
						Character_Object.transform.position += new Vector3 (-1, 0, 0);
					}
					else if(StaticFadeInOut.Static_FadeInOut_Check == false) {
						Database.Character_Position = new Vector3(140, -10, 0);
						Database.Lusca_Sight_Left = true;
						StaticFadeInOut.Static_FadeInOut_Check = true;
						StaticFadeInOut.Load_Scene_Name = "5_Forest_3";
						
					}

					// Character_Animation
					Character.Check_Input_ArrowTime = Time.time;
					
					if(Character.Animation_Left == false) {
						Character.Animation_Left = true;
						Character_Object.animation.Play("Left");
						
						Foot_Sound.active = true;
					}
						
					if(Character.Not_Input_Arrow == true) {
						Character.Not_Input_Arrow = false;
					}
						
					if(Character.Animation_Right == true) {
						Character.Animation_Right = false;
					}
				}
			}
		}
		else if (Arrow_Material_Check == true) {
			
			Arrow_Material_Check = false;
			Arrow_Right_Check = false;
			Left_Arrow.renderer.material = Left_Arrow_Off;
			Right_Arrow.renderer.material = Right_Arrow_Off;
			
		}
		
		///////////////////////////
		/// Get Item
		///////////////////////////
		
		
		if(Input.GetMouseButtonDown(0)) {
			if(Physics.Raycast(ray, out hit)) {
				// Both handlers get every clicked tag. Each ignores tags that are not its own.
				Get_Item(hit.collider.GetComponent<Transform>().tag);
				Camera_Drag_Check_Item(hit.collider.GetComponent<Transform>().tag);
				
				// Clicking the stone before its trap is removed hides it and opens the puzzle. The
				// map shows Puzzle_On with particles if the red ball was already placed, and
				// Puzzle_Off otherwise.
				if(hit.collider.GetComponent<Transform>().tag == "5_4_MyStone") {
					if(!Database.Remove_Trap_MyStone) {
						
						gameObject.audio.PlayOneShot(Button_On_Sound);
						MyStone.active = false;
						Puzzle.SetActiveRecursively(true);
						
						if(Database.Puzzle_Active_1) {
							GameObject.Find("0_Map").renderer.material = Puzzle_On;
							Active_Particle.SetActiveRecursively(true);
						}
						else {
							GameObject.Find("0_Map").renderer.material = Puzzle_Off;
							Active_Particle.SetActiveRecursively(false);
						}
					}
				}
				else if(hit.collider.GetComponent<Transform>().tag == "Button_Close") {
					gameObject.audio.PlayOneShot(Button_Off_Sound);
					// The close button only shows the stone again here.
					MyStone.active = true;
				}
			}
		}
	
		if(Drag_Item) {
			// While dragging, the item follows the cursor every frame.
			Item_Drag();
		}
		
		// On release, only the red ball dropped on Button_Reset counts. It marks the stone,
		// empties the slot in both the arrays and Database, and sets Puzzle_Active_1. Every other
		// drop plays Missing_Sound. All paths send the slots home and end the drag.
		if(Input.GetMouseButtonUp(0)) {
			
			if(Drag_Item) {
				
				if(Physics.Raycast(ray, out hit)) {
					
					if(hit.collider.GetComponent<Transform>().tag == "Button_Reset") {
						
						if(Drag_Item_Code == "Game_Item_RedBall") {
							
							// Change MyStone Material
							gameObject.audio.PlayOneShot(Button_Off_Sound);
							Active_Particle.SetActiveRecursively(true);
							GameObject.Find("0_Map").renderer.material = Puzzle_On;
							MyStone.renderer.material = Input_RedBall;
							
							// Remove Inventory Item
							Game_Item[Drag_Item_Num].active = false;
							Game_Item_Active_Check[Drag_Item_Num] = false;
							Game_Item_Name[Drag_Item_Num] = "";
							Database_Inventory_InActive(Drag_Item_Num);
							Database.Puzzle_Active_1 = true;
						}
						else {
							gameObject.audio.PlayOneShot(Missing_Sound);
						}
						Reset_Item_Position();
					}
					else {
						gameObject.audio.PlayOneShot(Missing_Sound);
						Reset_Item_Position();
					}
				}
				else {
					gameObject.audio.PlayOneShot(Missing_Sound);
					Reset_Item_Position();
				}
				
				Drag_Item = false;
				Drag_Item_Code = "";
			}
		}
		
		
	}
	
	
	/// <summary>
	/// The sword and the potion follow the same steps. Each takes the first free slot, and if the
	/// inventory is full (-1) nothing happens and the item stays in the scene. Otherwise the scene
	/// object is hidden, the slot is filled and skinned, the Database flag is set, and the slot is
	/// written to Database.
	/// </summary>
	public void Get_Item(string collider_tag) {
		
		int empty_inventory_num;
		
		if(collider_tag == "Game_Item_Sword") {
			
			Debug.Log("Game_Item_Sword");
			
			empty_inventory_num = Blank_Inventory_Num();
			
			if(empty_inventory_num > -1) {
				gameObject.audio.PlayOneShot(Item_Sound);
				Bag_Button.animation.Play("Hat_Get");
				
				Sword_Object.SetActiveRecursively(false);
				
				Game_Item_Active_Check[empty_inventory_num] = true;
				Game_Item_Name[empty_inventory_num] = "Game_Item_Sword";
				Game_Item[empty_inventory_num].renderer.material = Material_Change("Game_Item_Sword");
				// The slot object is shown now only if the bag is open. Otherwise
				// Item_Active_Check shows it when the bag opens.
				Get_Item_Box_Active_Check(empty_inventory_num);
				
				Database.Get_Item_Sword = true;
				
				Database_Inventory_Active(empty_inventory_num, Game_Item_Name[empty_inventory_num]);
			}
		}
		
		if(collider_tag == "Game_Item_BlindPotion") {
			
			Debug.Log("Game_Item_BlindPotion");
			
			empty_inventory_num = Blank_Inventory_Num();
			
			if(empty_inventory_num > -1) {
				gameObject.audio.PlayOneShot(Item_Sound);
				Bag_Button.animation.Play("Hat_Get");
				
				BlindPotion_Object.active = false;
				
				Game_Item_Active_Check[empty_inventory_num] = true;
				Game_Item_Name[empty_inventory_num] = "Game_Item_BlindPotion";
				Game_Item[empty_inventory_num].renderer.material = Material_Change("Game_Item_BlindPotion");
				Get_Item_Box_Active_Check(empty_inventory_num);
				
				Database.Get_Item_BlindPotion = true;
				
				
				Database_Inventory_Active(empty_inventory_num, Game_Item_Name[empty_inventory_num]);
			}
		}
		
	}
	
	public void Get_Item_Box_Active_Check(int iNum) {
		if(Bag_Box.active == true)
			Game_Item[iNum].active = true;
	}
	
	/// <summary>
	/// Maps slot index 0 to 4 to Database fields _1 to _5. Any other index changes nothing.
	/// </summary>
	public void Database_Inventory_Active(int iNum, string iName) {
		if(iNum == 0) {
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
	
	/// <summary>
	/// Returns the lowest free slot. For example, with slots 0 and 1 filled it returns 2, and with
	/// all five filled it returns -1.
	/// </summary>
	public int Blank_Inventory_Num() {
		
		for(int i=0; i<5; i++) {
			if(Game_Item_Active_Check[i] == false) {
				return i;
			}
		}
		
		Debug.Log("Full Inventory");
		return -1;
	}
	
	/// <summary>
	/// The bag button toggles the bag box and its spin animation. Opening the bag also syncs slot
	/// visibility.
	/// </summary>
	public void Camera_Drag_Check_Item(string collider_tag) {
		Debug.Log(collider_tag);
			
			if(collider_tag == "Game_Bag_Button") {
				gameObject.audio.PlayOneShot(Hat_Sound);
				if(Bag_Box.active == false) {
					Bag_Button.animation.Play("Hat_Spin");
					Bag_Box.SetActiveRecursively(true);
					Item_Active_Check();						
				}
				else if(Bag_Box.active == true) {
					Bag_Button.animation.Play("Hat_Spin_Back");
					Bag_Box.SetActiveRecursively(false);
				}
			}	
				
			// Clicking slot N starts a drag of it. Moving it to layer 2 lets the release raycast
			// pass through the item to whatever lies under the cursor.
			if(collider_tag == "Game_Item_0") {
				Game_Item[0].layer = 2;
				Drag_Item = true;
				Drag_Item_Num = 0;
				Drag_Item_Code = Game_Item_Name[0];
			}
			if(collider_tag == "Game_Item_1") {
				Game_Item[1].layer = 2;
				Drag_Item = true;
				Drag_Item_Num = 1;
				Drag_Item_Code = Game_Item_Name[1];
			}
			if(collider_tag == "Game_Item_2") { 
				Game_Item[2].layer = 2;
				Drag_Item = true;
				Drag_Item_Num = 2;
				Drag_Item_Code = Game_Item_Name[2];
			}
			if(collider_tag == "Game_Item_3") {
				Game_Item[3].layer = 2;
				Drag_Item = true;
				Drag_Item_Num = 3;
				Drag_Item_Code = Game_Item_Name[3];
			}
			if(collider_tag == "Game_Item_4") {
				Game_Item[4].layer = 2;
				Drag_Item = true;
				Drag_Item_Num = 4;
				Drag_Item_Code = Game_Item_Name[4];
			}
	}
	
	
	public void Item_Drag() {

			// The z of 3 is the distance from the camera given to ScreenToWorldPoint, so the item
			// sits 3 units in front of the camera under the cursor.
			Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3));

	}
	
}

/*
 * Runs one cave scene. On start it records the scene name, places two background layers, saves,
 * then loads five inventory slots from the shared Database statics, giving each filled slot its
 * material and home position. Each frame it casts a ray from the mouse. Holding on an arrow
 * scrolls the backgrounds or walks the character, and at an edge it requests a fade to the next
 * scene. A tap collects the soul gem, toggles the bag, or starts dragging a slot item, which snaps
 * back on release. A game-over flag on Cave_1_CameraRay leads to the GameOver scene two seconds
 * later.
 */
using UnityEngine;

public class Cave_4_CameraRay : MonoBehaviour {
	
	public GameObject Character_Object;
	
	/// <summary>
	/// Start positions applied on every Start. With BackGround at x=220, the left arrow can scroll
	/// it only once (220 &lt;= 220 gives 221), after which the character walks instead. The right
	/// arrow scrolls it down to -221, a travel of 441 units, while BackGround_2 moves half as fast.
	/// </summary>
	public static Vector3 BackGround_Position = new Vector3(220.0f, 1.0f, -3.0f);
	public static Vector3 BackGround_Position_2 = new Vector3(220.0f, 1.0f, 2.0f);
	
	public GameObject BackGround;
	public GameObject BackGround_2;
	
	public GameObject Bag_Button;
	public GameObject Bag_Box;
	
	public GameObject SoulGem_2;
	
	public string Now_Game_Scene_Name;
	
	//
	// Variable
	//
	
	public GameObject Left_Arrow;
	public GameObject Right_Arrow;
	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	
	/// <summary>
	/// Arrow_Material_Check is true while an arrow is drawn lit, and Arrow_Right_Check records
	/// which arrow. Both are cleared once the button is released or a drag is active, so the lit
	/// material is swapped only when the state changes.
	/// </summary>
	public bool Arrow_Material_Check = false;
	public bool Arrow_Right_Check = false;
	
	/// <summary>
	/// Game_Item_Name, Game_Item, Game_Item_Position and Game_Item_Active_Check are parallel,
	/// indexed 0..4, and match Database slots 1..5. Game_Item_Material is indexed by
	/// Material_Change.
	/// </summary>
	public Material[] Game_Item_Material = new Material[10];
	public string[] Game_Item_Name = new string[5];
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
	public bool[] Game_Item_Active_Check = new bool[5];

	public Vector2 Drag_Check;
	/// <summary>
	/// While Drag_Item is true, Village_Camera_Ray skips arrow and gem handling. Drag_Item_Num
	/// selects the slot that Item_Drag moves.
	/// </summary>
	public bool Drag_Item = false;
	public string Drag_Item_Code;
	public int Drag_Item_Num = 0;
	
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
	
	void Start () {
		
		//
		// Present_Scene_Name CheckTime
		//
		
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
		
		// Set before SaveData runs in the steps below.
		Database.Present_Scene_Name = "6_Cave_4";
		
		BackGround.transform.position = BackGround_Position;
		BackGround_2.transform.position = BackGround_Position_2;
		
		//
		// SAVE
		//
		
		SaveLoad.SaveData();
		
		//
		// Mix Item Prefabs
		//
		
		Inventory_Item_Check();
		
		//
		// Item Position Check
		//
		
		Initialize_Item_Positon();
		
		//
		// Initialize Game_Item : SoulGem_2 Collection, etc...
		//
		
		Initial_Game_Item();
	}
	
	/// <summary>
	/// Hides the gem when Database.Collect_2 was already set, so re-entering the scene does not
	/// show it again.
	/// </summary>
	public void Initial_Game_Item () {
		
		if(Database.Collect_2) {
			
			SoulGem_2.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Shows or hides each slot object from its flag. It runs after the bag opens, so slot
	/// visibility follows the flags rather than the recursive activation.
	/// </summary>
	public void Item_Active_Check () {
		
		for(int i = 0;i <= 4;i++) {
			
			if(!Game_Item_Active_Check[i]) {
				
				Game_Item[i].active = false;
				
			} else {
				
				Game_Item[i].active = true;
			}
		}
	}
	
	/// <summary>
	/// Clears any drag, then fixes slot home positions. Slot 0 is (90, 30-70 = -40, -6), slot 1
	/// (115, -25), slot 2 (140, -35), slot 3 (90, -70) and slot 4 (115, -55).
	/// </summary>
	public void Initialize_Item_Positon () {
		
		Drag_Item = false;
		
		Drag_Item_Code = string.Empty;
		
		Drag_Item_Num = 0;
		
		Game_Item_Position[0] = new Vector3((1.0f * 90.0f), ((1.0f * 30.0f) - 70.0f), -6.0f);
		
		Game_Item_Position[1] = new Vector3((1.0f * 115.0f), ((1.0f * 15.0f) - 40.0f), -6.0f);
		
		Game_Item_Position[2] = new Vector3((1.0f * 140.0f), ((1.0f * 25.0f) - 60.0f), -6.0f);
		
		Game_Item_Position[3] = new Vector3((1.0f * 90.0f), ((1.0f * 30.0f) - 100.0f), -6.0f);
		
		Game_Item_Position[4] = new Vector3((1.0f * 115.0f), ((1.0f * 15.0f) - 70.0f), -6.0f);
	}
	
	/// <summary>
	/// Copies the Database slot flags and names into the local arrays. Only active slots get a
	/// material; inactive slots keep whatever material they already had.
	/// </summary>
	public void Inventory_Item_Check () {
			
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
			
		//
		// Material Check
		//
		
		for(int i = 0;i <= 4;i++) {
				
			if(Game_Item_Active_Check[i]) {
					
				Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
			}
		}
	}
	
	/// <summary>
	/// Maps an item name to a material index; for example "Game_Item_Sword" returns index 5. Any
	/// unrecognised name, including an empty one, falls back to index 0.
	/// </summary>
	public Material Material_Change (string item_name) {
				
		if(item_name == "Game_Item_Stone") {
			
			Debug.Log("Change Material 0");
			
			return Game_Item_Material[0];
			
		} else if(item_name == "Game_Item_Apple") {
			
			Debug.Log("Change Material 1");
			
			return Game_Item_Material[1];
			
		} else if(item_name == "Game_Item_Trap") {
			
			Debug.Log("Change Material 2");
			
			return Game_Item_Material[2];
			
		} else if(item_name == "Game_Item_Shovel") {
			
			Debug.Log("Change Material 3");
			
			return Game_Item_Material[3];
			
		} else if(item_name == "Game_Item_RedBall") {
			
			Debug.Log("Change Material 4");
			
			return Game_Item_Material[4];
			
		} else if(item_name == "Game_Item_Sword") {
			
			Debug.Log("Change Material 5");
			
			return Game_Item_Material[5];
			
		} else if(item_name == "Game_Item_BlindPotion") {
			
			Debug.Log("Change Material 5");
			
			return Game_Item_Material[6];
			
		} else if(item_name == "Game_Item_FirstKey") {
			
			Debug.Log("Change Material 5");
			
			return Game_Item_Material[7];
			
		} else if(item_name == "Game_Item_SecondKey") {
			
			Debug.Log("Change Material 5");
			
			return Game_Item_Material[8];
			
		} else if(item_name == "Game_Item_ThirdKey") {
			
			Debug.Log("Change Material 5");
			
			return Game_Item_Material[9];
			
		} else {
			
			return Game_Item_Material[0];
		}
	}
	
	/// <summary>
	/// Puts every slot back home and restores layer 0, undoing the layer 2 set when a drag begins.
	/// </summary>
	public void Reset_Item_Position () {
		
		for(int i = 0;i <= 4;i++) {
			Game_Item[i].layer = 0;
			Game_Item[i].transform.position = Game_Item_Position[i];
		}
	}
	
	/// <summary>
	/// The ray handling runs first, then the game-over check.
	/// </summary>
	void Update () {
		
		Village_Camera_Ray();
		
		//
		// GameObject GameOver
		//
		
		if(Cave_1_CameraRay.GameOver_Check) {
			
			// Fires only once more than 2 seconds have passed since GameOver_Time. Clearing the
			// flag stops the fade request from repeating on later frames.
			if(Time.time - Cave_1_CameraRay.GameOver_Time > 2.0f) {
				
				Cave_1_CameraRay.GameOver_Check = false;
				
				StaticFadeInOut.Static_FadeInOut_Check = true;
				StaticFadeInOut.Load_Scene_Name = "GameOver";
			}
		}
	}
	
	public void Village_Camera_Ray () {
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		// Continuous hold, checked every frame the button is down. A drag in progress takes
		// priority over walking.
		if(Input.GetMouseButton(0)==true && Drag_Item == false) {
				
			if(Physics.Raycast(ray, out hit)) {
				
				//
				// Right_Arrow Touch
				//
				
				if(hit.collider.tag == "Right_Arrow" && Character_Object.active) {
					
					// On the first press the right arrow is lit. Switching from left to right
					// lights right and dims left. Further frames of the same hold change nothing.
					if(Arrow_Material_Check && Arrow_Right_Check == false) {
						
						Right_Arrow.renderer.material = Right_Arrow_On;
						Left_Arrow.renderer.material = Left_Arrow_Off;
						
						Arrow_Right_Check = true;
						
					} else if(!Arrow_Material_Check) {
						
						Right_Arrow.renderer.material = Right_Arrow_On;
						
						Arrow_Material_Check = true;
						Arrow_Right_Check = true;
					}
					
					// Next -> 6_Cave_5
					
					if(Character_Object.transform.position.x >= 0.0f) {
						
						if(BackGround.transform.position.x >= -220.0f) {
							
							BackGround.transform.position += new Vector3(-1.0f, 0.0f, 0.0f);
							BackGround_2.transform.position += new Vector3(-0.5f, 0.0f, 0.0f);
							
						} else if(Character_Object.transform.position.x <= 140.0f) {
							
							Character_Object.transform.position += new Vector3(1.0f, 0.0f, 0.0f);
							
						} else if(StaticFadeInOut.Static_FadeInOut_Check == false) {
							
							// Entry point in the next scene, on its left side at x=-140.
							Database.Character_Position = new Vector3((-1.0f * 140.0f), -15.0f, 0.0f);
							
							Database.Lusca_Sight_Left = false;
							
							StaticFadeInOut.Static_FadeInOut_Check = true;
							StaticFadeInOut.Load_Scene_Name = "6_Cave_5";
							
						}
						
					} else {
						
						Character_Object.transform.position += new Vector3(1.0f, 0.0f, 0.0f);
					}
					
					//
					// Animation Play
					//
					
					Character.Check_Input_ArrowTime = Time.time;
					
					// Check_Input_ArrowTime is stamped every frame, but the walk animation and
					// footstep object are started only when Animation_Right is not already set.
					if(Character.Animation_Right == false) {
						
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
				
				//
				// Left_Arrow Touch
				//
				
				else if(hit.collider.tag == "Left_Arrow" && Character_Object.active) {
					
					// Mirrors the right-arrow logic: lights the left arrow and dims the right one
					// only on a change.
					if(Arrow_Material_Check && Arrow_Right_Check) {
						
						Left_Arrow.renderer.material = Left_Arrow_On;
						Right_Arrow.renderer.material = Right_Arrow_Off;
						
						Arrow_Right_Check = false;
						
					} else if(!Arrow_Material_Check) {
						
						Left_Arrow.renderer.material = Left_Arrow_On;
						
						Arrow_Material_Check = true;
						Arrow_Right_Check = false;
					}
					
					// Next -> 6_Cave_3
					
					if(Character_Object.transform.position.x <= 0.0f) {
						
						if(BackGround.transform.position.x <= 220.0f) {
							
							BackGround.transform.position += new Vector3(1.0f, 0.0f, 0.0f);
							BackGround_2.transform.position += new Vector3(0.5f, 0.0f, 0.0f);
							
						} else if(Character_Object.transform.position.x >= -140.0f) {
							
							Character_Object.transform.position += new Vector3(-1.0f, 0.0f, 0.0f);
							
						} else if(StaticFadeInOut.Static_FadeInOut_Check == false) {
							
							Database.Character_Position = new Vector3((1.0f * 50.0f), -15.0f, 0.0f);
							
							Database.Lusca_Sight_Left = true;
							
							StaticFadeInOut.Static_FadeInOut_Check = true;
							StaticFadeInOut.Load_Scene_Name = "6_Cave_3";
							
						}
						
					} else {
						
						Character_Object.transform.position += new Vector3(-1.0f, 0.0f, 0.0f);
					}
					
					//
					// Animation Play
					//
					
					Character.Check_Input_ArrowTime = Time.time;
					
					if(Character.Animation_Left == false) {
						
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
					
				} else if(hit.collider.tag == "SoulGem_2") {
					
					// Marks the gem collected in Database, so Initial_Game_Item hides it on later
					// visits. It also clears Collection_Box.Initialize_Check.
					audio.PlayOneShot(Collection_Sound);
					
					Database.Collect_2 = true;
					
					SoulGem_2.SetActiveRecursively(false);
					
					// Collection_Box Deletion
					
					Collection_Box.Initialize_Check = false;
				}
			}
			
		} else {
			
			// Runs on any frame without a hold or during a drag, returning both arrows to their
			// off material.
			if(Arrow_Material_Check) {
				
				Arrow_Material_Check = false;
				Arrow_Right_Check = false;
				
				Left_Arrow.renderer.material = Left_Arrow_Off;
				Right_Arrow.renderer.material = Right_Arrow_Off;
			}
		}
		
		//
		// Get Item Check
		//
		
		if(Input.GetMouseButtonDown(0)) {
			
			// This check is true only on the press frame, and it runs after the hold block. A
			// press on an item therefore starts the drag only from the next frame's hold handling
			// onward.
			if(Physics.Raycast(ray, out hit)) {
				
				Get_Item(hit.collider.tag);
				
				Camera_Drag_Check_Item(hit.collider.tag);
			}
		}
		
		//
		// Item Drag
		//
		
		if(Drag_Item) {
			
			Item_Drag();
		}
		
		// On release any drag ends the same way: the miss sound plays and all slots return home,
		// whatever the ray hits. Drag_Item_Num is left as it was.
		if(Input.GetMouseButtonUp(0)) {
			
			if(Drag_Item) {
				
				if(Physics.Raycast(ray, out hit)) {
					
					audio.PlayOneShot(Missing_Sound);
					Reset_Item_Position();
					
				} else {
					
					audio.PlayOneShot(Missing_Sound);
					Reset_Item_Position();
					
				}
				
				Drag_Item = false;
				
				Drag_Item_Code = string.Empty;
			}
		}
	}
	
	//
	// hit.collider.tag Check Get Item
	//
	
	public void Get_Item (string collider_tag) {
		
	}
	
	//
	// Get_Item() -> Check Item Box Active
	//
	
	public void Get_Item_Box_Active_Check (int iNum) {
		
		// A slot is made visible only while the bag is open.
		if(Bag_Box.active) {
			
			Game_Item[iNum].active = true;
			
		}
	}
	
	//
	// Database Item Active -> True
	//
	
	public void Database_Inventory_Active (int iNum, string iName) {
		
		// Maps slot index 0..4 to Database slots 1..5. Any other index, including -1 from
		// Blank_Inventory_Num, changes nothing.
		if(iNum == 0) {
			
			Database.Inventory_Active_1 = true;
			Database.Inventory_Item_1 = iName;
			
		} else if(iNum == 1) {
			
			Database.Inventory_Active_2 = true;
			Database.Inventory_Item_2 = iName;
			
		} else if(iNum == 2) {
			
			Database.Inventory_Active_3 = true;
			Database.Inventory_Item_3 = iName;
			
		} else if(iNum == 3) {
			
			Database.Inventory_Active_4 = true;
			Database.Inventory_Item_4 = iName;
			
		} else if(iNum == 4) {
			
			Database.Inventory_Active_5 = true;
			Database.Inventory_Item_5 = iName;
		}
	}
	
	//
	// Database Item Active -> False
	//
	
	public void Database_Inventory_InActive (int iNum) {
		
		// Clears the matching Database slot flag and name. Any other index changes nothing.
		if(iNum == 0) {
			
			Database.Inventory_Active_1 = false;
			Database.Inventory_Item_1 = string.Empty;
			
		} else if(iNum == 1) {
			
			Database.Inventory_Active_2 = false;
			Database.Inventory_Item_2 = string.Empty;
			
		} else if(iNum == 2) {
			
			Database.Inventory_Active_3 = false;
			Database.Inventory_Item_3 = string.Empty;
			
		} else if(iNum == 3) {
			
			Database.Inventory_Active_4 = false;
			Database.Inventory_Item_4 = string.Empty;
			
		} else if(iNum == 4) {
			
			Database.Inventory_Active_5 = false;
			Database.Inventory_Item_5 = string.Empty;
		}
	}
	
	//
	// Check Blank of Inventory_Item
	//
	
	public int Blank_Inventory_Num () {
		
		// Returns the first slot whose local flag is false, or -1 when all five are filled. The
		// flags reflect Database only as of the last Inventory_Item_Check.
		for(int i = 0;i <= 4;i++) {
			
			if(!Game_Item_Active_Check[i]) {
				
				return i;
			}
		}
		
		Debug.Log("Full Inventory");
		
		return -1;
	}
	
	//
	// Camera_Ray_Drag -> Check_Item
	//
	
	public void Camera_Drag_Check_Item (string collider_tag) {
		
		Debug.Log(collider_tag);
		
		if(collider_tag == "Game_Bag_Button") {
			
			// The hat sound plays on every press. The bag's own active state decides whether it
			// opens or closes.
			audio.PlayOneShot(Hat_Sound);
			
			if(!Bag_Box.active) {
				
				// Animation Play	
				
				Bag_Button.animation.Play("Hat_Spin");
					
				// Active
				
				Bag_Box.SetActiveRecursively(true);
				
				Item_Active_Check();
				
			} else if(Bag_Box.active) {
				
				// Animation Play	
				
				Bag_Button.animation.Play("Hat_Spin_Back");
					
				// Active
				
				Bag_Box.SetActiveRecursively(false);
				
			}
		}
		
		if(collider_tag == "Game_Item_0") {
			
			// Layer 2 is Unity's Ignore Raycast layer, so while the item is dragged the mouse ray
			// passes through it. Reset_Item_Position restores layer 0.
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
	
	//
	// Item Drag Object
	//
	
	public void Item_Drag () {
		
		// Depth 3 places the item three units in front of the main camera, under the cursor.
		Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3.0f));
	}
}

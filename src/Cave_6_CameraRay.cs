/*
 * Drives the 6_Cave_6 scene from mouse input cast as rays through the main camera. Start records
 * the scene in Database, saves, copies the five inventory slots from Database into the parallel
 * Game_Item arrays and gives the occupied slots their materials. Each frame Update shows
 * Boss_Enter once after five seconds and runs Village_Camera_Ray. Two seconds after the shared
 * game-over flag in Cave_1_CameraRay is set, it starts a fade to the GameOver scene.
 * Village_Camera_Ray moves the camera or character while an arrow is held, toggles the bag, starts
 * and ends item drags, and lets a dragged sword cut boss beams.
 */
using UnityEngine;

public class Cave_6_CameraRay : MonoBehaviour {
	public GameObject Character_Object;
	public GameObject _iCam;
	public GameObject Bag_Button;
	public GameObject Bag_Box;
	public GameObject Boss_Enter;
	public GameObject Bim_Cut;
	public GameObject Character_Die;
	public GameObject Collection_Box_Object;

	public string Now_Game_Scene_Name = "";
	public GameObject Left_Arrow;
	public GameObject Right_Arrow;
	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	/// <summary>
	/// Arrow_Material_Check is true while one arrow shows its "On" material, and Arrow_Right_Check
	/// then says whether that arrow is the right one; both fall back to false when the button is
	/// released.
	/// </summary>
	public bool Arrow_Material_Check = false;
	public bool Arrow_Right_Check = false;
	
	public static float Limit_Time = 0;
	
	public Vector2 Drag_Check = new Vector2();
	/// <summary>
	/// Drag state set by Camera_Drag_Check_Item: Drag_Item_Num is the slot index 0..4 being dragged
	/// and Drag_Item_Code is the item name from that slot, which is compared against
	/// "Game_Item_Sword" while dragging.
	/// </summary>
	public bool Drag_Item = false;
	public string Drag_Item_Code = "";
	public int Drag_Item_Num = 0;
	
	/// <summary>
	/// Start_Time and First_Check together make Boss_Enter appear exactly once, on the first frame
	/// more than 5 seconds after Start.
	/// </summary>
	public float Start_Time = 0.0f;
	public bool First_Check = false;
	
	public AudioClip Button_On_Sound;
	public AudioClip Button_Off_Sound;
	public AudioClip Slash_Sound;
	public AudioClip Item_Sound;
	public AudioClip Missing_Sound;
	public AudioClip Collection_Sound;
	public AudioClip Hat_Sound;
	
	public GameObject Foot_Sound;
	public _GameSaveLoad SaveLoad;
	
	/// <summary>
	/// Indexed 0..9 by Material_Change, one material per known item name.
	/// </summary>
	public	Material[] Game_Item_Material = new Material[10];
	
	/// <summary>
	/// Parallel arrays indexed by inventory slot 0..4: item name, scene object, home position and
	/// whether the slot holds an item.
	/// </summary>
	public	string[] Game_Item_Name = new string[5];
	public 	GameObject[] Game_Item = new GameObject[5];
	public	Vector3[] Game_Item_Position = new Vector3[5];
	public	bool[] Game_Item_Active_Check = new bool[5];
 void Start () {
		// Start_Time is taken first so the five-second boss delay counts from scene start;
		// Present_Scene_Name is set before SaveData so the new name is already in Database when
		// saving runs.
		Start_Time = Time.time;
		First_Check = false;
		
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
		Database.Present_Scene_Name = "6_Cave_6";
		SaveLoad.SaveData();
		
		Inventory_Item_Check();
		Initialize_Item_Positon();
		
		Initial_Game_Item();
	}
 	public void Initial_Game_Item() {
	}
	/// <summary>
	/// Shows only the slot objects whose slot is occupied and hides the rest; it is called when the
	/// bag opens.
	/// </summary>
	public void Item_Active_Check() {
		for(int i=0; i<=4; i++) {
			if(!Game_Item_Active_Check[i]) {
				Game_Item[i].active = false;
			} else {
				Game_Item[i].active = true;
			}
		}
	}
	/// <summary>
	/// Clears any drag and lays out slot positions relative to the camera at z -6. For example,
	/// with the camera at x 0, slot 0 is at (90, -40) and slot 4 at (115, -55). Reset_Item_Position
	/// computes the same x and y itself at z -7 rather than reading this array.
	/// </summary>
	public void Initialize_Item_Positon() {
		Drag_Item = false;
		Drag_Item_Code = "";
		Drag_Item_Num = 0;
		
		Collection_Box_Object.transform.position = new Vector3(_iCam.transform.position.x, 0.0f, 0.0f);
		
		Game_Item_Position[0] = new Vector3(_iCam.transform.position.x + 80.0f + 10.0f, -40.0f, -6.0f);
		Game_Item_Position[1] = new Vector3(_iCam.transform.position.x + 80.0f + 35.0f, -25.0f, -6.0f);
		Game_Item_Position[2] = new Vector3(_iCam.transform.position.x + 80.0f + 60.0f, -35.0f, -6.0f);
		Game_Item_Position[3] = new Vector3(_iCam.transform.position.x + 80.0f + 10.0f, -70.0f, -6.0f);
		Game_Item_Position[4] = new Vector3(_iCam.transform.position.x + 80.0f + 35.0f, -55.0f, -6.0f);
	}
	/// <summary>
	/// Only occupied slots get a material here; empty slots keep whatever material their object
	/// already has.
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
	/// Maps an item name to a material index; any name not listed, including an empty one, falls
	/// back to index 0, the same material as the stone.
	/// </summary>
	public  Material Material_Change(string item_name) {
		if(item_name =="Game_Item_Stone") {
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
	/// Layer 0 undoes the layer 2 set when a drag starts, so the items can be hit by raycasts
	/// again, and every slot object is moved back to its camera-relative home.
	/// </summary>
	public void Reset_Item_Position() {
		Game_Item[0].layer = 0;
		Game_Item[1].layer = 0;
		Game_Item[2].layer = 0;
		Game_Item[3].layer = 0;
		Game_Item[4].layer = 0;

		Game_Item[0].transform.position = new Vector3(_iCam.transform.position.x + 80.0f + 10.0f, -40.0f, -7.0f);
		Game_Item[1].transform.position = new Vector3(_iCam.transform.position.x + 80.0f + 35.0f, -25.0f, -7.0f);
		Game_Item[2].transform.position  = new Vector3(_iCam.transform.position.x + 80.0f + 60.0f, -35.0f, -7.0f);
		Game_Item[3].transform.position  = new Vector3(_iCam.transform.position.x + 80.0f + 10.0f, -70.0f, -7.0f);
		Game_Item[4].transform.position  = new Vector3(_iCam.transform.position.x + 80.0f + 35.0f, -55.0f, -7.0f);
	}
	
	void Update () {
		// The First_Check guard keeps the boss from being reactivated on every later frame.
		if(First_Check == false && Time.time - Start_Time > 5.0f) {
			Boss_Enter.SetActiveRecursively(true);
			First_Check = true;
		}	
		Village_Camera_Ray();
		
		// Clearing the flag before requesting the fade makes this fire once per game over; the
		// 2-second wait gives the death object time on screen.
		if(Cave_1_CameraRay.GameOver_Check && Time.time - Cave_1_CameraRay.GameOver_Time > 2.0f) {
			Cave_1_CameraRay.GameOver_Check = false;
			StaticFadeInOut.Static_FadeInOut_Check = true;
			StaticFadeInOut.Load_Scene_Name = "GameOver";
		}
	}
	/// <summary>
	/// Order matters each frame: arrow movement is handled first, then a new click may start a
	/// drag, the active drag is updated, and a release ends it.
	/// </summary>
	public void Village_Camera_Ray() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		
		// Arrows respond only while the button is held and no item is being dragged; otherwise the
		// else branch turns both arrow highlights off.
		if(Input.GetMouseButton(0)  && !Drag_Item) {
			if(Physics.Raycast(ray, out hit)) {	
				if(hit.collider.tag == "Right_Arrow" && Character_Object.active) {
					// Swaps the highlight when the left arrow was lit, or lights the right arrow
					// when neither was; if the right arrow is already lit nothing changes.
					if(Arrow_Material_Check  && Arrow_Right_Check == false) {
						Right_Arrow.renderer.material = Right_Arrow_On;
						Left_Arrow.renderer.material = Left_Arrow_Off;
						Arrow_Right_Check = true;
					} else if (Arrow_Material_Check == false) {
						Right_Arrow.renderer.material = Right_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = true;
					}
					
					// Moving right is fatal while the camera is right of -35 and the boss is
					// alive. For example, with the camera at -30 the character is swapped for
					// Character_Die at its x and y -15, and the game-over timer starts.
					if(_iCam.transform.position.x > -35.0f && !Boss_Stand.Boss_Die) {
						Character_Die.transform.position = new Vector3(Character_Object.transform.position.x, -15.0f,Character_Die.transform.position.z);
						Character_Object.active = false;
						Character_Die.active = true;
						
						Cave_1_CameraRay.GameOver_Time = Time.time;
						Cave_1_CameraRay.GameOver_Check = true;
					} else {
						// Rightward movement of 1 unit per frame: while the character is right of
						// -80, the camera scrolls until x 80 and then the character walks up to x
						// 220. At or left of -80, the character walks on its own first.
						if(Character_Object.transform.position.x > -80) {
							if(_iCam.transform.position.x < 80.0f) {
								_iCam.transform.position += new Vector3(1, 0, 0);
							} else {
								if(Character_Object.transform.position.x <= 220.0f) {
									Character_Object.transform.position += new Vector3(1, 0, 0);
								}
							}
						} else {
							Character_Object.transform.position += new Vector3(1, 0, 0);
						}
					}
					
					// These shared Character flags record the last arrow input; the
					// Animation_Right guard starts the "Right" animation and footsteps only once
					// per press rather than every frame.
					Character.Check_Input_ArrowTime = Time.time;
					if(Character.Animation_Right == false) {
						Character.Animation_Right = true;
						Character_Object.animation.Play("Right");
						Foot_Sound.active = true;
					}
					if(Character.Not_Input_Arrow == true)
						Character.Not_Input_Arrow = false;
					if(Character.Animation_Left == true)
						Character.Animation_Left = false;
					
				} else if (hit.collider.tag == "Left_Arrow" && Character_Object.active) {
					// Mirror of the right-arrow highlight logic: swap from right to left, or light
					// the left arrow when neither was lit.
					if(Arrow_Material_Check && Arrow_Right_Check) {
						Left_Arrow.renderer.material = Left_Arrow_On;
						Right_Arrow.renderer.material = Right_Arrow_Off;
						Arrow_Right_Check = false;
					} else if(Arrow_Material_Check == false) {
						Left_Arrow.renderer.material = Left_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = false;
					}
					
					// Mirror of rightward movement without the death check: left of x 80 the
					// camera scrolls to -80 and then the character walks down to -220; at or right
					// of 80 the character walks on its own first.
					if(Character_Object.transform.position.x < 80.0f ) {
						if(_iCam.transform.position.x > -80) {
							_iCam.transform.position += new Vector3(-1, 0, 0);
						} else {
							if(Character_Object.transform.position.x > -220.0f) {
								Character_Object.transform.position += new Vector3(-1, 0, 0);
							}
						}
					} else {
							Character_Object.transform.position += new Vector3(-1, 0, 0);
					}
					Character.Check_Input_ArrowTime = Time.time;
					if(Character.Animation_Left == false) {
						Character.Animation_Left = true;
						Character_Object.animation.Play("Left");
						Foot_Sound.active = true;
					}
					if(Character.Not_Input_Arrow == true)
						Character.Not_Input_Arrow = false;
					if(Character.Animation_Right == true)
						Character.Animation_Right = false;
				}
			}
		} else {
			if(Arrow_Material_Check) {
				Arrow_Material_Check = false;
				Arrow_Right_Check = false;
				Left_Arrow.renderer.material = Left_Arrow_Off;
				Right_Arrow.renderer.material = Right_Arrow_Off;
			}
		}

		
		// Only the frame the button goes down counts as a click; the tag of the hit collider goes
		// to both handlers.
		if(Input.GetMouseButtonDown(0)) {
			if(Physics.Raycast(ray, out hit)) {	
				Get_Item(hit.collider.tag);
				Camera_Drag_Check_Item(hit.collider.tag);
			}
		}
		// While dragging, the item follows the pointer. Because Camera_Drag_Check_Item put it on
		// layer 2, Unity's Ignore Raycast layer, the ray passes through it to whatever lies
		// beneath, such as a boss beam.
		if(Drag_Item) {
			Item_Drag();
			if(Physics.Raycast(ray, out hit)) {	
				if(hit.collider.tag =="6_6_Boss_Bim" && Drag_Item_Code =="Game_Item_Sword") {
					audio.PlayOneShot(Slash_Sound);
					// The template is moved to the beam first so that the instance, which copies
					// its position, appears there; the effect is removed after 0.3 seconds and the
					// beam object is destroyed.
					Bim_Cut.transform.position = hit.collider.transform.position;
					GameObject bim_cut = Instantiate(Bim_Cut) as GameObject;
					bim_cut.animation.Play("Bim_Cut");
					Destroy(bim_cut, 0.3f);
					Destroy(hit.collider.gameObject);
				}
			}
		}

		// Releasing the button ends any drag: the miss sound plays and all items return home
		// whether or not the ray hits anything.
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
				Drag_Item_Code = "";
			}
		}
	}
	public void Get_Item(string collider_tag) {
	}
	/// <summary>
	/// A slot object is shown only while the bag box is open.
	/// </summary>
	public void Get_Item_Box_Active_Check(int iNum) {
		if(Bag_Box.active) {
			Game_Item[iNum].active = true;
		}
	}
	/// <summary>
	/// Writes slot iNum (0..4) as occupied with item iName into Database; any other index changes
	/// nothing.
	/// </summary>
	public void Database_Inventory_Active(int iNum, string iName) {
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
	/// <summary>
	/// Clears slot iNum (0..4) in Database; other indices are ignored.
	/// </summary>
	public void Database_Inventory_InActive(int iNum) {
		if(iNum == 0) {
				Database.Inventory_Active_1 = false;
				Database.Inventory_Item_1 = "";
		} else if(iNum == 1) {
				Database.Inventory_Active_2 = false;
				Database.Inventory_Item_2 = "";
		} else if(iNum == 2) {
				Database.Inventory_Active_3 = false;
				Database.Inventory_Item_3 = "";
		} else if(iNum == 3) {
				Database.Inventory_Active_4 = false;
				Database.Inventory_Item_4 = "";
		} else if(iNum == 4) {
				Database.Inventory_Active_5 = false;
				Database.Inventory_Item_5 = "";
		}
	}
	
	/// <summary>
	/// Returns the first empty slot index, for example 2 when slots 0 and 1 are full, or -1 when
	/// all five are occupied.
	/// </summary>
	public int Blank_Inventory_Num() {
		for(int i=0; i<=4; i++) {
			if(!Game_Item_Active_Check[i]) {
				return i;
			}
		}
		Debug.Log("Full Inventory");
		return -1;
	}
	

	
	/// <summary>
	/// The bag button plays its sound on every click and toggles the box, refreshing slot
	/// visibility when it opens. A click on a slot tag starts a drag of that slot.
	/// </summary>
	public void Camera_Drag_Check_Item(string collider_tag) {
		if(collider_tag == "Game_Bag_Button") {
			audio.PlayOneShot(Hat_Sound);
			if(Bag_Box.active == false) {
				Bag_Button.animation.Play("Hat_Spin");
				Bag_Box.SetActiveRecursively(true);
				Item_Active_Check();
			}else if(Bag_Box.active == true) {
				Bag_Button.animation.Play("Hat_Spin_Back");
				Bag_Box.SetActiveRecursively(false);
			}
		}
		if(collider_tag =="Game_Item_0") {
			// Layer 2 keeps the dragged item from blocking the rays used during the drag.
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
		// A depth of 3 places the item 3 units in front of the camera under the pointer.
		Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3));
	}
}

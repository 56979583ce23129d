/*
 * Runs one side-scrolling scene: on start it names the scene in Database, saves, copies the five
 * inventory slots from Database into local arrays, sets the item home positions and hides the
 * gatekeeper if it was already removed. Every frame one mouse ray drives walking by holding an
 * arrow, crossing to a neighbouring scene past x ±140, opening the bag and dragging an item. The
 * drag state (Drag_Item, Drag_Item_Num, Drag_Item_Code) is set on mouse-down, moves the item while
 * held and is resolved on mouse-up. Dropping an apple on the gatekeeper removes it and clears that
 * slot here and in Database.
 */
using UnityEngine;

public class Forest_3_CameraRay : MonoBehaviour {
	
	public GameObject Character_Object;
	
	public GameObject Bag_Button;
	public GameObject Bag_Box;
	
	public GameObject GateKeeper_Object;
	public GameObject GateKeeper_Remove;
	
	public GameObject Balloon_Object;
	/// <summary>
	/// Latch for the balloon: once true, Update never shows or hides the balloon again.
	/// </summary>
	public bool Balloon_InActive;
	
	public GameObject Left_Arrow;
	public GameObject Right_Arrow;
	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	/// <summary>
	/// True while one arrow is lit; Arrow_Right_Check then tells which one, so materials are
	/// swapped only when the held arrow changes.
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;
	
	public Vector2 Drag_Check;
	public bool Drag_Item;
	/// <summary>
	/// Indexes 0 to 9 follow the name order in Material_Change; index 0 is also the fallback for
	/// unknown names.
	/// </summary>
	public Material[] Game_Item_Material = new Material[10];
	
	/// <summary>
	/// The next four arrays are parallel, indexed by slot 0 to 4, which maps to
	/// Database.Inventory_*_1 to _5.
	/// </summary>
	public string[] Game_Item_Name = new string[5];
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
	public bool[] Game_Item_Active_Check = new bool[5];
	/// <summary>
	/// Drag state: the dragged item's name and slot, valid only while Drag_Item is true.
	/// </summary>
	public string Drag_Item_Code;
	public int Drag_Item_Num;
	
	public AudioClip Button_Sound;
	public AudioClip Item_Sound;
	public AudioClip Missing_Sound;
	public AudioClip Cut_Sound;
	public AudioClip Collection_Sound;
	public AudioClip Hat_Sound;
	public GameObject Foot_Sound;
	
	public string Now_Game_Scene_Name;
	public _GameSaveLoad SaveLoad;
	
	// Use this for initialization
	void Start () {
		
		Debug.Log ("Active5 : " + Database.Inventory_Active_5);
		
		Database.Present_Scene_Name = "5_Forest_3";
		
		// Runs after Present_Scene_Name is set, so the save holds this scene.
		SaveLoad.SaveData ();
		
		Inventory_Item_Check ();
		
		Initialize_Item_Positon ();
		
		Initial_Game_Item ();
		
	}
	
	public void Initial_Game_Item()
	{
		// On re-entering the scene after the apple was given, the gatekeeper stays hidden.
		if(Database.Remove_Trap_GateKeeper)
		{
			GateKeeper_Object.active = false;
		}
	}
	
	
	/// <summary>
	/// Mirrors each slot flag onto its item object, so only occupied slots show when the bag opens.
	/// </summary>
	public void Item_Active_Check()
	{
		for(int i = 0; i <= 4; i++)
		{
			if(Game_Item_Active_Check[i] == false)
			{
				Game_Item[i].active = false;
			}
			else
			{
				Game_Item[i].active = true;
			}
		}
	}
	
	/// <summary>
	/// Also clears the drag state; the positions are the homes Reset_Item_Position returns items
	/// to, one per slot.
	/// </summary>
	public void Initialize_Item_Positon()
	{
		Drag_Item = false;
		Drag_Item_Code = string.Empty;
		Drag_Item_Num = 0;
		
		Game_Item_Position[0] = new Vector3(90, -40, -6);
		Game_Item_Position[1] = new Vector3(115, -25, -6);
		Game_Item_Position[2] = new Vector3(140, -35, -6);
		Game_Item_Position[3] = new Vector3(90, -70, -6);
		Game_Item_Position[4] = new Vector3(115, -55, -6);
	}
	
	public void Inventory_Item_Check()
	{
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
		
		// Only occupied slots get a material; empty ones keep whatever they had and are hidden by
		// Item_Active_Check.
		for(int i = 0; i <= 4; i ++)
		{
			if(Game_Item_Active_Check[i] == true)
			{
				Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
			}
		}
	}
	
	public Material Material_Change(string item_name)
	{
		if(item_name == "Game_Item_Stone")
		{
			Debug.Log("Change Material 0");
			return Game_Item_Material[0];
			
		}
		else if(item_name == "Game_Item_Apple")
		{
			Debug.Log("Change Material 1");
			return Game_Item_Material[1];
		}
		else if(item_name == "Game_Item_Trap")
		{
			Debug.Log("Change Material 2");
			return Game_Item_Material[2];
		}
		else if(item_name == "Game_Item_Shovel")
		{
			Debug.Log("Change Material 3");
			return Game_Item_Material[3];
		}
		else if(item_name == "Game_Item_RedBall")
		{
			Debug.Log("Change Material 4");
			return Game_Item_Material [4];
		}
		else if(item_name == "Game_Item_Sword")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material [5];
		}
		else if(item_name == "Game_Item_BlindPotion")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material [6];
		}
		else if(item_name == "Game_Item_FirstKey")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material [7];
		}
		else if(item_name == "Game_Item_SecondKey")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material [8];
		}
		else if(item_name == "Game_Item_ThirdKey")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material [9];
		}
		
		// Any other name, including an empty one, falls through to material 0.
		return Game_Item_Material [0];
		
	}
	
	public void Reset_Item_Position()
	{
		for(int i = 0; i <= 4; i++)
		{
			// Layer 0 undoes the layer 2 set when the drag began, so items can be hit by rays
			// again.
			Game_Item[i].layer = 0;
			Game_Item[i].transform.position = Game_Item_Position[i];
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		Village_Camera_Ray ();
		
		// While the gatekeeper stands, the balloon appears when Fucky.Apple_Active turns true and
		// hides again when it turns false. Once the character is hidden or the gatekeeper is gone,
		// it is hidden for good via the latch.
		if(Balloon_InActive == false)
		{
			if(Balloon_Object.active == false)
			{
				if(Database.Remove_Trap_GateKeeper == false)
				{
					if(Fucky.Apple_Active == true)
					{
						Balloon_Object.active = true;
						Balloon_Object.animation.Play ("Balloon_Animation");
					}
				}
			}
			else if(Character_Object.active == false || Database.Remove_Trap_GateKeeper == true)
			{
				Balloon_InActive = true;
				Balloon_Object.SetActiveRecursively(false);
			}
			else if(Fucky.Apple_Active == false)
			{
				Balloon_Object.SetActiveRecursively(false);
			}
		}
	}
	
	public void Village_Camera_Ray()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		// Walking only happens while the button is held and no item is being dragged; otherwise
		// the else branch turns both arrows off once.
		if(Input.GetMouseButton (0) && Drag_Item == false)
		{
			if(Physics.Raycast(ray , out hit))
			{
				if(Character_Object.active == true)
				{
					if(hit.collider.tag == "Right_Arrow")
					{
						// On the first frame of a hold only the hit arrow is lit; sliding onto the
						// other arrow while held swaps both materials.
						if(Arrow_Material_Check == true)
						{
							if(Arrow_Right_Check == false)
							{
								Right_Arrow.renderer.material = Right_Arrow_On;
								Left_Arrow.renderer.material = Left_Arrow_Off;
								Arrow_Right_Check = true;
							}
						}
						else
						{
							Right_Arrow.renderer.material = Right_Arrow_On;
							Arrow_Material_Check = true;
							Arrow_Right_Check = true;
						}
						
						// Moves 1 unit per frame. Past x 140 it asks for a fade to 5_Forest_4 with
						// the character placed at x -140 on the far side; the fade flag keeps this
						// request from repeating each frame.
						if(Character_Object.transform.position.x <= 140)
						{
							Character_Object.transform.position += new Vector3(1, 0, 0);
						}
						else
						{
							if(StaticFadeInOut.Static_FadeInOut_Check == false)
							{
								Database.Character_Position = new Vector3(-140, -15, 0);
								Database.Lusca_Sight_Left = false;
								StaticFadeInOut.Static_FadeInOut_Check = true;
								StaticFadeInOut.Load_Scene_Name = "5_Forest_4";
							}
						}

						
						Character.Check_Input_ArrowTime = Time.time;
						
						// The walk animation and footsteps start only when the direction changes,
						// so holding does not restart them every frame.
						if(Character.Animation_Right == false)
						{
							Character.Animation_Right = true;
							Character_Object.animation.Play("Right");
							Foot_Sound.active = true;
						}
						
						if(Character.Not_Input_Arrow == true)
						{
							Character.Not_Input_Arrow = false;
						}
						if(Character.Animation_Left == true)
						{
							Character.Animation_Left = false;
						}
						
						
					}
					else if(hit.collider.tag == "Left_Arrow")
					{
						if(Arrow_Material_Check == true)
						{
							if(Arrow_Right_Check == true)
							{
								Left_Arrow.renderer.material = Left_Arrow_On;
								Right_Arrow.renderer.material = Right_Arrow_Off;
								Arrow_Right_Check = false;
							}
						}
						else
						{
							Left_Arrow.renderer.material = Left_Arrow_On;
							Arrow_Material_Check = true;
							Arrow_Right_Check = false;
						}
						
						// Mirror of the right arrow: past x -140 it fades to 5_Forest_2 and places
						// the character at x 140.
						if(Character_Object.transform.position.x >= -140)
						{
							Character_Object.transform.position += new Vector3(-1, 0, 0);
						}
						else
						{
							if(StaticFadeInOut.Static_FadeInOut_Check == false)
							{
								Database.Character_Position = new Vector3(140, -15, 0);
								Database.Lusca_Sight_Left = true;
								StaticFadeInOut.Static_FadeInOut_Check = true;
								StaticFadeInOut.Load_Scene_Name = "5_Forest_2";
							}
						}
						
						Character.Check_Input_ArrowTime = Time.time;
						
						if(Character.Animation_Left == false)
						{
							Character.Animation_Left = true;
							Character_Object.animation.Play("Left");
							Foot_Sound.active = true;
						}
						
						if(Character.Not_Input_Arrow == true)
						{
							Character.Not_Input_Arrow = false;
						}
						if(Character.Animation_Right == true)
						{
							Character.Animation_Right = false;
						}
					}
				}
			}
		}
		else
		{
			if(Arrow_Material_Check == true)
			{
				Arrow_Material_Check = false;
				Arrow_Right_Check = false;
				Left_Arrow.renderer.material = Left_Arrow_Off;
				Right_Arrow.renderer.material = Right_Arrow_Off;
			}
		}
		
		// Mouse-down is checked after the walking block, so a drag that starts here makes
		// Item_Drag run in the same frame.
		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(ray, out hit))
			{
				Get_Item(hit.collider.tag);
				Camera_Drag_Check_Item(hit.collider.tag);
			}
		}
		
		if(Drag_Item == true)
		{
			Item_Drag();
		}
		
		// The dragged item sits on layer 2, which Unity raycasts ignore, so this ray hits whatever
		// lies under the item.
		if(Input.GetMouseButtonUp(0))
		{
			
			if(Drag_Item == true)
			{
				if(Physics.Raycast(ray , out hit))
				{
					if(hit.collider.tag == "5_3_GateKeeper")
					{
						// Only an apple works, and only while Fucky.Apple_Active is true; any
						// other drop plays Missing_Sound.
						if(Drag_Item_Code == "Game_Item_Apple")
						{
							if(Fucky.Apple_Active == true)
							{
								audio.PlayOneShot(Button_Sound);
								
								// The replacement appears 105 units right of the gatekeeper and
								// takes its place on screen.
								GateKeeper_Remove.transform.position = new Vector3(GateKeeper_Object.transform.position.x + 105, 10, -5.9f);
								GateKeeper_Remove.active = true;
								hit.collider.gameObject.active = false;
								
								// The slot is emptied in the local arrays and in Database, so the
								// apple stays gone after a reload.
								Game_Item[Drag_Item_Num].active = false;
								Game_Item_Active_Check[Drag_Item_Num] = false;
								
								Game_Item_Name[Drag_Item_Num] = string.Empty;
								
								Database_Inventory_InActive(Drag_Item_Num);
								
								// This flag also ends the balloon in Update and hides the
								// gatekeeper in Initial_Game_Item on later visits.
								Database.Remove_Trap_GateKeeper = true;
								
							}
							else
							{
								audio.PlayOneShot(Missing_Sound);
							}
						}
						else
						{
							audio.PlayOneShot(Missing_Sound);
						}
						// Every drop path ends by sending all five items home and restoring their
						// layers.
						Reset_Item_Position();
						
					}
					else
					{
						audio.PlayOneShot(Missing_Sound);
						Reset_Item_Position();
					}
				}
				else
				{
					audio.PlayOneShot(Missing_Sound);
					Reset_Item_Position();
				}
				
				// Drag_Item_Num is left as is; it is read only while Drag_Item is true.
				Drag_Item = false;
				Drag_Item_Code = string.Empty;
			}
			
		}
		
	}
	
	public void Get_Item(string collider_tag)
	{
		
	}
	
	public void Get_Item_Box_Active_Check(int iNum)
	{
		// The slot object is shown only while the bag is open.
		if(Bag_Box.active == true)
		{
			
			Game_Item[iNum].active = true;
			
		}
	}
	
	public void Database_Inventory_Active(int iNum, string iName)
	{
		// Maps slot 0 to 4 onto Database slots 1 to 5; any other number changes nothing.
		if(iNum == 0)
		{
			Database.Inventory_Active_1 = true;
			Database.Inventory_Item_1 = iName;
		}
		else if(iNum == 1)
		{
			Database.Inventory_Active_2 = true;
			Database.Inventory_Item_2 = iName;
		}
		else if(iNum == 2)
		{
			Database.Inventory_Active_3 = true;
			Database.Inventory_Item_3 = iName;
		}
		else if(iNum == 3)
		{
			Database.Inventory_Active_4 = true;
			Database.Inventory_Item_4 = iName;
		}
		else if(iNum == 4)
		{
			Database.Inventory_Active_5 = true;
			Database.Inventory_Item_5 = iName;
		}
	}
	
	public void Database_Inventory_InActive(int iNum)
	{
		// Same mapping as Database_Inventory_Active; the slot is marked empty and its name
		// cleared.
		if(iNum == 0)
		{
			Database.Inventory_Active_1 = false;
			Database.Inventory_Item_1 = string.Empty;
		}
		else if(iNum == 1)
		{
			Database.Inventory_Active_2 = false;
			Database.Inventory_Item_2 = string.Empty;
		}
		else if(iNum == 2)
		{
			Database.Inventory_Active_3 = false;
			Database.Inventory_Item_3 = string.Empty;
		}
		else if(iNum == 3)
		{
			Database.Inventory_Active_4 = false;
			Database.Inventory_Item_4 = string.Empty;
		}
		else if(iNum == 4)
		{
			Database.Inventory_Active_5 = false;
			Database.Inventory_Item_5 = string.Empty;
		}
	}
	
	public int Blank_Inventory_Num()
	{
		
		// Returns the lowest empty slot, or -1 when all five are full; for flags true, true,
		// false, true, false it returns 2.
		for(int i = 0; i <= 4; i++)
		{
			if(Game_Item_Active_Check[i] == false)
			{
				return i;
			}
		}
		
		Debug.Log("Full Inventory");
		return -1;
		
	}
	
	public void Camera_Drag_Check_Item(string collider_tag)
	{
		Debug.Log(collider_tag);
		
		if(collider_tag == "Game_Bag_Button")
		{
			// Each click toggles the bag; opening it refreshes which items are visible.
			if(Bag_Box.active == false)
			{
				audio.PlayOneShot(Hat_Sound);
				
				Bag_Button.animation.Play ("Hat_Spin");
				Bag_Box.SetActiveRecursively(true);
				
				Item_Active_Check();
			}
			else if(Bag_Box.active == true)
			{
				audio.PlayOneShot(Hat_Sound);
				
				Bag_Button.animation.Play ("Hat_Spin_Back");
				Bag_Box.SetActiveRecursively(false);
			}
		}
		
		if(collider_tag == "Game_Item_0")
		{
			// Layer 2 is Unity's Ignore Raycast layer, so the mouse-up ray passes through the
			// dragged item.
			Game_Item[0].layer = 2;
			
			Drag_Item = true;
			Drag_Item_Num = 0;
			Drag_Item_Code = Game_Item_Name[0];
		}
		
		if(collider_tag == "Game_Item_1")
		{
			Game_Item[1].layer = 2;
			
			Drag_Item = true;
			Drag_Item_Num = 1;
			Drag_Item_Code = Game_Item_Name[1];
		}
		if(collider_tag == "Game_Item_2")
		{
			Game_Item[2].layer = 2;
			
			Drag_Item = true;
			Drag_Item_Num = 2;
			Drag_Item_Code = Game_Item_Name[2];
		}
		if(collider_tag == "Game_Item_3")
		{
			Game_Item[3].layer = 2;
			
			Drag_Item = true;
			Drag_Item_Num = 3;
			Drag_Item_Code = Game_Item_Name[3];
		}
		if(collider_tag == "Game_Item_4")
		{
			Game_Item[4].layer = 2;

			Drag_Item = true;
			Drag_Item_Num = 4;
			Drag_Item_Code = Game_Item_Name[4];
		}

	}

	public void Item_Drag()
	{
		
		// z 3 is the distance in front of the camera, so the item follows the pointer at a fixed
		// depth.
		Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3f));

	}
	
}

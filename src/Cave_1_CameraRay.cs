/*
 * Runs the first cave scene from pointer input, casting a ray from the main camera every frame. A
 * held press on an arrow scrolls the two background layers or walks the character, and walking off
 * the right edge fades to the purchase scene or the next cave. A fresh press on the hat toggles
 * the bag, and a press on a slot starts a drag. Dragging the sword across a cane cuts it and
 * records that in Database, so Initial_Game_Item hides that cane on later visits. Start must load
 * Database into the slot arrays before anything reads them, and the static game-over fields are
 * set by Collision_Stone and polled in Update.
 */
using UnityEngine;

public class Cave_1_CameraRay : MonoBehaviour
{
	public GameObject Character_Object;
	public GameObject BackGround, BackGround_2;
	
	public GameObject Bag_Button, Bag_Box;
	public string Now_Game_Scene_Name;
	
	//Arrow Object
	public GameObject Left_Arrow,Right_Arrow;
	public GameObject Cut_Cane;
	public AudioClip Sword_Sound;
	public GameObject Cane_1, Cane_2, Cane_3;
	
	//Arrow Material
	public Material Left_Arrow_On, Left_Arrow_Off;
	public Material Right_Arrow_On, Right_Arrow_Off;
	//Arrow Override
	public bool Arrow_Material_Check = false;
	public bool Arrow_Right_Check = false;
	
	//Game_Over_Time
	public static float GameOver_Time;
	public static bool GameOver_Check;
	
	//Drag__
	public Vector2 Drag_Check;
	/// <summary>
	/// While Drag_Item is true, arrow movement is skipped. Drag_Item_Num indexes Game_Item and
	/// Drag_Item_Code holds that slot's item name.
	/// </summary>
	public bool Drag_Item = false;
	public string Drag_Item_Code;
	public int Drag_Item_Num = 0;
	
	/// <summary>
	/// Indexes 0 to 9 match the names tested in Material_Change, and index 0 is also its fallback.
	/// </summary>
	public Material[] Game_Item_Material = new Material[10];
	/// <summary>
	/// These four arrays are parallel: index i is inventory slot i+1 in Database
	/// (Inventory_Active_1 to _5, Inventory_Item_1 to _5).
	/// </summary>
	public string[] Game_Item_Name = new string[5];
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
	public bool[] Game_Item_Active_Check = new bool[5];
	
	
	public AudioClip Button_Off_Sound,Item_Sound, Missing_Sound, Collection_Sound;
	public AudioClip Hat_Sound;
	public GameObject Foot_Sound;
	
	public _GameSaveLoad SaveLoad;
	
	
	/// <summary>
	/// Present_Scene_Name is set before SaveData runs, so the save sees this scene. The slot arrays
	/// are filled before the home positions and canes are set up.
	/// </summary>
	void Start ()
	{
		GameOver_Check = false;
		
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
		Database.Present_Scene_Name = "6_Cave_1";
		SaveLoad.SaveData();
		Inventory_Item_Check();
		Initialize_Item_Positon();
		Initial_Game_Item();
	}
	
	/// <summary>
	/// Each cane whose removal flag Cane_Check already set stays hidden when the scene loads again.
	/// </summary>
	public void Initial_Game_Item()
	{
		if(Database.Remove_Trap_Cane_1)
		{
			Cane_1.SetActiveRecursively(false);	
		}
		if(Database.Remove_Trap_Cane_2)
		{
			Cane_2.SetActiveRecursively(false);	
		}
		if(Database.Remove_Trap_Cane_3)
		{
			Cane_3.SetActiveRecursively(false);	
		}
	}
	
	/// <summary>
	/// Called when the bag opens, so each slot object is shown exactly when Database says the slot
	/// holds an item.
	/// </summary>
	public void Item_Active_Check()
	{
		for(int i=0; i<=4; i++)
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
	/// Every slot sits at z = -6. Reset_Item_Position snaps items back to these points after a
	/// drag.
	/// </summary>
	public void Initialize_Item_Positon()
	{
		Drag_Item = false;
		Drag_Item_Code = "";
		Drag_Item_Num = 0;
		
		Game_Item_Position[0] = new Vector3(90, -40, -6);
		Game_Item_Position[1] = new Vector3(115, -25, -6);
		Game_Item_Position[2] = new Vector3(140, -35, -6);
		Game_Item_Position[3] = new Vector3(90, -70, -6);
		Game_Item_Position[4] = new Vector3(115, -55, -6);
		
	}
	
	/// <summary>
	/// Only occupied slots get a new material. Empty slots keep whatever material they had.
	/// </summary>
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
		
		
		for(int i=0; i<=4; i++)
		{
			if(Game_Item_Active_Check[i] == true)
			{
				Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);	
			}
		}
	}
	
	/// <summary>
	/// Maps an item name to its material, for example "Game_Item_Sword" gives index 5. Any name not
	/// listed, including "", falls through to index 0.
	/// </summary>
	public Material Material_Change(string item_name)
	{
		if(item_name == "Game_Item_Stone")
		{
			print("Change Material 0");
			return Game_Item_Material[0];	
		}
		else if(item_name == "Game_Item_Apple")
		{
			print("Change Material 1");
			return Game_Item_Material[1];	
		}
		else if(item_name == "Game_Item_Trap")
		{
			print("Change Material 2");
			return Game_Item_Material[2];	
		}
		else if(item_name == "Game_Item_Shovel")
		{
			print("Change Material 3");
			return Game_Item_Material[3];	
		}
		else if(item_name == "Game_Item_RedBall")
		{
			print("Change Material 4");
			return Game_Item_Material[4];	
		}
		else if(item_name == "Game_Item_Sword")
		{
			print("Change Material 5");
			return Game_Item_Material[5];	
		}
		else if(item_name == "Game_Item_BlindPotion")
		{
			print("Change Material 5");
			return Game_Item_Material[6];	
		}
		else if(item_name == "Game_Item_FirstKey")
		{
			print("Change Material 5");
			return Game_Item_Material[7];	
		}
		else if(item_name == "Game_Item_SecondKey")
		{
			print("Change Material 5");
			return Game_Item_Material[8];	
		}
		else if(item_name == "Game_Item_ThirdKey")
		{
			print("Change Material 5");
			return Game_Item_Material[9];	
		}
		return Game_Item_Material[0];
	}
	/// <summary>
	/// Layer 0 undoes the layer 2 (Ignore Raycast) set when the drag began, so the item can be
	/// clicked again.
	/// </summary>
	public void Reset_Item_Position()
	{
		for(int i=0; i<=4; i++)
		{
			Game_Item[i].layer = 0;
			Game_Item[i].transform.position = Game_Item_Position[i];
		}
	}
	
	void Update ()
	{	
		Village_Camera_Ray();
		// Two seconds after Collision_Stone sets the flag, the fade to the GameOver scene is
		// requested. This repeats every frame after that.
		if(GameOver_Check && (Time.time - GameOver_Time > 2))
		{
			StaticFadeInOut.Static_FadeInOut_Check = true;
			StaticFadeInOut.Load_Scene_Name = "GameOver";	
		}
	}
	
	/// <summary>
	/// Uses GetMouseButton, so movement repeats every frame the press is held, at one unit per
	/// frame.
	/// </summary>
	public void Village_Camera_Ray()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if(Input.GetMouseButton(0) && Drag_Item == false)
		{
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider.tag == "Right_Arrow" && Character_Object.active)
				{
					// Arrow_Material_Check means an arrow is lit and Arrow_Right_Check says which
					// one. Each material is only swapped when the direction actually changes.
					if(Arrow_Material_Check && !Arrow_Right_Check)
					{
						Right_Arrow.renderer.material = Right_Arrow_On;
						Left_Arrow.renderer.material = Left_Arrow_Off;
						Arrow_Right_Check = true;
					}
					else if(Arrow_Material_Check == false)
					{
						Right_Arrow.renderer.material = Right_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = true;
					}
					// With the character at or right of x = 0, the background scrolls left first.
					// BackGround_2 moves at half speed. For example, at -220 it still steps to
					// -221, and from then on the character walks instead.
					if(Character_Object.transform.position.x >= 0)
					{
						if(BackGround.transform.position.x >= -220 )
						{
							BackGround.transform.position += new Vector3(-1f, 0f, 0f);
							BackGround_2.transform.position += new Vector3(-0.5f, 0f, 0f);
						}
						else
						{
							if(Character_Object.transform.position.x <= 140)
							{
								Character_Object.transform.position += new Vector3(1f, 0f, 0f);
							}
							else if(StaticFadeInOut.Static_FadeInOut_Check == false)
							{
								// Without a purchase the player goes to the purchase scene.
								// Otherwise the spawn point for 6_Cave_2 is stored (x = -140,
								// facing right) and that scene is loaded.
								if(Database.Check_Purchase == false)
								{
									StaticFadeInOut.Static_FadeInOut_Check = true;
									StaticFadeInOut.Load_Scene_Name = "6_Purchase";
								}
								else
								{
									Database.Character_Position = new Vector3(-140, -15, 0);
									Database.Lusca_Sight_Left = false;
									StaticFadeInOut.Static_FadeInOut_Check = true;
									StaticFadeInOut.Load_Scene_Name = "6_Cave_2";
								}
							}
						}
					}
					else
					{
						// Left of centre, the character first walks back toward x = 0 before the
						// background scrolls.
						Character_Object.transform.position += new Vector3(1f, 0f, 0f);
						
					}
					
					// Stamps the input time and the direction flags in Character. The walk
					// animation and footstep object start only when the direction flips, not on
					// every frame.
					Character.Check_Input_ArrowTime = Time.time;
					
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
				else if(hit.collider.tag == "Left_Arrow" && Character_Object.active)
				{
					if(Arrow_Material_Check && Arrow_Right_Check)
					{
						Left_Arrow.renderer.material = Left_Arrow_On;
						Right_Arrow.renderer.material = Right_Arrow_Off;
						Arrow_Right_Check = false;
					}
					else if(Arrow_Material_Check == false)
					{
						Left_Arrow.renderer.material = Left_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = false;
					}
					
					// Mirror of the right arrow, but past background x = 220 the character stops
					// at -140 and no scene change happens.
					if(Character_Object.transform.position.x <= 0)
					{
						if(BackGround.transform.position.x <= 220)
						{
							BackGround.transform.position += new Vector3(1f, 0.0f, 0.0f);
							BackGround_2.transform.position += new Vector3(0.5f, 0f, 0f);
						}
						else if(Character_Object.transform.position.x >= -140)
						{
							Character_Object.transform.position += new Vector3(-1f, 0f, 0f);
						}
					}
					else
					{
						Character_Object.transform.position += new Vector3(-1f, 0f, 0f);
						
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
		else
		{
			// On release, both arrows are reset to unlit once. The flag then stops this from
			// repeating.
			if(Arrow_Material_Check == true)
			{
				Arrow_Material_Check = false ;
				Arrow_Right_Check = false;
				Left_Arrow.renderer.material = Left_Arrow_Off;
				Right_Arrow.renderer.material = Right_Arrow_Off;
			}
			
		}
		
		
		// Inventory Item Get
		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(ray, out hit))
			{
				Get_Item(hit.collider.tag);
				
				Camera_Drag_Check_Item(hit.collider.tag);
			}
		}
		if(Drag_Item)
		{
			// The item is moved before the ray test. Because it is on layer 2, the ray passes
			// through it to whatever lies underneath.
			Item_Drag();	
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider.tag == "6_1_Cane" && Drag_Item_Code == "Game_Item_Sword")
				{
					audio.PlayOneShot(Sword_Sound);
					Cane_Check(hit.collider.gameObject);
					Cut_Cane.transform.position = hit.collider.transform.position;
					// The cut effect is parented to BackGround_2 so it scrolls with that layer,
					// and it is destroyed after one second. Deactivating the cane stops it being
					// hit again.
					GameObject clone = (GameObject)Instantiate(Cut_Cane);
					clone.transform.parent = GameObject.Find("BackGround_2").transform;
					Destroy(clone, 1f);
					hit.collider.gameObject.active = false;
				}
				
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			// Whatever the ray hits, the drop plays Missing_Sound and every item returns to its
			// home slot.
			if(Drag_Item)
			{
				if(Physics.Raycast(ray, out hit))
				{
					audio.PlayOneShot(Missing_Sound);
					Reset_Item_Position();
				}
				else
				{
					audio.PlayOneShot(Missing_Sound);
					Reset_Item_Position();
				}
				Drag_Item = false;
				Drag_Item_Code = "";
			}
		}
	}
	
	/// <summary>
	/// Instance IDs tell apart the three canes that share one tag. Any other object with that tag
	/// sets no flag.
	/// </summary>
	public void Cane_Check(GameObject hit)
	{
		if(hit.GetInstanceID() == Cane_1.GetInstanceID())
		{
			Debug.Log("Remove Cane_1");	
			Database.Remove_Trap_Cane_1 = true;
		}
		else if(hit.GetInstanceID()== Cane_2.GetInstanceID())
		{
			Debug.Log("Remove Cane_2");	
			Database.Remove_Trap_Cane_2 = true;
		}
		else if(hit.GetInstanceID()== Cane_3.GetInstanceID())
		{
			Debug.Log("Remove Cane_3");	
			Database.Remove_Trap_Cane_3 = true;
		}
	}
	public void Get_Item(string collider_tag)
	{
		
		
	}
	/// <summary>
	/// A slot is only shown if the bag is open at that moment.
	/// </summary>
	public void Get_Item_Box_Active_Check(int iNum)
	{
		if(Bag_Box.active == true)
		{
			Game_Item[iNum].active = true;	
		}
		
	}
	
	/// <summary>
	/// Writes slot iNum (0 to 4) into Database fields 1 to 5. Any other index changes nothing.
	/// </summary>
	public void Database_Inventory_Active(int iNum, string iName)
	{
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
	/// <summary>
	/// Clears a slot the same way, leaving the name as an empty string.
	/// </summary>
	public void Database_Inventory_InActive(int iNum)
	{
		if(iNum == 0)
		{
			Database.Inventory_Active_1 = false;
			Database.Inventory_Item_1 = "";
		}
		else if(iNum == 1)
		{
			Database.Inventory_Active_2 = false;
			Database.Inventory_Item_2 = "";
		}
		else if(iNum == 2)
		{
			Database.Inventory_Active_3 = false;
			Database.Inventory_Item_3 = "";
		}
		else if(iNum == 3)
		{
			Database.Inventory_Active_4 = false;
			Database.Inventory_Item_4 = "";
		}
		else if(iNum == 4)
		{
			Database.Inventory_Active_5 = false;
			Database.Inventory_Item_5 = "";
		}
	}
	
	/// <summary>
	/// Returns the first empty slot, for example [true, true, false, ...] gives 2, or -1 when all
	/// five are full.
	/// </summary>
	public int Blank_Inventory_Num()
	{
		for(int i=0; i <=4;i++)
		{
			if(Game_Item_Active_Check[i] == false)
			{
				return i;
			}
		}
		Debug.Log("Full Inventory");
		return -1;
	}
	
	/// <summary>
	/// The hat opens or closes the bag. Opening also syncs slot visibility. A slot tag such as
	/// "Game_Item_3" puts item 3 on layer 2 and starts dragging it under the name in
	/// Game_Item_Name[3].
	/// </summary>
	public void Camera_Drag_Check_Item(string collider_tag)
	{
		Debug.Log(collider_tag);
		if(collider_tag == "Game_Bag_Button")
		{
			audio.PlayOneShot(Hat_Sound);
			if(Bag_Box.active == false)
			{
				Bag_Button.animation.Play("Hat_Spin");
				Bag_Box.SetActiveRecursively(true);	
				Item_Active_Check();
			}
			else if(Bag_Box.active == true)
			{
				Bag_Button.animation.Play("Hat_Spin_Back");
				Bag_Box.SetActiveRecursively(false);	
			}
		}
		if(collider_tag == "Game_Item_0")
		{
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
		// Places the item under the pointer at a depth of 3 units from the camera.
		Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,3f));
	}
}

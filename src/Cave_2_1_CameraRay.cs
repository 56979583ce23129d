/*
 * Drives one cave scene from mouse input each frame. Holding on an arrow walks the character and,
 * past either edge, requests a fade to the neighbouring scene. A click toggles the bag, picks up
 * the trap or starts dragging an inventory item, and a release drops that item on the trap spot or
 * the door. Start copies the five inventory slots from the static Database into the parallel
 * Game_Item arrays, records the slot home positions and restores the trap, wolf and door from
 * Database flags. Every inventory change is written to both these arrays and Database through the
 * slot-index helpers, so the two stay in step.
 */
using UnityEngine;

public class Cave_2_1_CameraRay : MonoBehaviour
{
	public GameObject _iCam;
	
	// 1. Character Position
	public GameObject Character_Object;
	public GameObject Bag_Button;
	public GameObject Bag_Box;
	
	// Item 설정
	public GameObject Trap;
	public GameObject Trap_Position;
	public GameObject Door_Object;
	
	public GameObject Wolf;
	public GameObject Wolf_Die;
	
	public bool	Complete_Puzzle;
	
	// Door 열린 후
	public Material Door_Open;
	
	// Arrow Material
	public GameObject Left_Arrow;
	public GameObject Right_Arrow;
	
	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	
	/// <summary>
	/// Arrow_Material_Check is true while an arrow is shown lit during a hold, and
	/// Arrow_Right_Check records which one (true for right), so materials are swapped only when the
	/// held direction changes.
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;
	
	// 3. Item Drag & Drop
	public Vector2 Drag_Check;
	/// <summary>
	/// Drag_Item stays true from a press on an inventory slot until the release; Drag_Item_Code
	/// holds the name stored in that slot and Drag_Item_Num its index 0–4.
	/// </summary>
	public bool Drag_Item;
	public string Drag_Item_Code;
	public int Drag_Item_Num;
	
	/// <summary>
	/// Indexed by Material_Change: slots 0–9 follow its name order, and slot 0 also serves any name
	/// it does not recognise.
	/// </summary>
	public Material[] Game_Item_Material = new Material[10];
	/// <summary>
	/// Game_Item_Name, Game_Item, Game_Item_Position and Game_Item_Active_Check are parallel arrays
	/// over the same five inventory slots, always read and written by one shared index 0–4.
	/// </summary>
	public string[] Game_Item_Name = new string[5];
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
	public bool[] Game_Item_Active_Check = new bool[5];
	
	// SFX
	public AudioClip Button_On_Sound;
	// 1) Treasure Bag Button Off
	public AudioClip Button_Off_Sound;
	// 2) Door Open Sound
	public AudioClip Door_Open_Sound;
	// 3) Item Get
	public AudioClip Item_Sound;
	// 4) Item Missing Sound
	public AudioClip Missing_Sound;
	public AudioClip Collection_Sound;
	public AudioClip Hat_Sound;
	
	//  Character 효과음
	public GameObject Foot_Sound;
	
	public string Now_Game_Scene_Name;
	
	// Save
	public _GameSaveLoad SaveLoad;
	
	// Use this for initialization
	void Start () 
	{
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
		Database.Present_Scene_Name = "6_Cave_2_1";
		// 화살표 Material Check
		Arrow_Material_Check = false;
		Arrow_Right_Check = false;
		Right_Arrow.renderer.material = Right_Arrow_Off;
		Left_Arrow.renderer.material = Left_Arrow_Off;
	
		SaveLoad.SaveData();
		
		// Loads slot flags and names from Database before anything reads Game_Item_Active_Check or
		// Game_Item_Name.
		Inventory_Item_Check();
		Initialize_Item_Positon();
		Initial_Game_Item();
	}
	
	/// <summary>
	/// Chooses one of three trap states from Database. If the wolf is already trapped, the live
	/// wolf, the trap and the drop spot are hidden and the dead wolf is shown. If the trap is
	/// placed but not yet sprung, the trap shows and the drop spot hides. Otherwise only the drop
	/// spot shows, so the trap item can be dropped there. The door shows as open once the first key
	/// has been used.
	/// </summary>
	public void Initial_Game_Item()
	{
		if(Database.Remove_Trap_Wolf)
		{
			Wolf.SetActiveRecursively(false);
			Wolf_Die.SetActiveRecursively(true);
			
			// position 사라지기
			this.Trap_Position.SetActiveRecursively(false);
			this.Trap.SetActiveRecursively(false);
		}
		// Item_HuntTrap check
		else if(Database.Used_Item_HuntTrap)
		{
			this.Trap.SetActiveRecursively(true);
			this.Trap_Position.SetActiveRecursively(false);
		}
		else
		{
			this.Trap.SetActiveRecursively(false);
			this.Trap_Position.SetActiveRecursively(true);
		}
		
		if(Database.Used_Item_FirstKey)
		{
			this.Door_Object.renderer.material = Door_Open;
		}
	}
	
	/// <summary>
	/// Shows or hides each slot object to match its flag; called when the bag opens.
	/// </summary>
	public void Item_Active_Check()
	{
		for(int i=0; i<=4; i++)
		{
			if(!Game_Item_Active_Check[i])
			{
				this.Game_Item[i].active = false;
			}
			else
			{
				this.Game_Item[i].active = true;
			}
		}
	}
	
	// Item Position 설정하기
	public void Initialize_Item_Positon()
	{
		Drag_Item = false;
		Drag_Item_Code = "";
		Drag_Item_Num = 0;
		
		// Home positions of slots 0–4 inside the bag; Reset_Item_Position moves the items back
		// here after each drop.
		this.Game_Item_Position[0] = new Vector3(90, -40, -6);
		this.Game_Item_Position[1] = new Vector3(115, -25, -6);
		this.Game_Item_Position[2] = new Vector3(140, -35, -6);
		this.Game_Item_Position[3] = new Vector3(90, -70, -6);
		this.Game_Item_Position[4] = new Vector3(115, -55, -6);
	}
		
	// Item Material Setting
	// 1. Item 종류 Check하기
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
		
		// Only active slots get a material; empty slots stay hidden through Item_Active_Check, so
		// their material is not read.
		for(int i=0; i<=4; i++)
		{
			if(Game_Item_Active_Check[i])
			{
				Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);	
			}
		}
	}
	
	/// <summary>
	/// Maps an item name to its material through a fixed chain of comparisons; any other name,
	/// including an empty slot name, falls back to material 0. Example: "Game_Item_FirstKey"
	/// returns Game_Item_Material[7].
	/// </summary>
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
			return Game_Item_Material[4];
		}
		
		else if(item_name == "Game_Item_Sword")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[5];
		}
		
		else if(item_name == "Game_Item_BlindPotion")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[6];
		}
		
		else if(item_name == "Game_Item_FirstKey")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[7];
		}
		
		else if(item_name == "Game_Item_SecondKey")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[8];
		}
		
		else if(item_name == "Game_Item_ThirdKey")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[9];
		}
		
		else
		{
			return Game_Item_Material[0];
		}
	}
	
	// Item Position 초기화
	public void Reset_Item_Position()
	{
		// Also returns each item to layer 0, undoing the layer 2 set when a drag starts, so the
		// items can be clicked again.
		for(int i=0; i<=4; i++)
		{
			Game_Item[i].layer = 0;
			this.Game_Item[i].transform.position = Game_Item_Position[i];
		}
	}

	// Update is called once per frame
	void Update () 
	{
		Village_Camera_Ray();			
	}
	
	/// <summary>
	/// Runs three phases in order each frame: arrow walking while the button is held and nothing is
	/// dragged, press handling (pickup, bag, drag start, door), then drag follow and release. A
	/// drag begun by a press is already moved by Item_Drag in that same frame.
	/// </summary>
	public void Village_Camera_Ray()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit;
		
		// Character Moving
		if(Input.GetMouseButton(0) && !Drag_Item)
		{
			if(Physics.Raycast (ray, out hit))
			{
				if(Character_Object.active)
				{
					if(hit.collider.tag == "Right_Arrow")
					{	
						// 첫 시작이거나 문제가 없으면 -> 오른쪽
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
					
						// 이동
						if(Character_Object.transform.position.x <= 140)
						{
							Character_Object.transform.position += new Vector3(1, 0, 0);
						}
						// 이동 불가
						else 
						{
							// The fade flag keeps the scene from being requested again on later
							// frames of the hold; the next scene places the character at x -140
							// facing right.
							if(!StaticFadeInOut.Static_FadeInOut_Check)
							{
								Database.Character_Position = new Vector3(-140, -15, 0);
								Database.Lusca_Sight_Left = false;
								StaticFadeInOut.Static_FadeInOut_Check = true;
								StaticFadeInOut.Load_Scene_Name = "6_Cave_2_2";
							}
						}
				
						Character.Check_Input_ArrowTime = Time.time;
						
						// The walk animation and footstep object start only on the first frame in
						// this direction; clearing the opposite flag lets a later turn back
						// restart that animation.
						if(!Character.Animation_Right)
						{
							Character.Animation_Right = true;
							this.Character_Object.animation.Play("Right");
							Foot_Sound.active = true;
						}
						
						if(Character.Not_Input_Arrow)
						{
							Character.Not_Input_Arrow = false;
						}
						
						if(Character.Animation_Left)
						{
							Character.Animation_Left = false;
						}
					}	
					else if(hit.collider.tag == "Left_Arrow")
					{
						// 첫 시작이거나 문제가 없으면 -> 왼쪽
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
						
						// Mirrors the right arrow: the character walks left to -140, and beyond
						// that it is sent to x -1 in "6_Cave_2" facing left.
						if(Character_Object.transform.position.x >= -140)
						{
							Character_Object.transform.position += new Vector3(-1, 0, 0);
						}
						else
						{
							if(!StaticFadeInOut.Static_FadeInOut_Check)
							{
								Database.Character_Position = new Vector3(-1, -15, 0);
								Database.Lusca_Sight_Left = true;
								StaticFadeInOut.Static_FadeInOut_Check = true;
								
								StaticFadeInOut.Load_Scene_Name = "6_Cave_2";
							}
						}
						
						Character.Check_Input_ArrowTime = Time.time;
						
						if(!Character.Animation_Left)
						{
							Character.Animation_Left = true;
							this.Character_Object.animation.Play("Left");
							Foot_Sound.active = true;
						}
						
						if(Character.Not_Input_Arrow)
						{
							Character.Not_Input_Arrow = false;
						}
						
						if(Character.Animation_Right)
						{
							Character.Animation_Right = false;
						}	
					}
				}
			}	
		}
	
		else
		{
			// Reached whenever the button is up or an item is being dragged; both arrows go back
			// to off once per release.
			if(Arrow_Material_Check)
			{
				Arrow_Material_Check = false;
				Arrow_Right_Check = false;
				
				Left_Arrow.renderer.material = Left_Arrow_Off;
				Right_Arrow.renderer.material = Right_Arrow_Off;
			}
		}
	
		// Item Click & Drag
		if(Input.GetMouseButtonDown(0))
		{
			// Get_Item and Camera_Drag_Check_Item both receive every hit tag, and each ignores the
			// tags it does not handle.
			if(Physics.Raycast (ray, out hit))
			{
				// Item Get
				Get_Item(hit.collider.tag);
				
				// camera와 drag 상호작용
				Camera_Drag_Check_Item(hit.collider.tag);
				
				// Door 열기
				if(hit.collider.tag == "6_2_Door")
				{
					// A click on the door leads through only once the key has been used on it;
					// before that the press does nothing here.
					if(Database.Used_Item_FirstKey)
					{
						audio.PlayOneShot(Button_On_Sound);
			
						Database.Character_Position = new Vector3(-140, -15, 0);
						Database.Lusca_Sight_Left = false;
						StaticFadeInOut.Static_FadeInOut_Check = true;
						
						StaticFadeInOut.Load_Scene_Name = "6_Cave_2_1_2";
					}
				}
			}	
		}
		
		if(Drag_Item)
		{
			Item_Drag();
		}
		
		if(Input.GetMouseButtonUp(0) && Drag_Item)
		{
			// The release ray passes through the dragged item because its layer is 2, so the hit
			// is the object under it.
			if(Physics.Raycast (ray, out hit))
			{
				if(hit.collider.tag == "6_2_1_TrapPosition")
				{
					// Dropping the trap uses it up: the drop spot is hidden, the slot is emptied
					// locally and in Database, and the placed Trap object appears.
					if(Drag_Item_Code == "Game_Item_Trap")
					{
						audio.PlayOneShot(Button_Off_Sound);
						
						// 위치 옮기기
						hit.collider.gameObject.active = false;
						Game_Item[Drag_Item_Num].active = false;
						
						Game_Item_Active_Check[Drag_Item_Num] = false;
						Game_Item_Name[Drag_Item_Num] = "";
						Database_Inventory_InActive(Drag_Item_Num);
						
						Database.Used_Item_HuntTrap = true;
						Trap.SetActiveRecursively(true);
					}
					// 다른 item인 경우 원위치
					else
					{
						audio.PlayOneShot(Missing_Sound);
					}
				}
				
				else if(hit.collider.tag == "6_2_Door")
				{
					// The key opens the door only after the wolf has been trapped; the door then
					// shows open, the key slot is emptied, and Used_Item_FirstKey makes later door
					// clicks enter the next scene.
					if(Drag_Item_Code == "Game_Item_FirstKey" && Database.Remove_Trap_Wolf)
					{
						audio.PlayOneShot(Door_Open_Sound);
						
						hit.collider.renderer.material = Door_Open;
						
						Game_Item[Drag_Item_Num].active = false;
						Game_Item_Active_Check[Drag_Item_Num] = false;
						Game_Item_Name[Drag_Item_Num] = "";
						
						Database_Inventory_InActive(Drag_Item_Num);
						
						Database.Used_Item_FirstKey = true;
						_iCam.animation.Play("Camera_Vibration");
						
						if(!Database.Check_Vibration_Mute)
						{
							iPhoneUtils.Vibrate();
						}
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
				
				// item position 수정
				Reset_Item_Position();
			}
			else
			{
				audio.PlayOneShot(Missing_Sound);
				Reset_Item_Position();
			}
			
			// Drag_Item_Num is left as is; Camera_Drag_Check_Item always sets it together with
			// Drag_Item when the next drag starts.
			Drag_Item = false;
			Drag_Item_Code = "";
		}
	}
	
	// 함정 이외의 item (돈, 체력, Axe) 얻었을 경우, Game_Item[]에 저장하지 X
	// Materia Change 해주기
	public void Get_Item(string collider_tag)
	{
		// Only the trap tag is handled. Picking it up puts the trap in the first empty slot and
		// resets it to the unplaced state (drop spot shown, Used_Item_HuntTrap false). With all
		// five slots full, Blank_Inventory_Num gives -1 and nothing changes.
		if(collider_tag == "Game_Item_Trap")
		{
			Debug.Log("Game_Item_Trap");
			// collider_tag -> Check
			int i = Blank_Inventory_Num();
			if(i > -1)
			{
				audio.PlayOneShot(Item_Sound);
				
				Bag_Button.animation.Play("Hat_Get");
				
				Trap.SetActiveRecursively(false);
				Trap_Position.SetActiveRecursively(true);
				
				// Game_Item[i]에 적용
				Game_Item_Active_Check[i] = true;
				Game_Item_Name[i] = collider_tag;
				Game_Item[i].renderer.material = Material_Change(collider_tag);
				
				// item Box check
				Get_Item_Box_Active_Check(i);
				
				Database.Used_Item_HuntTrap = false;
				
				Database_Inventory_Active(i, Game_Item_Name[i]);
			}	
		}
	}
	
	/// <summary>
	/// A new item becomes visible at once only if the bag is open; otherwise Item_Active_Check
	/// shows it the next time the bag opens.
	/// </summary>
	public void Get_Item_Box_Active_Check(int iNum)
	{
		if(Bag_Box.active)
		{
			Game_Item[iNum].active = true;
		}
	}
	
	/// <summary>
	/// Writes slot iNum to the matching numbered Database fields; indices outside 0–4 change
	/// nothing. Example: iNum 2 sets Inventory_Active_3 and Inventory_Item_3.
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
	/// Clears the numbered Database fields for one slot, using the same mapping, so slot 0 is
	/// Inventory_Active_1.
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
	
	// Inventory 중 비어 있는 곳 확인 (0 ~ 4)
	public int Blank_Inventory_Num()
	{
		// Returns the lowest free index, so items fill the slots from 0 upward.
		for (int i=0; i<=4; i++)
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
		Debug.Log(collider_tag);
		
		if(collider_tag == "Game_Bag_Button")
		{
			// Treasure Box -> Sound Effect
			audio.PlayOneShot(Hat_Sound);
			
			// Opening the bag also syncs slot visibility through Item_Active_Check; closing it
			// hides the bag and everything under it.
			if(!Bag_Box.active)
			{
				Bag_Button.animation.Play("Hat_Spin");
				Bag_Box.SetActiveRecursively(true);
				Item_Active_Check();
			}
		
			else if(Bag_Box.active)
			{
				Bag_Button.animation.Play("Hat_Spin_Back");
				Bag_Box.SetActiveRecursively(false);
			}
		}

		if(collider_tag == "Game_Item_0")
		{
			// Layer 2 is Unity's built-in Ignore Raycast layer, so a dragged item does not block
			// the release raycast; Reset_Item_Position sets it back to 0. The slot's stored name
			// becomes the drag code checked on release.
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
		// Places the item under the cursor 3 units in front of the camera.
		this.Game_Item[Drag_Item_Num].transform.position = 
			Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y ,3));
	}	
}

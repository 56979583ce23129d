/*
 * Drives one cave scene: each frame it casts a ray from the main camera at the pointer and turns
 * clicks and holds into walking, scene changes, opening a puzzle, toggling the bag and picking up
 * or dragging inventory items. Inventory state lives in the static Database fields; Start copies
 * those five slots into the local arrays, and Get_Item writes new pickups back to both copies.
 * Update also watches Database.Remove_Trap_Puzzle_2 and, the first time it turns true while the
 * key is not yet taken, plays the completion effects and reveals the key. Drag state (Drag_Item,
 * Drag_Item_Num, Drag_Item_Code) is set on mouse down, used every frame and cleared on mouse up.
 */
using UnityEngine;

public class Cave_2_CameraRay : MonoBehaviour
{

	public GameObject Character_Object;
	public GameObject Bag_Button;
	public GameObject Bag_Box;
	public GameObject Puzzle_Object;
	public GameObject Puzzle;
	public GameObject FirstKey_Object;
	public GameObject Door_Object;
	
	public Material Not_Complete_Puzzle_Material;
	public Material Complete_Puzzle_Material;
	
	public bool Complete_Puzzle;
	public AudioClip Complete_Sound;
	public GameObject Left_Arrow;
	public GameObject Right_Arrow;
	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	/// <summary>
	/// True while either arrow shows its "On" material; Arrow_Right_Check then tells which of the
	/// two it is.
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;
	
	public Vector2 Drag_Check;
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
	
	public string Now_Game_Scene_Name;
	
	// 세이브 로드
	public _GameSaveLoad SaveLoad;
	
	/// <summary>
	/// Order matters: the inventory arrays must be filled from Database before any slot is shown,
	/// and Initial_Game_Item sets Complete_Puzzle so Update does not replay the completion sound
	/// for a puzzle solved earlier.
	/// </summary>
	void Start()
	{
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
		Database.Present_Scene_Name = "6_Cave_2";
		SaveLoad.SaveData();
		Inventory_Item_Check();
		Initialize_Item_Positon();
		Initial_Game_Item();
	}
	
	/// <summary>
	/// Shows the key only when the puzzle is solved and the key is not yet picked up, so a key
	/// taken earlier never reappears on reload.
	/// </summary>
	public void Initial_Game_Item()	// 퍼즐 체크
	{
		if(Database.Remove_Trap_Puzzle_2)
		{
			Puzzle_Object.renderer.material = Complete_Puzzle_Material;
			Complete_Puzzle = true;
		}
		else
		{
			Puzzle_Object.renderer.material = Not_Complete_Puzzle_Material;
		}
		if(Database.Remove_Trap_Puzzle_2 && !Database.Get_Item_FirstKey)
		{
			FirstKey_Object.active = true;
		}
	}
	
	//──────────────────────────────────────────────────────────── 아이템 추가 함수 수정 ────
	
	public GameObject[] Game_Item = new GameObject[5];
	public Material[] Game_Item_Material = new Material[10];
	public string[] Game_Item_Name = new string[5];
	
	/// <summary>
	/// Called when the bag opens, so each of the five slot objects is visible exactly when its slot
	/// is filled.
	/// </summary>
	public void Item_Active_Check()	// 아이템 박스 온 오프 함수
	{
		for(int i = 0; i <= 4; i++)
		{
			if(!Game_Item_Active_Check[i])
			{
				Game_Item[i].active = false;
			}
			else
			{
				Game_Item[i].active = true;
			}
		}
	}
	
	public Vector3[] Game_Item_Position = new Vector3[5];
	public bool[] Game_Item_Active_Check = new bool[5];
	
	/// <summary>
	/// Home positions of the five bag slots, two rows at z = -6; Reset_Item_Position snaps items
	/// back here after a drag.
	/// </summary>
	public void Initialize_Item_Positon()	// 초기화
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
	
	public void Inventory_Item_Check()	// Database Inventory 체크 함수
	{
		// Game_Item_Checking_Array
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
		
		for(int i = 0; i <= 4; i++)
		{
			if(Game_Item_Active_Check[i])
			{
				// Empty slots keep whatever material they had, since they stay hidden anyway.
				Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
			}
		}
	}
	
	/// <summary>
	/// Maps an item name to its slot in Game_Item_Material, indices 0 to 9 in the order tested
	/// here; any unknown name, including an empty one, falls back to index 0.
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
	
	/// <summary>
	/// Layer 0 undoes the layer 2 set when the drag began, so the items can be hit by the ray
	/// again.
	/// </summary>
	public void Reset_Item_Position()
	{
		for(int i = 0; i <= 4 ; i++)
		{
			Game_Item[i].layer = 0;
			Game_Item[i].transform.position = Game_Item_Position[i];
		}
	}
	
	// ──────────────────────────────────────────────────────────────────────────────────────────
	
	// Update is called once per frame
	void Update ()
	{
		Village_Camera_Ray();
		// Check Complete Puzzle
		if(Complete_Puzzle == false && Database.Remove_Trap_Puzzle_2 == true && Database.Get_Item_FirstKey == false)
		{
			audio.PlayOneShot(Complete_Sound);
			if(!Database.Check_Vibration_Mute)
			{
				iPhoneUtils.Vibrate();
			}
			Puzzle_Object.renderer.material = Complete_Puzzle_Material;
			Complete_Puzzle = true;
			FirstKey_Object.active = true;
		}
	}
	
	// Camera Ray
	public void Village_Camera_Ray()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		// Walking only runs while the button is held, no item is being dragged and the puzzle
		// window is closed; otherwise the else branch below turns both arrows off once.
		if(Input.GetMouseButton(0) && !Drag_Item && !Puzzle.active)
		{
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider.tag == "Right_Arrow")
				{
					// Swaps highlight only when the left arrow was lit, so holding the right arrow
					// does not reassign materials every frame.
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
					
					// Moves one unit per frame; the check is made before moving, so from x = 140
					// the character steps to 141 and the next frame starts the scene change.
					// Example: at x = 141 the else branch runs.
					if(Character_Object.transform.position.x <= 140)
					{
						Character_Object.transform.position += new Vector3(1, 0, 0);
					}
					else
					{
						// 다음 스테이지로 이동
						if(StaticFadeInOut.Static_FadeInOut_Check == false)
						{
							// Spawn point for the next scene, at its left edge and facing right.
							Database.Character_Position = new Vector3(-140, -15, 0);
							Database.Lusca_Sight_Left = false;
							StaticFadeInOut.Static_FadeInOut_Check = true;
							StaticFadeInOut.Load_Scene_Name = ("6_Cave_3");
						}
					}
					
					// Timestamps the last arrow input and switches the shared animation flags; the
					// walk animation and footstep object are started only on the frame the
					// direction changes.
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
					
					// Mirror of the right arrow, but with no scene change at the left edge:
					// movement stops once x drops below -140.
					if(Character_Object.transform.position.x >= -140)
					{
						Character_Object.transform.position += new Vector3(-1, 0, 0);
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
		else if(Arrow_Material_Check)
		{
			Arrow_Material_Check = false;
			Arrow_Right_Check = false;
			Left_Arrow.renderer.material = Left_Arrow_Off;
			Right_Arrow.renderer.material = Right_Arrow_Off;
		}
		
		// Mouse Button Down
		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(ray, out hit))
			{
				// Pickup and bag/drag checks are skipped while the puzzle window is open.
				if(!Puzzle.active)
				{
					Get_Item(hit.collider.tag);
					// Bag_Action 버튼
					Camera_Drag_Check_Item(hit.collider.tag);
				}
				
				if(hit.collider.tag == "6_2_Door")
				{
					audio.PlayOneShot(Button_On_Sound);
					Database.Character_Position = new Vector3(-140, -15, 0);
					Database.Lusca_Sight_Left = false;
					StaticFadeInOut.Static_FadeInOut_Check = true;
					StaticFadeInOut.Load_Scene_Name = ("6_Cave_2_1");
				}
				// Layer 2 is Unity's Ignore Raycast layer, so while the puzzle is open the ray
				// passes through the scene objects and only reaches the puzzle's own colliders.
				if(hit.collider.tag == "6_2_Puzzle_2" && Database.Remove_Trap_Puzzle_2 == false)
				{
					if(Puzzle.active == false)
					{
						audio.PlayOneShot(Button_On_Sound);
						if(Bag_Box.active == true)
						{
							Bag_Button.animation.Play("Hat_Spin_Back");
							Bag_Box.SetActiveRecursively(false);
						}
						Puzzle_Scripts.Check_Puzzle_2 = true;
						Puzzle.SetActiveRecursively(true);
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
					Puzzle.SetActiveRecursively(false);
					Character_Object.layer = 0;
					Right_Arrow.layer = 0;
					Left_Arrow.layer = 0;
					Bag_Button.layer = 0;
					Puzzle_Object.layer = 0;
					Door_Object.layer = 0;
				}
			}
		}
		
		// Runs after the mouse-down handling, so an item picked this frame already follows the
		// pointer in the same frame.
		if(Drag_Item)	//아이템 드래그 중 일경우에 Item_Drag() 함수 호출 ----------------------
		{
			Item_Drag();
		}
		
		// Mouse Button Up
		if(Input.GetMouseButtonUp(0) && Drag_Item)		//--------------------
		{
			// A drop always ends the same way, with the miss sound and every item sent home,
			// whether or not the ray hits anything.
			if(Physics.Raycast(ray, out hit))
			{
				audio.PlayOneShot(Missing_Sound);
				// 다시 원위치로...
				Reset_Item_Position();
			}
			else
			{
				// 다시 원위치로...
				audio.PlayOneShot(Missing_Sound);
				Reset_Item_Position();
			}
			// Drag 상태 끝
			Drag_Item = false;
			// 아이템 재료 Code 초기화
			Drag_Item_Code = string.Empty;
		}
	}
	
	//NEW 아이템 먹기 함수
	public void Get_Item(string collider_tag)
	{
		// The key is the only pickup this scene handles; any other tag passes through unchanged.
		if(collider_tag == "Game_Item_FirstKey")
		{
			Debug.Log("Game_Item_FirstKey");
			// -1 means all five slots are full; the key then stays in the world and can be clicked
			// again after a slot frees up.
			int iNum = Blank_Inventory_Num();
			if(iNum > -1)
			{
				audio.PlayOneShot(Item_Sound);
				Bag_Button.animation.Play("Hat_Get");
				FirstKey_Object.active = false;
				
				Game_Item_Active_Check[iNum] = true;
				Game_Item_Name[iNum] = "Game_Item_FirstKey";
				Game_Item[iNum].renderer.material = Material_Change("Game_Item_FirstKey");
				// The new item stays hidden if the bag is closed; Item_Active_Check shows it when
				// the bag next opens.
				Get_Item_Box_Active_Check(iNum);
				// Setting this flag also keeps the completion block in Update and
				// Initial_Game_Item from showing the key again.
				Database.Get_Item_FirstKey = true;
				
				Database_Inventory_Active(iNum,Game_Item_Name[iNum]);	// Database 넣기
			}
			else
			{
				// 인벤토리 꽉참
				audio.PlayOneShot(Missing_Sound);
			}
		}
	}
	
	public void Get_Item_Box_Active_Check(int iNum)		// 획득시 아이템 박스 보이기
	{
		if(Bag_Box.active == true)
		{
			Game_Item[iNum].active = true;
		}
	}
	
	// Database 업데이트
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
	
	// Database 초기화
	public void Database_Inventory_InActive(int iNum)	
	{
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
	
	/// <summary>
	/// Returns the lowest empty slot. Example: slots 0 and 1 filled, 2 empty, so it returns 2 even
	/// if 3 is also empty.
	/// </summary>
	public int Blank_Inventory_Num()		// 아이템 획득시
	{
		for(int i =0; i <= 4; i++)
		{
			if(Game_Item_Active_Check[i] == false)
			{
				return i;
			}
		}
		// 인벤토리가 꽉찼습니다
		Debug.Log("Full Inventory");
		return -1;
	}
	//인벤토리 띄우기 , 올걸 내리기와 드래그 기능
	public void Camera_Drag_Check_Item(string collider_tag)
	{
		Debug.Log (collider_tag);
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
			//아이템 재료 구분
			Drag_Item_Code = Game_Item_Name[0];
		}
		if(collider_tag == "Game_Item_1")
		{
			Game_Item[1].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 1;
			//아이템 재료 구분
			Drag_Item_Code = Game_Item_Name[1];
		}
		if(collider_tag == "Game_Item_2")
		{
			Game_Item[2].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 2;
			//아이템 재료 구분
			Drag_Item_Code = Game_Item_Name[2];
		}
		if(collider_tag == "Game_Item_3")
		{
			Game_Item[3].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 3;
			//아이템 재료 구분
			Drag_Item_Code = Game_Item_Name[3];
		}
		if(collider_tag == "Game_Item_4")
		{
			Game_Item[4].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 4;
			//아이템 재료 구분
			Drag_Item_Code = Game_Item_Name[4];
		}
	}
	// 아이템 드래그
	public void Item_Drag()
	{
		// The z of 3 places the item three world units in front of the camera, under the pointer.
		Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3));
	}
}

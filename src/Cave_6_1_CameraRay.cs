/*
 * Runs one cave scene: each frame it casts a ray from the main camera through the mouse pointer
 * and acts on whatever collider the ray hits. Holding the button on an arrow moves the character
 * one unit per frame, lights that arrow, and past the left edge asks StaticFadeInOut to load the
 * previous cave. Single clicks open or close the puzzle panel, collect the gem, toggle the bag, or
 * start dragging one of five inventory slots, which always snap back to their home positions on
 * release. Inventory and gem state come from static Database fields at Start, and Update shows the
 * gem once the puzzle trap is removed.
 */
using UnityEngine;

public class Cave_6_1_CameraRay : MonoBehaviour {

	public GameObject Character_Object;	
	public GameObject Bag_Button;	
	public GameObject Bag_Box;	
	public GameObject Left_Arrow;	
	public GameObject Right_Arrow;	
	public Material Left_Arrow_On;	// 왼쪽 화살표, 이동 마법 적용시 편집
	public Material Left_Arrow_Off;	// 왼쪽 화살표, 이동 마법 미적용시 상시
	public Material Right_Arrow_On;	// 오른쪽 화살표, 이동 마법 적용시 편집
	public Material Right_Arrow_Off;	// 오른쪽 화살표, 이동 마법 미적용시 상시

	public GameObject Puzzle_Active_Button;
	public GameObject Puzzle_4_Object;	// 퍼즐 그룹
	public bool Complete_Puzzle;	// 퍼즐 완료시 획득 가능 여부

	/// <summary>
	/// Set on the first frame an arrow is held so the On material is applied once per press;
	/// Arrow_Right_Check records which arrow is currently lit, and releasing the button resets
	/// both.
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;

	/// <summary>
	/// Ten materials indexed by Material_Change, one per known item name.
	/// </summary>
	public Material[] Game_Item_Material = new Material[10];
	public string[] Game_Item_Name = new string[5];
	public GameObject[] Game_Item = new GameObject[5];
	/// <summary>
	/// Home positions for the five slot objects, filled by Initialize_Item_Positon and restored by
	/// Reset_Item_Position.
	/// </summary>
	public Vector3[] Game_Item_Position = new Vector3[5];
	public bool[] Game_Item_Active_Check = new bool[5];	// 인벤토리 활성화(가방 버튼 활성화) 시작할 때 체크

	public Vector2 Drag_Check;
	public bool Drag_Item;	// 드래그가 되는 변수
	public string Drag_Item_Code;	// 드래그 아이템 코드	
	/// <summary>
	/// Slot index 0 to 4 whose object Item_Drag moves; it is left unchanged when a drag ends.
	/// </summary>
	public int Drag_Item_Num;

	public AudioClip Button_On_Sound;	// 버튼 On 사운드
	public AudioClip Button_Off_Sound;	// 버튼 Off 사운드
	public AudioClip Slash_Sound;
	public AudioClip Item_Sound;	// 아이템 이펙트
	public AudioClip Missing_Sound;	// 경고음
	public AudioClip Collection_Sound;	// Collection 이펙트
	public AudioClip Hat_Sound;	//  가방 사운드
	public GameObject Foot_Sound;

	public GameObject SoulGem_1;

	public _GameSaveLoad SaveLoad;	

	// Use this for initialization
	void Start () {

		Cave_1_CameraRay.GameOver_Check = false;

		Debug.Log("Active5 : " + Database.Inventory_Active_5);

		// The scene name is stored in Database before SaveData runs, so the save happens with this
		// scene already recorded.
		Database.Present_Scene_Name = "6_Cave_6_1";
		SaveLoad.SaveData();

		// Inventory_Item_Check copies Database into the slot arrays and sets slot materials,
		// Initialize_Item_Positon clears the drag state, and Initial_Game_Item decides whether the
		// gem starts hidden.
		Inventory_Item_Check();
		Initialize_Item_Positon();
		Initial_Game_Item();			
	}

	public void Initial_Game_Item()
	{
		// The gem stays hidden until the trap is removed, or for good once collected; Update
		// reveals it later if the trap is removed while this scene is open.
		if(!Database.Remove_Trap_Puzzle_4 || Database.Collect_1)
		{
			SoulGem_1.SetActiveRecursively(false);			
		}

		// Latching Complete_Puzzle for a collected gem stops Update from showing it again.
		if(Database.Collect_1)
		{
			Complete_Puzzle = true;
		}
	}	

	public void Item_Active_Check()
	{
		// Makes each slot object's visibility match its flag; it runs when the bag is opened.
		for(int i=0; i<=4; i++)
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

	public void Initialize_Item_Positon()
	{
		Drag_Item = false;
		Drag_Item_Code = string.Empty;
		Drag_Item_Num = 0;

		Game_Item_Position[0] = new Vector3 (90f, -40f, -6f);
		Game_Item_Position[1] = new Vector3 (115f, -25f, -6f);
		Game_Item_Position[2] = new Vector3 (140f, -35f, -6f);
		Game_Item_Position[3] = new Vector3 (90f, -70f, -6f);
		Game_Item_Position[4] = new Vector3 (115f, -55f, -6f);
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

		// Only occupied slots get a new material; empty slots keep whatever material they already
		// had.
		for(int i=0; i<=4; i++)
		{
			if(Game_Item_Active_Check[i])
			{
				Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
			}
		}
	}	

	/// <summary>
	/// Matches the exact name, e.g. "Game_Item_Sword" returns index 5; any unmatched name,
	/// including an empty string, falls back to index 0.
	/// </summary>
	public Material Material_Change(string item_name)
	{		

		if(item_name == "Game_Item_Stone") 
		{
			Debug.Log("Change Material 0");
			return Game_Item_Material[0];
		}
		if(item_name == "Game_Item_Apple") 
		{
			Debug.Log("Change Material 1");
			return Game_Item_Material[1];
		}
		if(item_name == "Game_Item_Trap") 
		{
			Debug.Log("Change Material 2");
			return Game_Item_Material[2];
		}
		if(item_name == "Game_Item_Shovel") 
		{
			Debug.Log("Change Material 3");
			return Game_Item_Material[3];
		}
		if(item_name == "Game_Item_RedBall") 
		{
			Debug.Log("Change Material 4");
			return Game_Item_Material[4];
		}	
		if(item_name == "Game_Item_Sword") 
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[5];
		}	
		if(item_name == "Game_Item_BlindPotion") 
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[6];
		}	
		if(item_name == "Game_Item_FirstKey") 
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[7];
		}	
		if(item_name == "Game_Item_SecondKey") 
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[8];
		}	
		if(item_name == "Game_Item_ThirdKey") 
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[9];
		}	

		return Game_Item_Material[0];			
	}

	public void Reset_Item_Position()
	{		
		for(int i=0; i<=4; i++)
		{
			// Layer 0 makes the slot hittable by raycasts again after a drag moved it to layer 2,
			// Unity's built-in Ignore Raycast layer.
			Game_Item[i].layer = 0;
			Game_Item[i].transform.position = Game_Item_Position [i];
		}
	}		
	
	// Update is called once per frame
	void Update ()
	{				
		
		Village_Camera_Ray();			
		
		// GameOver_Check and GameOver_Time are statics on another scene's class; two seconds after
		// GameOver_Time, the fade to "GameOver" is requested again on every frame.
		if(Cave_1_CameraRay.GameOver_Check)
		{
			if(Time.time - Cave_1_CameraRay.GameOver_Time > 2f)
			{
				StaticFadeInOut.Static_FadeInOut_Check = true;
				StaticFadeInOut.Load_Scene_Name = "GameOver";
			}
		}		

		// Complete_Puzzle latches, so the gem is activated only once, on the first frame where the
		// trap is removed and the gem is not yet collected.
		if(!Complete_Puzzle)
		{
			if(Database.Remove_Trap_Puzzle_4 && !Database.Collect_1)
			{
				Complete_Puzzle = true;
				SoulGem_1.SetActiveRecursively(true);				
			}	
		}		
	}

	public void Village_Camera_Ray()
	{		

		// Camera에서 카메라 시점에 마우스 포인트의 ray를 클릭시 비교
		Ray regular = Camera.main.ScreenPointToRay(Input.mousePosition);	//2D
		RaycastHit hit;		

		// GetMouseButton is true on every frame the button is held, so movement repeats each
		// frame; arrows are ignored while an item is being dragged.
		if (Input.GetMouseButton (0) && !Drag_Item)		// 2D , 3D								
		{			                
			if(Physics.Raycast(regular, out hit))
			{
				if(Character_Object.active)
				{
					if(hit.collider.tag == "Right_Arrow")
					{
						// A fresh press lights only the pressed arrow; if the pointer slides onto
						// the other arrow while held, the materials swap and Arrow_Right_Check
						// flips.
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

						float x = Character_Object.transform.position.x;

						// The bound is checked before the step, so x can reach 141: at 140 it
						// moves to 141, and then it stops.
						if(x <= 140f)
						{
							Character_Object.transform.position += new Vector3(1f, 0, 0);			
						}

						// Check_Input_ArrowTime and Not_Input_Arrow are statics on Character,
						// updated on every held frame.
						Character.Check_Input_ArrowTime = Time.time;

						// The walk animation and footstep object start only when the direction
						// changes; clearing the opposite flag lets the next reverse press start
						// its animation.
						if(!Character.Animation_Right)
						{
							Character.Animation_Right = true;
							Character_Object.animation.Play("Right");						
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

						// At x of -140 the character still steps to -141; on the next held frame
						// the test fails and the scene change to "6_Cave_5" begins.
						if(Character_Object.transform.position.x >= -140f)
						{
							Character_Object.transform.position += new Vector3(-1f, 0, 0);			
						}
						else
						{
							// The fade flag guard means the spawn position and sight flag are
							// written once, not on every held frame of the fade.
							if(!StaticFadeInOut.Static_FadeInOut_Check)
							{	
								Database.Character_Position = new Vector3(1f, -15f, 0f);
								Database.Lusca_Sight_Left = true;	

								StaticFadeInOut.Static_FadeInOut_Check = true;
								StaticFadeInOut.Load_Scene_Name = "6_Cave_5";
							}
						}	

						Character.Check_Input_ArrowTime = Time.time;

						if(!Character.Animation_Left)
						{
							Character.Animation_Left = true;
							Character_Object.animation.Play("Left");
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
			// When the button is released, or while dragging, both arrows return to their Off
			// materials, but only once per press.
			if(Arrow_Material_Check)
			{
				Arrow_Material_Check = false;
				Arrow_Right_Check = false;
				Left_Arrow.renderer.material = Left_Arrow_Off;
				Right_Arrow.renderer.material = Right_Arrow_Off;
			}
		}

		// GetMouseButtonDown is true only on the press frame, so each click is handled once:
		// Get_Item, then Camera_Drag_Check_Item, then the tag checks below.
		if (Input.GetMouseButtonDown (0) && Physics.Raycast(regular, out hit))
		{
			Get_Item (hit.collider.tag);
			Camera_Drag_Check_Item(hit.collider.tag);	

			// Opening the panel closes the bag and moves the character, arrows and buttons to
			// layer 2, so clicks pass through them until Button_Close sets them back to layer 0.
			if(hit.collider.tag == "4_Puzzle" && !Database.Remove_Trap_Puzzle_4)
			{	
				if(Bag_Box.active)
				{
					Bag_Button.animation.Play("Hat_Spin_Back");		
					Bag_Box.SetActiveRecursively(false);	
				}

				audio.PlayOneShot(Button_On_Sound);
				Puzzle_4_Object.SetActiveRecursively(true);				

				Character_Object.layer = 2;
				Right_Arrow.layer = 2;
				Left_Arrow.layer = 2;	
				Bag_Button.layer = 2;
				Puzzle_Active_Button.layer = 2;
			}
			else if(hit.collider.tag == "Button_Close")
			{
				audio.PlayOneShot(Button_Off_Sound);
				Puzzle_4_Object.SetActiveRecursively(false);								
				Character_Object.layer = 0;
				Right_Arrow.layer = 0;
				Left_Arrow.layer = 0;	
				Bag_Button.layer = 0;
				Puzzle_Active_Button.layer = 0;
			}	
			else if(hit.collider.tag == "SoulGem_1")
			{
				// Setting Collect_1 keeps the gem hidden by Initial_Game_Item on later loads.
				audio.PlayOneShot(Collection_Sound);
				Database.Collect_1 = true;
				SoulGem_1.SetActiveRecursively(false);
				Collection_Box.Initialize_Check = false;	
			}					
		}	

		// This also runs on the frame a drag starts, so the item jumps to the pointer straight
		// away.
		if (Drag_Item)
		{
			Item_Drag ();
		}

		if (Input.GetMouseButtonUp (0))
		{	
			if (Drag_Item)
			{
				// Camera에서 카메라 시점에 마우스 포인트의 ray를 클릭시 비교
				Ray camera_ray_2 = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit camera_hit_2;	


				// Whether or not the ray hits anything, every slot is returned home and the
				// warning sound plays.
				if (Physics.Raycast(camera_ray_2, out camera_hit_2))
				{						
					audio.PlayOneShot (Missing_Sound);	
					Reset_Item_Position();
				}
				else
				{				
					audio.PlayOneShot(Missing_Sound);
					Reset_Item_Position();
				}

				Drag_Item = false;
				Drag_Item_Code = string.Empty;
			}
		}
	}
	
	public void Get_Item (string collider_tag)
	{
	}

	/// <summary>
	/// Shows a slot only while the bag is open; if the bag is closed, Item_Active_Check shows the
	/// slot the next time the bag opens.
	/// </summary>
	public void Get_Item_Box_Active_Check(int iNum)
	{
		if(Bag_Box.active)
		{
			Game_Item[iNum].active = true;				
		}
	}	

	
	/// <summary>
	/// Maps slot index 0 to 4 onto the numbered Database fields; any other index changes nothing.
	/// </summary>
	public void Database_Inventory_Active (int iNum, string iName)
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
	/// Clears the Database fields for one slot; any index outside 0 to 4 changes nothing.
	/// </summary>
	public void Database_Inventory_InActive (int iNum)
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
	/// Returns the first free slot from the local flags, e.g. {true, true, false, true, false}
	/// gives 2, or -1 when all five slots are filled.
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

	public void Camera_Drag_Check_Item (string collider_tag) 
	{ 
		Debug.Log(collider_tag);

		if(collider_tag == "Game_Bag_Button")
		{
			audio.PlayOneShot(Hat_Sound);
			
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

		// Moving the slot to layer 2 lets later raycasts pass through the dragged item and hit
		// what lies beneath it.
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
		// A z of 3 places the item three world units in front of the camera, under the pointer.
		Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint (				
			new Vector3( Input.mousePosition.x, Input.mousePosition.y, 3.00f));	
	}
}

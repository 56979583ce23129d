/*
 * Runs the village scene. On start it saves, copies the five inventory slots from Database and
 * gives each filled slot its material. It then stores the slots' home positions and hides soul gem
 * 6 if it has already been collected. Every frame, Village_Camera_Ray walks the character while an
 * arrow is held, writing Character's static flags. The same method shows the sign near the right
 * edge, collects the gem, toggles the bag and drags items. Sign_Box_Choice then handles clicks on
 * the sign and on the two exits. A drag starts when an item tag is pressed. The item follows the
 * cursor until release, and then every slot snaps back home.
 */
using UnityEngine;

public class Village_CameraRay : MonoBehaviour {
	
	// 캐릭터 관련
	public GameObject Character_Object;

	// 가방 관련
	public GameObject Bag_Button;
	public GameObject Bag_Box;

	// 게임 이동 화살표 및 재질 관련
	public GameObject Left_Arrow;
	public GameObject Right_Arrow;
	public GameObject SoulGem_6;

	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	
	// 묘지
	public GameObject Forest_Box;
	public GameObject Field_Box;

	// 수집품
	public GameObject Collection_Box_Object;

	// 소리
	public AudioClip Button_Sound;
	public AudioClip Item_Sound;
	public AudioClip Collection_Sound;
	public AudioClip Hat_Sound;
	public GameObject Foot_Sound;

	// 표지판
	public GameObject Sign_Box;
	/// <summary>
	/// True while the sign box is shown. It keeps the show and hide steps from repeating every
	/// frame.
	/// </summary>
	public bool Sign_Check;

	// Game_Item_Drag
	public Vector2 Drag_Check;
	
	/// <summary>
	/// Indexes 0–9 match the item names tested in Material_Change.
	/// </summary>
	public Material[] Game_Item_Material = new Material[10];
	
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;
	
	/// <summary>
	/// Drag_Item blocks arrow walking while it is true. Drag_Item_Code holds the tag of the pressed
	/// item, which Item_Drag compares against.
	/// </summary>
	public bool Drag_Item;
	public string Drag_Item_Code;
	public int Drag_Item_Num;
	
	/// <summary>
	/// Parallel arrays indexed by slot 0–4: name, object, home position and whether the slot holds
	/// an item.
	/// </summary>
	public string[] Game_Item_Name = new string[5];
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
	public bool[] Game_Item_Active_Check = new bool[5];

	public string Now_Game_Scene_Name;
	public _GameSaveLoad SaveLoad;

	// Use this for initialization
	void Start () {
		
		Database.Present_Scene_Name = "4_Village";
		Arrow_Material_Check = false;
		Arrow_Right_Check = false;
		
		Right_Arrow.renderer.material = Right_Arrow_Off;
		Left_Arrow.renderer.material = Left_Arrow_Off;

		Sign_Check = false;

		SaveLoad.SaveData ();

		// Inventory is read before the home positions are set. Drag state is also reset in
		// Initialize_Item_Positon.
		Inventory_Item_Check ();

		Initialize_Item_Positon ();

		Initialize_SoulGem ();
	}

	// Initialize SoulGem
	public void Initialize_SoulGem ()
	{
		if (Database.Collect_6) {
			SoulGem_6.SetActiveRecursively(false);
		}
	}

	// Game_Item_Active_Check
	public void Item_Active_Check ()
	{
		// Called right after the bag opens, so each slot's visibility follows its inventory flag.
		for (int array = 0; array <= 4; array++) {
			if (!Game_Item_Active_Check [array]) {
				Game_Item [array].active = false;
			} else {
				Game_Item [array].active = true;
			}
		}
	}

	// Item_Position_World
	public void Initialize_Item_Positon ()
	{
		Drag_Item = false;
		Drag_Item_Code = string.Empty;
		Drag_Item_Num = 0;
		
		// Home slots at z -6: slots 0–2 sit at x 90, 115 and 140, and slots 3–4 sit lower at x 90
		// and 115.
		Game_Item_Position [0].x = 90;
		Game_Item_Position [0].y = -40;
		Game_Item_Position [0].z = -6;
		
		Game_Item_Position [1].x = 115;
		Game_Item_Position [1].y = -25;
		Game_Item_Position [1].z = -6;
		
		Game_Item_Position [2].x = 140;
		Game_Item_Position [2].y = -35;
		Game_Item_Position [2].z = -6;
		
		Game_Item_Position [3].x = 90;
		Game_Item_Position [3].y = -70;
		Game_Item_Position [3].z = -6;
		
		Game_Item_Position [4].x = 115;
		Game_Item_Position [4].y = -55;
		Game_Item_Position [4].z = -6;
	}
	
	public void Inventory_Item_Check ()
	{
		// 게임 건내받은 인벤토리 아이템 체크
		Game_Item_Active_Check [0] = Database.Inventory_Active_1;
		Game_Item_Active_Check [1] = Database.Inventory_Active_2;
		Game_Item_Active_Check [2] = Database.Inventory_Active_3;
		Game_Item_Active_Check [3] = Database.Inventory_Active_4;
		Game_Item_Active_Check [4] = Database.Inventory_Active_5;
		
		// 게임 건내받은 인벤토리 아이템 이름 체크
		Game_Item_Name [0] = Database.Inventory_Item_1;
		Game_Item_Name [1] = Database.Inventory_Item_2;
		Game_Item_Name [2] = Database.Inventory_Item_3;
		Game_Item_Name [3] = Database.Inventory_Item_4;
		Game_Item_Name [4] = Database.Inventory_Item_5;
		
		// 게임 건내받은 인벤토리 아이템 재질 체크
		for (int array = 0; array <= 4; array++) {
			// Only filled slots are given a material; empty slots keep whatever they had.
			if (Game_Item_Active_Check [array]) {
				Game_Item [array].renderer.material = Material_Change (Game_Item_Name [array]);
			}
		}
	}
	
	public Material Material_Change (string item_name)
	{
		// The comparison is exact and case-sensitive. Example: "Game_Item_Trap" returns index 2,
		// while any unknown or empty name falls back to index 0.
		if (item_name == "Game_Item_Stone") {
			Debug.Log ("Change Material 0");
			
			return Game_Item_Material [0];
		} else if (item_name == "Game_Item_Apple") {
			Debug.Log ("Change Material 1");
			
			return Game_Item_Material [1];
		} else if (item_name == "Game_Item_Trap") {
			Debug.Log ("Change Material 2");
			
			return Game_Item_Material [2];
		} else if (item_name == "Game_Item_Shovel") {
			Debug.Log ("Change Material 3");
			
			return Game_Item_Material [3];
		} else if (item_name == "Game_Item_RedBall") {
			Debug.Log ("Change Material 4");
			
			return Game_Item_Material [4];
		} else if (item_name == "Game_Item_Sword") {
			Debug.Log ("Change Material 5");
			
			return Game_Item_Material [5];
		} else if (item_name == "Game_Item_BlindPotion") {
			Debug.Log ("Change Material 5");
			
			return Game_Item_Material [6];
		} else if (item_name == "Game_Item_FirstKey") {
			Debug.Log ("Change Material 5");
			
			return Game_Item_Material [7];
		} else if (item_name == "Game_Item_SecondKey") {
			Debug.Log ("Change Material 5");
			
			return Game_Item_Material [8];
		} else if (item_name == "Game_Item_ThirdKey") {
			Debug.Log ("Change Material 5");
			
			return Game_Item_Material [9];
		} else {
			// Default
			return Game_Item_Material [0];
		}
	}

	// Rest_Item_Position
	public void Reset_Item_Position ()
	{
		for (int array = 0; array <= 4; array++) {
			// Layer 0 undoes the layer 2 set when a drag starts.
			Game_Item [array].layer = 0;
			Game_Item [array].transform.position = Game_Item_Position [array];
		}
	}

	// Update is called once per frame
	void Update () {
	
		Village_Camera_Ray ();

		// Sign_Box_Choice
		Sign_Box_Choice ();
	}

	// Sign_Box_Choice
	public void Sign_Box_Choice () {

		// 마우스 좌표에서 Ray를 쏜다.
		Ray CameraRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		// Ray에 맞은 오브젝트
		RaycastHit hit;

		// Mouse Down
		if (Input.GetMouseButtonDown(0)) {
			// Ray에 충돌된 객체가 있으면 true 리턴
			if (Physics.Raycast (CameraRay, out hit)) {

				// Clicking the sign hides it and clears Sign_Check, so walking right past x 48
				// shows it again. This runs on the same click that Village_Camera_Ray also
				// handles.
				if (hit.collider.tag == "4_Village_SignBox") {
					Sign_Check = false;
					Sign_Box.SetActiveRecursively(false);
				}
				
				// The stored spawn has a nonzero x, so Character.Start moves the character there.
				// A false sight flag makes it start on the "Wait" clip.
				if (hit.collider.tag == "4_Village_Forest") {
					audio.PlayOneShot(Button_Sound);
					Database.Character_Position = new Vector3(-140,-15,0);
					Database.Lusca_Sight_Left = false;
					StaticFadeInOut.Static_FadeInOut_Check = true;
					StaticFadeInOut.Load_Scene_Name = "4_Village_2";
				} else if (hit.collider.tag == "4_Village_Field") {
					// The field exit leaves Database.Character_Position untouched.
					audio.PlayOneShot(Button_Sound);
					StaticFadeInOut.Static_FadeInOut_Check = true;
					StaticFadeInOut.Load_Scene_Name = "4_1_Village";
					Debug.Log("You Die");
				}
			}
		}
	}

	public void Village_Camera_Ray ()
	{
		// 마우스 좌표에서 Ray를 쏜다.
		Ray CameraRay = Camera.main.ScreenPointToRay (Input.mousePosition);

		// Ray에 맞은 오브젝트
		RaycastHit hit;

		// 마우스 왼쪽 버튼 체크
		if (Input.GetMouseButton (0) && !Drag_Item) {

			// Ray에 충돌된 객체가 있으면 true 리턴
			if (Physics.Raycast (CameraRay, out hit)) {

				// 화살표 충돌시
				if (hit.collider.tag == "Right_Arrow") {

					// 재질 ON/OFF 체크
					if (Arrow_Material_Check && !Arrow_Right_Check) {
						// The hold has moved from the left arrow to the right, so the lit arrow is
						// swapped.
						Right_Arrow.renderer.material = Right_Arrow_On;
						Left_Arrow.renderer.material = Left_Arrow_Off;
						Arrow_Right_Check = true;
					} else if (!Arrow_Material_Check) {
						// First lit frame since release: only the right arrow needs switching on.
						Right_Arrow.renderer.material = Right_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = true;
					}

					// 표지판 체크
					if (Character_Object.transform.position.x > 48) {
						// The sign appears on the first right-arrow frame with x above 48.
						// Example: at 48.5 it is shown once and Sign_Check holds it until the
						// character walks left below 48 or the sign is clicked.
						if (!Sign_Check) {
							Sign_Box.SetActiveRecursively(true);
							Sign_Check = true;
						}
					}

					// 캐릭터 겜 씬이동 체크
					if (Character_Object.transform.position.x <= 50) {
						// Moves while x ≤ 50, so from 50 the character steps to 51 and then stops.
						// The left limit works the same way, ending near -141.
						Character_Object.transform.position += new Vector3 (1,0,0);
					}

					// Character.Waiting_Check reads this time each frame and plays the idle clip
					// 0.1 s after the presses stop. It also switches its own Foot_Sound reference
					// off.
					Character.Check_Input_ArrowTime = Time.time;
					
					if (!Character.Animation_Right) {
						// Footsteps start only on the first frame of a direction change, together
						// with the walk clip.
						Foot_Sound.active = true;
						Character.Animation_Right = true;
						Character_Object.animation.Play("Right");
					}
					
					if (Character.Not_Input_Arrow) {
						Character.Not_Input_Arrow = false;
					}
					
					if (Character.Animation_Left) {
						Character.Animation_Left = false;
					}
				}
				
				// 화살표 충돌시
				else if (hit.collider.tag == "Left_Arrow") {
					
					// 재질 ON/OFF 체크
					if (Arrow_Material_Check && Arrow_Right_Check) {
						Left_Arrow.renderer.material = Left_Arrow_On;
						Right_Arrow.renderer.material = Right_Arrow_Off;
						Arrow_Right_Check = false;
					} else if (!Arrow_Material_Check) {
						Left_Arrow.renderer.material = Left_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = false;
					}

					// 표지판 체크
					if (Character_Object.transform.position.x < 48) {
						if (Sign_Check) {
							Sign_Box.SetActiveRecursively(false);
							Sign_Check = false;
						}
					}
					
					// 캐릭터 겜 씬이동 체크
					if (Character_Object.transform.position.x >= -140) {
						Character_Object.transform.position += new Vector3 (-1,0,0);
					}

					Character.Check_Input_ArrowTime = Time.time;
							
					if (!Character.Animation_Left) {
						Foot_Sound.active = true;
						Character.Animation_Left = true;
						Character_Object.animation.Play("Left");
					}
					
					if (Character.Not_Input_Arrow) {
						Character.Not_Input_Arrow = false;
					}
					
					if (Character.Animation_Right) {
						Character.Animation_Right = false;
					}
				}

				// Soul_Gem Collecting
				else if (hit.collider.tag == "SoulGem_6") {
					// Collect_6 makes Initialize_SoulGem hide the gem whenever the scene is loaded
					// again.
					audio.PlayOneShot(Collection_Sound);
					Database.Collect_6 = true;
					SoulGem_6.SetActiveRecursively(false);
					Collection_Box.Initialize_Check = false;
				}
			}
		} else {
			// Runs when the button is up, or during a drag. The flag limits the material reset to
			// one frame.
			if (Arrow_Material_Check) {
				Arrow_Material_Check = false;
				Arrow_Right_Check = false;
				Left_Arrow.renderer.material = Left_Arrow_Off;
				Right_Arrow.renderer.material = Right_Arrow_Off;
			}
		}
		
		// Game_Item_Click
		if (Input.GetMouseButtonDown (0) && Physics.Raycast (CameraRay, out hit)) {
			Camera_Drag_Check_Item (hit.collider.tag);
		}
		
		// Game_Item_Drag
		if (Drag_Item) {
			Item_Drag ();
		}
		
		// Game_Item_Drag_Save
		if (Input.GetMouseButtonUp (0) && Drag_Item) {
			
			// Ray에 충돌된 객체가 있으면 true 리턴
			if (Physics.Raycast (CameraRay, out hit)) {
				// The item returns to its slot whatever the ray hits on release, and all five
				// slots are reset.
				Reset_Item_Position ();
			} else {
				Reset_Item_Position ();
			}
			
			// Drag_Item_Num keeps the last slot number.
			Drag_Item = false;
			Drag_Item_Code = string.Empty;
		}
	}
	
	public void Camera_Drag_Check_Item (string collider_tag)
	{
		// Bag_Button
		if (collider_tag == "Game_Bag_Button") {
			// Bag_Box's active state chooses between the opening "Hat_Spin" clip and the closing
			// "Hat_Spin_Back" clip.
			if (!Bag_Box.active) {
				audio.PlayOneShot(Hat_Sound);
				Bag_Button.animation.Play("Hat_Spin");
				Bag_Box.SetActiveRecursively (true);
				Item_Active_Check ();
			} else if (Bag_Box.active) {
				audio.PlayOneShot(Hat_Sound);
				Bag_Button.animation.Play("Hat_Spin_Back");
				Bag_Box.SetActiveRecursively (false);
			}
		}
		
		// Game_Item_0
		if (collider_tag == "Game_Item_0") {
			// Layer 2 is Unity's built-in Ignore Raycast layer, so rays pass through the dragged
			// item until Reset_Item_Position sets it back to 0.
			Game_Item [0].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 0;
			Drag_Item_Code = collider_tag;
		} // Game_Item_1
		else if (collider_tag == "Game_Item_1") {
			Game_Item [1].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 1;
			Drag_Item_Code = collider_tag;
		} // Game_Item_2
		else if (collider_tag == "Game_Item_2") {
			Game_Item [2].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 2;
			Drag_Item_Code = collider_tag;
		} // Game_Item_3
		else if (collider_tag == "Game_Item_3") {
			Game_Item [3].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 3;
			Drag_Item_Code = collider_tag;
		} // Game_Item_4
		else if (collider_tag == "Game_Item_4") {
			Game_Item [4].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 4;
			Drag_Item_Code = collider_tag;
		}
	}
	
	public void Item_Drag ()
	{
		if (Drag_Item_Code == "Game_Item_0") {
			// A screen z of 3 places the item 3 units in front of the camera under the cursor.
			// Drag_Check keeps only its x and y.
			Game_Item [0].transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 3));
			Drag_Check = Game_Item [0].transform.position;
		} else if (Drag_Item_Code == "Game_Item_1") {
			Game_Item [1].transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 3));
			Drag_Check = Game_Item [1].transform.position;
		} else if (Drag_Item_Code == "Game_Item_2") {
			Game_Item [2].transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 3));
			Drag_Check = Game_Item [2].transform.position;
		} else if (Drag_Item_Code == "Game_Item_3") {
			Game_Item [3].transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 3));
			Drag_Check = Game_Item [3].transform.position;
		} else if (Drag_Item_Code == "Game_Item_4") {
			Game_Item [4].transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 3));
			Drag_Check = Game_Item [4].transform.position;
		}
	}
}

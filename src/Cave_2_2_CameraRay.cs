/*
 * Reads mouse input every frame for a cave scene that walks the character sideways, opens an
 * inventory bag and drags items. Holding the button on an arrow moves the character one unit per
 * frame and, past the edge, asks the fader to load a neighbouring scene. A click either toggles
 * the bag or picks up an item slot. While an item is held it follows the cursor, and holding the
 * sword over the Poy collider cuts it and records that in Database. Start must run first: it
 * copies the five inventory slots out of Database and stores the home positions that every release
 * snaps back to.
 */
using UnityEngine;

public class Cave_2_2_CameraRay : MonoBehaviour {
	
	public GameObject Character_Object;
	
	//Inventory
	public GameObject Bag_Button;
	public GameObject Bag_Box;
	/// <summary>
	/// Indexed by Material_Change, which uses ten entries, one per known item name, with index 0
	/// also serving as the fallback.
	/// </summary>
	public Material[] Game_Item_Material = new Material[10];
	public string[] Game_Item_Name = new string[5];
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
	/// <summary>
	/// Slot i is occupied when true; filled from Database.Inventory_Active_1 to 5 in
	/// Inventory_Item_Check.
	/// </summary>
	public bool[] Game_Item_Active_Check = new bool[5];
	
	//Arrow
	public GameObject Left_Arrow;
	public GameObject Right_Arrow;
	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	/// <summary>
	/// True while an arrow shows its On material, and Arrow_Right_Check says which one, so a held
	/// arrow is re-skinned only when the side changes.
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;
	
	//Drag
	public Vector2 Drag_Check;
	/// <summary>
	/// While true, arrow walking is blocked and Item_Drag moves the item every frame until the
	/// button is released.
	/// </summary>
	public bool Drag_Item;
	public string Drag_Item_Code;
	/// <summary>
	/// Index into Game_Item of the held object; Drag_Item_Code holds its item name, which the Poy
	/// check compares with the sword name.
	/// </summary>
	public int Drag_Item_Num;
	
	public AudioClip Button_On_Sound;
	public AudioClip Button_Off_Sound;
	public AudioClip Slash_Sound;
	public AudioClip Item_Sound;
	public AudioClip Missing_Sound;
	public AudioClip Collection_Sound;
	public AudioClip Hat_Sound;
	
	public GameObject Foot_Sound;
	
	public GameObject Poy;
	public GameObject Poy_Cut_Object;
	public GameObject Poy_Sound;
	// Use this for initialization
	
	public _GameSaveLoad SaveLoad;
	/// <summary>
	/// The scene name is set before SaveData so the save records this scene, and slots are loaded
	/// before positions are stored.
	/// </summary>
	void Start () {
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
		
		Database.Present_Scene_Name = "6_Cave_2_2";
		SaveLoad.SaveData();
		Inventory_Item_Check();
		Initialize_Item_Positon();
		Initial_Game_Item();
		
	}
	
	/// <summary>
	/// Hides Poy on entry when it was already cut in an earlier visit.
	/// </summary>
	public void Initial_Game_Item(){
		if(Database.Remove_Trap_Monster2){
			Poy.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Called right after the bag box is activated recursively, so any slot flagged empty is
	/// switched back off.
	/// </summary>
	public void Item_Active_Check(){
		for(int i = 0; i <= 4; i++){
			if(!Game_Item_Active_Check[i]){
				Game_Item[i].active = false;
			}else{
				Game_Item[i].active = true;
			}
		}
	}
	
	/// <summary>
	/// Clears the drag state and stores the home position of each slot, which Reset_Item_Position
	/// restores; all use the same depth of -6.
	/// </summary>
	public void Initialize_Item_Positon(){
		Drag_Item = false;
		Drag_Item_Code = string.Empty;
		Drag_Item_Num = 0;
		
		Game_Item_Position[0] = new Vector3(90.0f, -40.0f, -6.0f);
		Game_Item_Position[1] = new Vector3(115.0f, -25.0f, -6.0f);
		Game_Item_Position[2] = new Vector3(140.0f, -35.0f, -6.0f);
		Game_Item_Position[3] = new Vector3(90.0f, -70.0f, -6.0f);
		Game_Item_Position[4] = new Vector3(115.0f, -55.0f, -6.0f);
	}
	
	
	
	/// <summary>
	/// Only occupied slots get a new material; empty slots keep whatever material they already had.
	/// </summary>
	public void Inventory_Item_Check(){
		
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
		for(int i = 0; i <= 4; i++){
			
			if(Game_Item_Active_Check[i]== true){				
				Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);				
			}
		}
	}
	
	
	/// <summary>
	/// Maps an item name to a material by fixed index, for example "Game_Item_Sword" gives index 5;
	/// an unknown or empty name returns index 0, the same as the stone.
	/// </summary>
	public Material Material_Change(string item_name){
		
		if(item_name == "Game_Item_Stone"){
			Debug.Log("Change Material 0");
			return Game_Item_Material[0];
		}else if(item_name == "Game_Item_Apple"){
			Debug.Log("Change Material 1");
			return Game_Item_Material[1];
		}else if(item_name == "Game_Item_Trap"){
			Debug.Log("Change Material 2");
			return Game_Item_Material[2];
		}else if(item_name == "Game_Item_Shovel"){
			Debug.Log("Change Material 3");
			return Game_Item_Material[3];
		}else if(item_name == "Game_Item_RedBall"){
			Debug.Log("Change Material 4");
			return Game_Item_Material[4];
		}else if(item_name == "Game_Item_Sword"){
			Debug.Log("Change Material 5");
			return Game_Item_Material[5];
		}else if(item_name == "Game_Item_BlindPotion"){
			Debug.Log("Change Material 5");
			return Game_Item_Material[6];
		}else if(item_name == "Game_Item_FirstKey"){
			Debug.Log("Change Material 5");
			return Game_Item_Material[7];
		}else if(item_name == "Game_Item_SecondKey"){
			Debug.Log("Change Material 5");
			return Game_Item_Material[8];
		}else if(item_name == "Game_Item_ThirdKey"){
			Debug.Log("Change Material 5");
			return Game_Item_Material[9];
		}else{
			return Game_Item_Material[0];
		}
	}
	
	/// <summary>
	/// Undoes the layer 2 set at pick-up, so the items can be hit by rays again.
	/// </summary>
	public void Reset_Item_Position(){
		for(int i = 0; i <= 4; i++){
			Game_Item[i].layer = 0;
			Game_Item[i].transform.position = Game_Item_Position[i];
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		Village_Camera_Ray();
	}

	
	
	//Village Input Function
	public void Village_Camera_Ray(){
		// One cursor ray is shared by the arrow test, the click test and the Poy test below.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		//Arrow Input
		
		if(Input.GetMouseButton(0) && !Drag_Item){
			if( Physics.Raycast(ray,out hit) && Character_Object.active){
				
				
				
				if(hit.collider.tag == "Right_Arrow"){				
					if(Arrow_Material_Check && !Arrow_Right_Check){
						Right_Arrow.renderer.material = Right_Arrow_On;
						Left_Arrow.renderer.material = Left_Arrow_Off;
						Arrow_Right_Check = true;
					}else if(!Arrow_Material_Check){
						Right_Arrow.renderer.material = Right_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = true;
					}
					
					// Moves while x is at most 140, so from 140.0 the character steps to 141 and
					// the next held frame starts the transition.
					if (Character_Object.transform.position.x <= 140.0f){
						Character_Object.transform.position += new Vector3(1 , 0, 0);
					}else if(!StaticFadeInOut.Static_FadeInOut_Check){
						Database.Character_Position = new Vector3(-140f, -15f, 0f);
						Database.Lusca_Sight_Left = false;
						StaticFadeInOut.Static_FadeInOut_Check = true;
						StaticFadeInOut.Load_Scene_Name = "6_Cave_2_3";						
					}
					
					//Character Animation
					Character.Check_Input_ArrowTime = Time.time;
					// The animation and footstep object are started only on the first frame of
					// walking right, not every frame.
					if(!Character.Animation_Right){
						Character.Animation_Right = true;
						Character_Object.animation.Play("Right");					
						
						//Sound Active
						Foot_Sound.active = true;
					}
					
					if(Character.Not_Input_Arrow){
						Character.Not_Input_Arrow = false;
					}
					
					if(Character.Animation_Left){				
						Character.Animation_Left = false;
					}
					
					
				}else if(hit.collider.tag == "Left_Arrow"){	
					if(Arrow_Material_Check && Arrow_Right_Check){
						Left_Arrow.renderer.material = Left_Arrow_On;
						Right_Arrow.renderer.material = Right_Arrow_Off;
						Arrow_Right_Check = false;
					}else if(!Arrow_Material_Check){
						Left_Arrow.renderer.material = Left_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = false;
					}
					
					// Mirror of the right arrow: from -140.0 a step goes to -141, then the next
					// held frame loads the previous scene with the character placed at its right
					// edge.
					if (Character_Object.transform.position.x >= -140.0f){
						Character_Object.transform.position += new Vector3(-1 , 0, 0);
					}else if(!StaticFadeInOut.Static_FadeInOut_Check){
						Database.Character_Position = new Vector3(140f, -15f, 0f);
						Database.Lusca_Sight_Left = true;
						StaticFadeInOut.Static_FadeInOut_Check = true;
						StaticFadeInOut.Load_Scene_Name = "6_Cave_2_1";
					}
					
					//Character Animation
					Character.Check_Input_ArrowTime = Time.time;
					if(!Character.Animation_Left){					
						Character.Animation_Left = true;
						Character_Object.animation.Play("Left");
						Foot_Sound.active = true;
					}
					
					if(Character.Not_Input_Arrow){
						Character.Not_Input_Arrow = false;
					}
					
					if(Character.Animation_Right){
						Character.Animation_Right = false;
					}
					
					
				}
				
			}
			
		}else{
			// Runs once after release, turning both arrows back to Off and clearing both flags.
			if(Arrow_Material_Check){
				Arrow_Material_Check = false;
				Arrow_Right_Check = false;
				Left_Arrow.renderer.material = Left_Arrow_Off;
				Right_Arrow.renderer.material = Right_Arrow_Off;
			}
		}
		
		
		//Click Object
		if(Input.GetMouseButtonDown(0)){
			if(Physics.Raycast(ray, out hit)){
				Get_Item(hit.collider.tag);
				Camera_Drag_Check_Item(hit.collider.tag);
			}
		}
		
		if(Drag_Item){
			Item_Drag();
			
			// Works because the held item sits on layer 2, which Unity raycasts ignore, so the ray
			// reaches Poy under it; Poy is switched off here, so later frames no longer hit it.
			if(Physics.Raycast(ray, out hit) && hit.collider.tag == "6_2_2_Poy" && Drag_Item_Code == "Game_Item_Sword"){
				
				//Sound Active
				audio.PlayOneShot(Slash_Sound);
				Poy_Sound.active = false;
				//본 그림
				hit.collider.gameObject.active = false;
				
				//남은 오브젝트 활성화
				Poy_Cut_Object.active = true;
				
				Database.Remove_Trap_Monster2 = true;
			}	
		}	
		
		// Both branches play the same sound and snap every item home, so a release never uses up
		// the item; Drag_Item_Num is left as is and only read while Drag_Item is true.
		if(Input.GetMouseButtonUp(0) && Drag_Item){
			
			
			if(Physics.Raycast(ray, out hit)){			
				audio.PlayOneShot(Missing_Sound);
				Reset_Item_Position();
				
			}else{
				//Sound Active
				audio.PlayOneShot(Missing_Sound);
				Reset_Item_Position();	
				
				
			}
			Drag_Item = false;
			Drag_Item_Code = string.Empty;
		}
	}
	public void Get_Item(string collider_tag){
	}
	
	/// <summary>
	/// Shows the slot object only when the bag box is open, so a closed bag stays hidden.
	/// </summary>
	public void Get_Item_Box_Active_Check(int iNum){
		
		
		if(Bag_Box.active){				
			Game_Item[iNum].active = true;
			
		}
		
	}
	
	/// <summary>
	/// Writes slot iNum to Database; any iNum outside 0 to 4 changes nothing.
	/// </summary>
	public void Database_Inventory_Active(int iNum, string iName){
		if(iNum == 0){
			Database.Inventory_Active_1 = true;
			Database.Inventory_Item_1 = iName;
		}else if(iNum == 1){
			Database.Inventory_Active_2 = true;
			Database.Inventory_Item_2 = iName;
		}else if(iNum == 2){
			Database.Inventory_Active_3 = true;
			Database.Inventory_Item_3 = iName;
		}else if(iNum == 3){
			Database.Inventory_Active_4 = true;
			Database.Inventory_Item_4 = iName;
		}else if(iNum == 4){
			Database.Inventory_Active_5 = true;
			Database.Inventory_Item_5 = iName;
		}
	}
	
	/// <summary>
	/// Clears slot iNum in Database; like the setter, indexes outside 0 to 4 are ignored.
	/// </summary>
	public void Database_Inventory_InActive(int iNum){
		if(iNum == 0){
			Database.Inventory_Active_1 = false;
			Database.Inventory_Item_1 = string.Empty;
		}else if(iNum == 1){
			Database.Inventory_Active_2 = false;
			Database.Inventory_Item_2 = string.Empty;
		}else if(iNum == 2){
			Database.Inventory_Active_3 = false;
			Database.Inventory_Item_3 = string.Empty;
		}else if(iNum == 3){
			Database.Inventory_Active_4 = false;
			Database.Inventory_Item_4 = string.Empty;
		}else if(iNum == 4){
			Database.Inventory_Active_5 = false;
			Database.Inventory_Item_5 = string.Empty;
		}
	}
	
	/// <summary>
	/// Returns the first empty slot index, or -1 when all five are full; it reads the local flags,
	/// which only match Database as of the last Inventory_Item_Check.
	/// </summary>
	public int Blank_Inventory_Num(){
		for(int i = 0; i <= 4; i++){
			if(Game_Item_Active_Check[i] == false){
				return i;
			}
		}
		Debug.Log("Full Inventory");
		return -1;       
	}
	
	
	public void Camera_Drag_Check_Item(string collider_tag){
		Debug.Log(collider_tag);
		// Toggles the bag with the spin animation; opening also re-applies slot visibility through
		// Item_Active_Check.
		if(collider_tag == "Game_Bag_Button"){
			//Sound Active
			audio.PlayOneShot(Hat_Sound);
			if(!Bag_Box.active){		
				Bag_Button.animation.Play("Hat_Spin");				
				Bag_Box.SetActiveRecursively(true);
				Item_Active_Check();
				
			}else if(Bag_Box.active){
				Bag_Button.animation.Play("Hat_Spin_Back");				
				Bag_Box.SetActiveRecursively(false);
			}
		}
		
		
		// Picking up a slot moves it to layer 2 so rays pass through it, and records its index and
		// item name for the drag.
		if(collider_tag == "Game_Item_0"){
			Game_Item[0].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 0;
			Drag_Item_Code = Game_Item_Name[0];
			
		}else if(collider_tag == "Game_Item_1"){
			Game_Item[1].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 1;
			Drag_Item_Code = Game_Item_Name[1];
			
		}else if(collider_tag == "Game_Item_2"){
			Game_Item[2].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 2;
			Drag_Item_Code = Game_Item_Name[2];
			
		}else if(collider_tag == "Game_Item_3"){
			Game_Item[3].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 3;
			Drag_Item_Code = Game_Item_Name[3];
			
		}else if(collider_tag == "Game_Item_4"){
			Game_Item[4].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 4;
			Drag_Item_Code = Game_Item_Name[4];
			
		}
	}
	
	public void Item_Drag(){
		// The z value of 3 is the distance from the camera, so the held item floats at a fixed
		// depth in front of it.
		Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y, 3.0f));
	}
	
}

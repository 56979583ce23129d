/*
 * Runs one forest scene. Each frame it casts a ray from the mouse through the main camera. Held
 * arrows walk the character, and past x 140 or -140 a fade to the next scene is queued. Clicks
 * pick up the shovel or red ball, toggle the bag and collect the soul gem. Inventory lives in five
 * parallel slot arrays that are loaded from and written back to static Database fields slot by
 * slot. Dropping the shovel on either colour-ground trap removes it, and a balloon shows while the
 * character stands near a trap still in place.
 */
using UnityEngine;

public class Forest_2_CameraRay : MonoBehaviour {

	public GameObject Character_Object;
	
	public GameObject Bag_Button;
	public GameObject Bag_Box;
	
	/// <summary>
	/// Indexed by Material_Change: ten entries, one per known item name, with index 0 also the
	/// fallback for unknown names.
	/// </summary>
	public Material[] Game_Item_Material = new Material[10];
	public string[] Game_Item_Name = new string[5];
	/// <summary>
	/// Index i of Game_Item, Game_Item_Name, Game_Item_Active_Check and Game_Item_Position all
	/// describe the same inventory slot; the loops here assume exactly five slots, indices 0 to 4.
	/// </summary>
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
	
	public GameObject Shovel_Object;
	public GameObject RedBall_Object;
	
	public GameObject Balloon_Object;
	/// <summary>
	/// Once set in Update, after both traps are removed, the balloon logic is skipped for the rest
	/// of the scene.
	/// </summary>
	public bool Balloon_InActive;
	
	public bool[] Game_Item_Active_Check = new bool[5];
	
	public GameObject SoulGem_5;
	
	public GameObject Left_Arrow;
	public GameObject Right_Arrow;
	
	public GameObject ColorGround_Object;
	public GameObject ColorGround_Object_2;
	
	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	
	/// <summary>
	/// Arrow_Material_Check is true while an arrow is held and its On material shows;
	/// Arrow_Right_Check records which arrow, so switching arrows mid-hold swaps the two materials
	/// once rather than every frame.
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;	
	
	public AudioClip Button_Sound;
	public AudioClip Item_Sound;
	public AudioClip Missing_Sound;
	public AudioClip Cut_Sound;
	public AudioClip Collection_Sound;
	public AudioClip Hat_Sound;
	public GameObject Foot_Sound;
	
	public Vector2 Drag_Check;
	public bool Drag_Item;
	/// <summary>
	/// Set when a slot object is pressed: Drag_Item_Num picks the slot that follows the cursor and
	/// Drag_Item_Code holds its item name, which is checked on release.
	/// </summary>
	public string Drag_Item_Code;
	public int Drag_Item_Num;
	
	public string Now_Game_Scene_Name;
	
	public _GameSaveLoad SaveLoad;
	
	// Use this for initialization
	void Start () {
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
		// The scene name is recorded before SaveData so the save refers to this scene, and the
		// slot arrays are loaded from Database before any pickup or drag can touch them.
		Database.Present_Scene_Name = "5_Forest_2";
		SaveLoad.SaveData();
		Inventory_Item_Check();
		Initialize_Item_Positon();
		Initial_Game_Item();
	}
	
	/// <summary>
	/// Restores world objects from saved flags: taken or used items are hidden, and a removed trap
	/// reveals what it covered. The trap checks run after the item checks, so on a conflict they
	/// decide the final state.
	/// </summary>
	public void Initial_Game_Item(){
		if(Database.Get_Item_Shovel || Database.Used_Item_Shovel){
			Shovel_Object.active = false;	
		}
		if(Database.Get_Item_RedBall || Database.Used_Item_RedBall){
			RedBall_Object.active = false;	
		}
		
		if(Database.Remove_Trap_ColorGround){
			ColorGround_Object.active = false;
			if(!Database.Get_Item_RedBall){
				RedBall_Object.active = true;	
			}
		}
		
		if(Database.Remove_Trap_ColorGround_2){
			ColorGround_Object_2.active = false;
			// The soul gem is shown only once the second trap is gone and the gem has not been
			// collected.
			if(Database.Collect_5){
				SoulGem_5.SetActiveRecursively(false);
			}else{
				SoulGem_5.SetActiveRecursively(true);
			}
		}
	}
	
	/// <summary>
	/// Applies the slot flags to the slot objects; called when the bag opens so only occupied slots
	/// appear.
	/// </summary>
	public void Item_Active_Check(){
		for(int i = 0; i <= 4; i ++){
			if(Game_Item_Active_Check[i]){
				Game_Item[i].active = true;
			}else{
				Game_Item[i].active = false;	
			}
		}
	}
	
	/// <summary>
	/// Clears the drag state and sets the home positions that Reset_Item_Position snaps the slot
	/// objects back to.
	/// </summary>
	public void Initialize_Item_Positon(){
		Drag_Item = false;
		Drag_Item_Code = string.Empty;
		Drag_Item_Num = 0;
		
		Game_Item_Position[0] = new Vector3(90f,-40f,-6f);
		Game_Item_Position[1] = new Vector3(115f,-25f,-6f);
		Game_Item_Position[2] = new Vector3(140f,-35f,-6f);
		Game_Item_Position[3] = new Vector3(90f,-70f,-6f);
		Game_Item_Position[4] = new Vector3(115f,-55f,-6f);
	}
	
	/// <summary>
	/// Copies the five Database slots into the local arrays and gives each occupied slot the
	/// material for its item name; empty slots keep whatever material they had.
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
		
		//Change Material
		for(int i = 0; i <= 4; i ++){
			if(Game_Item_Active_Check[i]){
				Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
			}
		}
	}
	
	
		
	/// <summary>
	/// Maps an item name to a material by fixed index, for example "Game_Item_RedBall" gives index
	/// 4. Any unmatched name, including an empty one, falls back to index 0.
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
		}
		
		return Game_Item_Material[0];
	}
	
	/// <summary>
	/// Returns every slot object to its home position and to layer 0. This undoes the layer 2 set
	/// when a drag starts; layer 2 is Unity's Ignore Raycast layer, so the dragged item never
	/// blocks the drop raycast.
	/// </summary>
	public void Reset_Item_Position(){
		for(int i = 0; i <= 4; i ++){
			Game_Item[i].layer = 0;
			Game_Item[i].transform.position = Game_Item_Position[i];	
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Input runs first, so trap flags set by a drop this frame are already seen by the balloon
		// checks below.
		Village_Camera_Ray();
		
		if(!Balloon_InActive){
			if(!Balloon_Object.active){
				// The balloon appears between x -60 and -30 while the second trap remains, or
				// between x 80 and 100 while the first remains. For example, at x 90 with the
				// first trap in place it shows and plays its animation.
				if(!Database.Remove_Trap_ColorGround_2 && Character_Object.transform.position.x > -60f && Character_Object.transform.position.x < -30f){
					Balloon_Object.active = true;
					Balloon_Object.animation.Play("Balloon_Animation");
				}else if(!Database.Remove_Trap_ColorGround){
					if(Character_Object.transform.position.x > 80f && Character_Object.transform.position.x < 100f){
						Balloon_Object.active = true;
						Balloon_Object.animation.Play("Balloon_Animation");
					}
				}
			}else{
				// With both traps gone, the balloon is switched off for good through
				// Balloon_InActive.
				if(Database.Remove_Trap_ColorGround && Database.Remove_Trap_ColorGround_2){
					Balloon_InActive = true;
					Balloon_Object.SetActiveRecursively(false);	
				}else{
					// A visible balloon hides when the character leaves both zones, or when the
					// trap for the zone they stand in has been removed. The branch above can show
					// it again on a later frame.
					if((Character_Object.transform.position.x > -60f && Character_Object.transform.position.x < -30f) || 
						(Character_Object.transform.position.x > 80f && Character_Object.transform.position.x < 100f)){
						
						//Place S1
						if(Character_Object.transform.position.x > -60f && Character_Object.transform.position.x < -30f){
							if(Database.Remove_Trap_ColorGround_2){
								Debug.Log("bbb");
								Balloon_Object.SetActiveRecursively(false);
							}
						}else if(Character_Object.transform.position.x > 80f && Character_Object.transform.position.x < 100f){
							if(Database.Remove_Trap_ColorGround){
								Debug.Log("ccc");
								Balloon_Object.SetActiveRecursively(false);		
							}
						}
					}else{
						Debug.Log("aaa");
						Balloon_Object.SetActiveRecursively(false);	
					}
				}
			}
		}
		
	}
	
	//Village Camera Ray
	public void Village_Camera_Ray(){
		// One ray from the cursor serves the held, pressed and released checks of this frame.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		

		// Holding the button walks the character only when no item is being dragged.
		if(Input.GetMouseButton(0) && !Drag_Item){
			if(Physics.Raycast(ray,out hit)){
				//Right Move
				if(hit.collider.tag == "Right_Arrow"){
				
					if(Arrow_Material_Check && !Arrow_Right_Check){
						//Render Material
						Right_Arrow.renderer.material = Right_Arrow_On;
						Left_Arrow.renderer.material = Left_Arrow_Off;
						Arrow_Right_Check = true;	
					}else if(!Arrow_Material_Check){
						//Render Material
						Right_Arrow.renderer.material = Right_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = true;
					}
				
					//Village Change	
					if(Character_Object.transform.position.x <= 140f){
						Character_Object.transform.position = Character_Object.transform.position + new Vector3(1f,0,0); 
					}else{
 						if(!StaticFadeInOut.Static_FadeInOut_Check){
							Database.Character_Position = new Vector3(-140f,-15f,0f);
							Database.Lusca_Sight_Left = false;
							
							StaticFadeInOut.Static_FadeInOut_Check = true;
							StaticFadeInOut.Load_Scene_Name = "5_Forest_3";
						}
					}
					
					//Animation
					
					
					Character.Check_Input_ArrowTime = Time.time;
					
					// The walk animation and footstep object start only on the first frame of a
					// rightward hold; clearing Animation_Left lets a later left press restart its
					// own animation.
					if(!Character.Animation_Right){
						Character.Animation_Right = true;
						Character_Object.animation.Play("Right");
						Foot_Sound.active = true;
					}
					
					if(Character.Not_Input_Arrow){
						Character.Not_Input_Arrow = false;	
					}
					
					if(Character.Animation_Left){
						Character.Animation_Left = false;
					}
					
				//Left Move
				}else if(hit.collider.tag == "Left_Arrow"){
					
					// Same material handling as the right arrow, with the roles of the two arrows
					// swapped.
					if(Arrow_Material_Check && Arrow_Right_Check){
						//Render Material
						Left_Arrow.renderer.material = Left_Arrow_On;
						Right_Arrow.renderer.material = Right_Arrow_Off;
						Arrow_Right_Check = false;	
					}else if(!Arrow_Material_Check){
						//Render Material
						Left_Arrow.renderer.material = Left_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = false;
					}
				
					//Village Change	
					if(Character_Object.transform.position.x >= -140f){
						Character_Object.transform.position = Character_Object.transform.position + new Vector3(-1f,0,0); 
					}else{
 						if(!StaticFadeInOut.Static_FadeInOut_Check){
							Database.Character_Position = new Vector3(140f,-15f,0f);
							Database.Lusca_Sight_Left = true;
							
							StaticFadeInOut.Static_FadeInOut_Check = true;
							StaticFadeInOut.Load_Scene_Name = "5_Forest_1";
						}
					}
					
					//Animation
					Character.Check_Input_ArrowTime = Time.time;
					
					// The left animation starts once per hold; clearing Animation_Right lets a
					// later right press restart its animation.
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
					
				}else if(hit.collider.tag == "SoulGem_5"){
					// Setting Collect_5 keeps the gem hidden on later loads through
					// Initial_Game_Item.
					audio.PlayOneShot(Collection_Sound);
						
					Database.Collect_5 = true;
					SoulGem_5.SetActiveRecursively(false);
					Collection_Box.Initialize_Check = false;
				}
			}
		}else{
			// When the button is up or a drag is active, both arrows go back to their Off
			// materials once.
			if(Arrow_Material_Check){
					Arrow_Material_Check = false;
					Arrow_Right_Check = false;
					Left_Arrow.renderer.material = Left_Arrow_Off;
					Right_Arrow.renderer.material = Right_Arrow_Off;	
			}
		}
		
		// A fresh press is passed both to pickup and to bag or slot selection; each ignores tags
		// it does not handle.
		if(Input.GetMouseButtonDown(0)){
			if(Physics.Raycast(ray,out hit)){
				//Item Collect
				Get_Item(hit.collider.tag);
				
				//Camera Drag item
				Camera_Drag_Check_Item(hit.collider.tag);
				
			}
		}
		
		// While dragging, the slot object follows the cursor every frame until release.
		if(Drag_Item){
			Item_Drag();
		}

		if(Input.GetMouseButtonUp(0)){
			if(Drag_Item){
				if(Physics.Raycast(ray,out hit)){
					// The shovel on the real trap is used up. Its slot is emptied locally and in
					// Database, the trap object is hidden, and the red ball appears if it was
					// never taken or used. Any other item dropped there just returns home.
					if(hit.collider.tag == "5_2_Forest_ColorGround"){
						if(Drag_Item_Code == "Game_Item_Shovel"){
							//FX Sound Start
							audio.PlayOneShot(Button_Sound);
								
							if(!Database.Get_Item_RedBall && !Database.Used_Item_RedBall){
								RedBall_Object.active = true;
							}
							hit.collider.gameObject.active = false;
							
							Game_Item[Drag_Item_Num].active = false;
							Game_Item_Active_Check[Drag_Item_Num] = false;
							Game_Item_Name[Drag_Item_Num] = string.Empty;
							Database_Inventory_InActive(Drag_Item_Num);
							
							Database.Remove_Trap_ColorGround = true;
						}
						
						Reset_Item_Position();
						
					}else if(hit.collider.tag == "5_2_Forest_ColorGround_Fake"){
						// The shovel on the second trap reveals the soul gem if it is not yet
						// collected; the shovel's slot is not changed.
						if(Drag_Item_Code == "Game_Item_Shovel"){
							//FX Sound Start
							audio.PlayOneShot(Button_Sound);
							
							if(!Database.Collect_5){
								SoulGem_5.SetActiveRecursively(true);	
							}
							hit.collider.gameObject.active = false;
							
							Database.Remove_Trap_ColorGround_2 = true;
						}
						
						Reset_Item_Position();
						
					}else{
						//Drag Item
						audio.PlayOneShot(Missing_Sound);
						
						// A drop on anything else, or on nothing, plays the miss sound and sends
						// every slot object home.
						Reset_Item_Position();
					}
				}else{
					//Drag Item
					audio.PlayOneShot(Missing_Sound);
						
					Reset_Item_Position();
				}
				
							
				// Drag state is cleared after every release so the next press starts fresh;
				// Drag_Item_Num keeps its last value.
				Drag_Item = false;
				Drag_Item_Code = string.Empty;
			}
		}
	}

	
	//--------Inventory--------	
	public void Get_Item(string collider_tag){
		int Item_Num;
		
		// A pickup needs a free slot from Blank_Inventory_Num. With a full inventory the sound
		// still plays but the object stays in the world. On success the slot is filled locally,
		// shown only if the bag is open, and copied into Database.
		if(collider_tag == "Game_Item_Shovel"){
			//FX Sound Start
			audio.PlayOneShot(Item_Sound);
			
			Debug.Log("Game_Item_Shovel");
			
			//Inventory Blank_Inventory_Num();
			Item_Num = Blank_Inventory_Num();
			
			if(Item_Num > -1){
				//Hat Animation
				Bag_Button.animation.Play("Hat_Get");
				//Item InActive
				Shovel_Object.active = false;
				//Inventory Table
				Game_Item_Active_Check[Item_Num] = true;
				Game_Item_Name[Item_Num] = "Game_Item_Shovel";
				//Inventory Material
				Game_Item[Item_Num].renderer.material = Material_Change("Game_Item_Shovel");
				//Check Collection Box
				Get_Item_Box_Active_Check(Item_Num);
				//Item Check
				Database.Get_Item_Shovel = true;
				
				//Database -> Inventory
				Database_Inventory_Active(Item_Num,Game_Item_Name[Item_Num]);
				
			}
		}else if(collider_tag == "Game_Item_RedBall"){
			//FX Sound Start
			audio.PlayOneShot(Item_Sound);
			
			Debug.Log("Game_Item_RedBall");
			
			//Inventory Blank_Inventory_Num();
			Item_Num = Blank_Inventory_Num();
			
			if(Item_Num > -1){
				//Hat Animation
				Bag_Button.animation.Play("Hat_Get");
				//Item InActive
				RedBall_Object.active = false;
				//Inventory Table
				Game_Item_Active_Check[Item_Num] = true;
				Game_Item_Name[Item_Num] = "Game_Item_RedBall";
				//Inventory Material
				Game_Item[Item_Num].renderer.material = Material_Change("Game_Item_RedBall");
				//Check Collection Box
				Get_Item_Box_Active_Check(Item_Num);
				//Item Check
				Database.Get_Item_RedBall = true;
				
				//Database -> Inventory
				Database_Inventory_Active(Item_Num,Game_Item_Name[Item_Num]);
				
			}
		}
	}
	
	/// <summary>
	/// A newly filled slot becomes visible at once only while the bag is open; otherwise
	/// Item_Active_Check shows it when the bag opens.
	/// </summary>
	public void Get_Item_Box_Active_Check(int iNum){
		//If Check Collection box
		if(Bag_Box.active){
			Game_Item[iNum].active = true;	
		}
	}
	
	/// <summary>
	/// Writes slot iNum into the matching numbered Database fields; an index outside 0 to 4 changes
	/// nothing.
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
	/// Empties the matching Database slot; an out-of-range index is ignored.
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

	//Blank Inventory_Num
	public int Blank_Inventory_Num(){
		// Returns the lowest empty slot, for example 2 when slots 0 and 1 are filled, or -1 when
		// all five are filled.
		for(int i = 0; i <= 4; i++){
			if(!Game_Item_Active_Check[i]){
				return i;
			}	
		}
		
		Debug.Log("Full Inventory");
			
		return -1;
	}

	//Camera Drag Check item
	public void Camera_Drag_Check_Item(string collider_tag){
		// The bag button toggles the bag; opening it also updates which slot objects are visible.
		if(collider_tag == "Game_Bag_Button"){
			//If Collection Box UnActive
			if(!Bag_Box.active){
				//FX Sound Start
				audio.PlayOneShot(Hat_Sound);
				
				Bag_Button.animation.Play("Hat_Spin");	
				Bag_Box.SetActiveRecursively(true);
				Item_Active_Check();
			}else if(Bag_Box.active){
				//FX Sound Start
				audio.PlayOneShot(Hat_Sound);
				
				Bag_Button.animation.Play("Hat_Spin_Back");	
				Bag_Box.SetActiveRecursively(false);
			}
			
			//Game_Item_0~4
		}else if(collider_tag == "Game_Item_0"){
			//Layer Change
			Game_Item[0].layer = 2;
				
			//Check Item
			Drag_Item = true;
			// Drag_Item_Num and Drag_Item_Code name the slot and its item for Item_Drag and the
			// drop checks; slots 1 to 4 follow the same pattern.
			Drag_Item_Num = 0;
			Drag_Item_Code = Game_Item_Name[0];
		}else if(collider_tag == "Game_Item_1"){
			Game_Item[1].layer = 2;
				
			//Check Item
			Drag_Item = true;
			Drag_Item_Num = 1;
			Drag_Item_Code = Game_Item_Name[1];
		}else if(collider_tag == "Game_Item_2"){
			Game_Item[2].layer = 2;
				
			//Check Item
			Drag_Item = true;
			Drag_Item_Num = 2;
			Drag_Item_Code = Game_Item_Name[2];
		}else if(collider_tag == "Game_Item_3"){
			Game_Item[3].layer = 2;
				
			//Check Item
			Drag_Item = true;
			Drag_Item_Num = 3;
			Drag_Item_Code = Game_Item_Name[3];
		}else if(collider_tag == "Game_Item_4"){
			Game_Item[4].layer = 2;
				
			//Check Item
			Drag_Item = true;
			Drag_Item_Num = 4;
			Drag_Item_Code = Game_Item_Name[4];
		}
	}
	
	//Item Drag
	public void Item_Drag(){
		// Puts the item under the cursor at depth 3 in front of the camera, converting screen
		// pixels to world coordinates.
		Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,+3f));
	}
}

/*
 * Runs one side-scrolling cave scene. Each frame it casts a ray from the mouse and reacts to what
 * the ray hits: it moves the character while an arrow is held, opens or closes the bag, and lets
 * the player drag one of five inventory slot items. Start loads the five parallel slot arrays from
 * the static Database, and Database_Inventory_Active and Database_Inventory_InActive write changes
 * back, so the inventory survives scene loads. Dragging the sword over a cane cuts it and records
 * that in Database, and Initial_Game_Item reads those flags on later loads. Walking past a screen
 * edge, or a pending game over, requests a fade to another scene through StaticFadeInOut.
 */
using UnityEngine;

public class Cave_2_1_2_CameraRay : MonoBehaviour {
	
	// Character Object
    public GameObject Character_Object;
	public GameObject Bag_Button;
	public GameObject Bag_Box;
	
	public GameObject Cut_Cane;
	public GameObject Cane_4;
	public GameObject Cane_5;
	
    public GameObject Left_Arrow;
    public GameObject Right_Arrow;
    public Material Left_Arrow_On;
    public Material Left_Arrow_Off;
    public Material Right_Arrow_On;
    public Material Right_Arrow_Off;
	
    /// <summary>
    /// True while one of the two arrow buttons is shown lit. Arrow_Right_Check then tells which
    /// one, so switching sides only swaps the two materials.
    /// </summary>
    public bool Arrow_Material_Check;
    public bool Arrow_Right_Check;
    public Vector2 Drag_Check;
	
    /// <summary>
    /// Set when a slot item is picked up. While it is true, the arrow-held block is skipped and the
    /// item follows the cursor until the button is released.
    /// </summary>
    public bool Drag_Item;
    /// <summary>
    /// Holds the item name of the dragged slot. It is compared against "Game_Item_Sword" to decide
    /// whether touching a cane cuts it.
    /// </summary>
    public string Drag_Item_Code;
	public int Drag_Item_Num;
	
	public _GameSaveLoad SaveLoad;
	
    public AudioClip Button_On_Sound;
    public AudioClip Button_Off_Sound;
    public AudioClip Slash_Sound;
    public AudioClip Item_Sound;
    public AudioClip Missing_Sound;
    public AudioClip Collection_Sound;
    public AudioClip Hat_Sound;
    public GameObject Foot_Sound;

    /// <summary>
    /// Indexed by Material_Change: 0 stone, 1 apple, 2 trap, 3 shovel, 4 red ball, 5 sword, 6 blind
    /// potion, and 7 to 9 for the three keys.
    /// </summary>
    public Material[] Game_Item_Material = new Material[10];
	/// <summary>
	/// Parallel per-slot arrays. Index i holds the name, object, home position and occupied flag of
	/// slot i, which Database stores as Inventory_Item_(i+1) and Inventory_Active_(i+1).
	/// </summary>
	public string[] Game_Item_Name = new string[5];
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
    public bool[] Game_Item_Active_Check = new bool[5];
	
	void Start () {
		// Clears a game over flag left from an earlier scene. Without this, Update could send the
		// player to GameOver right after loading.
		Cave_1_CameraRay.GameOver_Check = false;
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
		// Present_Scene_Name is updated before SaveData runs, so it already names this scene when
		// the save happens.
		Database.Present_Scene_Name = "6_Cave_2_1_2";
		SaveLoad.SaveData();
		// Loads the inventory first, because the later steps read Game_Item_Name and
		// Game_Item_Active_Check.
		Inventory_Item_Check();
		Initialize_Item_Positon();
		Initial_Game_Item();
	}
	
    public void Initial_Game_Item()
    {
        // Cane_Check sets these flags when the sword cuts a cane, so canes cut on an earlier visit
        // stay hidden.
        if (Database.Remove_Trap_Cane_4) {
			Cane_4.SetActiveRecursively(false);
		}
		if (Database.Remove_Trap_Cane_5) {
			Cane_5.SetActiveRecursively(false);
		}
    }
	
    public void Item_Active_Check()
    {
        // Sets each slot object's visibility from its occupied flag. It runs when the bag opens,
        // so items gained while the bag was closed appear then.
        for (int i = 0; i <= 4; i++) {
            if (!Game_Item_Active_Check[i])
                Game_Item[i].active = false;
            else
                Game_Item[i].active = true;
        }
    }
	
    public void Initialize_Item_Positon()
    {
        Drag_Item = false;
        Drag_Item_Code = string.Empty;
        Drag_Item_Num = 0;
        // World positions of the five bag slots. Reset_Item_Position snaps every slot back to
        // these after a drag.
        Game_Item_Position[0] = new Vector3(90f, -40f, -6f);
        Game_Item_Position[1] = new Vector3(115f, -25f, -6f);
        Game_Item_Position[2] = new Vector3(140f, -35f, -6f);
        Game_Item_Position[3] = new Vector3(90f, -70f, -6f);
        Game_Item_Position[4] = new Vector3(115f, -55f, -6f);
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

        // Only occupied slots get a material; empty slots are hidden by Item_Active_Check.
        for (int i = 0; i <= 4; i++) {
            if (Game_Item_Active_Check[i])
                Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
        }
    }
    /// <summary>
    /// Maps an item name to its material by exact string match. Any other name falls back to index
    /// 0; for example, "Game_Item_FirstKey" returns Game_Item_Material[7].
    /// </summary>
    public Material Material_Change(string item_name)
    {
        if (item_name == "Game_Item_Stone") {
            Debug.Log("Change Material 0");
            return Game_Item_Material[0];
        }
        else if (item_name == "Game_Item_Apple") {
            Debug.Log("Change Material 1");
            return Game_Item_Material[1];
        }
        else if (item_name == "Game_Item_Trap") {
            Debug.Log("Change Material 2");
            return Game_Item_Material[2];
        }
        else if (item_name == "Game_Item_Shovel") {
            Debug.Log("Change Material 3");
            return Game_Item_Material[3];
        }
        else if (item_name == "Game_Item_RedBall") {
            Debug.Log("Change Material 4");
            return Game_Item_Material[4];
        }
        else if (item_name == "Game_Item_Sword") {
            Debug.Log("Change Material 5");
            return Game_Item_Material[5];
        }
		else if (item_name == "Game_Item_BlindPotion") {
            Debug.Log("Change Material 5");
            return Game_Item_Material[6];
        }
		else if (item_name == "Game_Item_FirstKey") {
            Debug.Log("Change Material 5");
            return Game_Item_Material[7];
        }
		else if (item_name == "Game_Item_SecondKey") {
            Debug.Log("Change Material 5");
            return Game_Item_Material[8];
        }
		else if (item_name == "Game_Item_ThirdKey") {
            Debug.Log("Change Material 5");
            return Game_Item_Material[9];
        }
        else
            return Game_Item_Material[0];
    }
	
    // Reset Item Position
    public void Reset_Item_Position()
    {
        for (int i = 0; i <= 4; i++) {
            // Layer 0 is Unity's Default layer. This undoes the Ignore Raycast layer set when the
            // drag started, so the item can be clicked again.
            Game_Item[i].layer = 0;
            Game_Item[i].transform.position = Game_Item_Position[i];
        }
    }

    void Update () {
        Village_Camera_Ray();
		// FadeInOut ??? GameOver ??
		if (Cave_1_CameraRay.GameOver_Check) {
			// Requests the fade once more than two seconds have passed since GameOver_Time. The
			// flag stays set, so the request repeats every frame after that.
			if (Time.time - Cave_1_CameraRay.GameOver_Time > 2f) {
				StaticFadeInOut.Static_FadeInOut_Check = true;
				StaticFadeInOut.Load_Scene_Name = "GameOver";
			}
		}
	}

    public void Village_Camera_Ray()
    {
        // This single cursor ray is reused for arrows, clicks, sword hits and the release check.
        Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        GameObject effect;
        // Runs only when no item is being dragged. During a drag, control falls to the else
        // branch, which switches both arrows off.
        if (Input.GetMouseButton(0) && !Drag_Item) {
            if (Physics.Raycast(ray2, out hit)) {
                // Arrows are ignored while the character object is inactive.
                if (Character_Object.active) {
                    if (hit.collider.tag == "Right_Arrow") {
                        // ON/OFF Material
                        if (Arrow_Material_Check && !Arrow_Right_Check) {
                            Right_Arrow.renderer.material = Right_Arrow_On;
                            Left_Arrow.renderer.material = Left_Arrow_Off;
                            Arrow_Right_Check = true;
                        }
                        else if (!Arrow_Material_Check) {
                            Right_Arrow.renderer.material = Right_Arrow_On;
                            Arrow_Material_Check = true;
                            Arrow_Right_Check = true;
                        }
						
                        // Move Right
                        Vector3 pos = Character_Object.transform.position;
						// Moves 1 unit per frame while held. At x 140 the step still happens,
						// giving 141; the next frame fails this test and requests 6_Cave_2_1_3,
						// with the character placed at x -140 facing right.
						if (pos.x <= 140) {
							Character_Object.transform.position += new Vector3(1, 0, 0);
						}
						else if (!StaticFadeInOut.Static_FadeInOut_Check) {
							Database.Character_Position = new Vector3(-140f, -15f, 0f);
							Database.Lusca_Sight_Left = false;
							StaticFadeInOut.Static_FadeInOut_Check = true;
							StaticFadeInOut.Load_Scene_Name = "6_Cave_2_1_3";
						}
						

                        // Animation Text File Setting
                        Character.Check_Input_ArrowTime = Time.time;
                        // Animation Check & Setting
                        if (!Character.Animation_Right) {
                            Character.Animation_Right = true;
                            Character_Object.animation.Play("Right");
                            Foot_Sound.active = true;
                        }
                        if (Character.Not_Input_Arrow)
                            Character.Not_Input_Arrow = false;
                        if (Character.Animation_Left)
                            Character.Animation_Left = false;
                    }
                    else if (hit.collider.tag == "Left_Arrow") {
                        // ON/OFF Material Setting
                        if (Arrow_Material_Check && Arrow_Right_Check) {
                            Left_Arrow.renderer.material = Left_Arrow_On;
                            Right_Arrow.renderer.material = Right_Arrow_Off;
                            Arrow_Right_Check = false;
                        }
                        else if (!Arrow_Material_Check) {
                            Left_Arrow.renderer.material = Left_Arrow_On;
                            Arrow_Material_Check = true;
                            Arrow_Right_Check = false;
                        }
						
                        // Move Left
                        if (Character_Object.transform.position.x >= -140)
                            Character_Object.transform.position += new Vector3(-1, 0, 0);
						else if (!StaticFadeInOut.Static_FadeInOut_Check) {
							Database.Character_Position = new Vector3(45f, -15f, 0f);
							Database.Lusca_Sight_Left = true;
							StaticFadeInOut.Static_FadeInOut_Check = true;
							StaticFadeInOut.Load_Scene_Name = "6_Cave_2_1";
						}

                        // Animation Text File Setting
                        Character.Check_Input_ArrowTime = Time.time;
                        // Animation Check & Setting
                        if (!Character.Animation_Left) {
                            Character.Animation_Left = true;
                            Character_Object.animation.Play("Left");
                            Foot_Sound.active = true;
                        }
                        if (Character.Not_Input_Arrow)
                            Character.Not_Input_Arrow = false;
                        if (Character.Animation_Right)
                            Character.Animation_Right = false;
                    }
                }
            }
        }
        else {
            // ARROW_OFF
            if (Arrow_Material_Check) {
                Arrow_Material_Check = false;
                Arrow_Right_Check = false;
                Left_Arrow.renderer.material = Left_Arrow_Off;
                Right_Arrow.renderer.material = Right_Arrow_Off;
            }
        }
		
        // Item Click, Check Slot Item
        if (Input.GetMouseButtonDown(0)) {
            if (Physics.Raycast(ray2, out hit)) {
                Get_Item(hit.collider.tag);
                Camera_Drag_Check_Item(hit.collider.tag);
            }
        }
		
        // Item Click => Drag
        if (Drag_Item) {
            // Item Drag Setting
            Item_Drag();
			
			// When Use Sword
            if (Physics.Raycast(ray2, out hit)) {
				if (hit.collider.tag == "6_1_Cane" && Drag_Item_Code == "Game_Item_Sword") {
					// Slash Sound
					audio.PlayOneShot(Slash_Sound);
					Cane_Check(hit.collider.gameObject);
					effect = Instantiate (Cut_Cane) as GameObject;
					effect.transform.position = hit.collider.transform.position;
					Destroy (effect, 1);
					// Deactivating the cane removes it from later raycasts, so it is cut only
					// once. The effect clone is destroyed after 1 second.
					hit.collider.gameObject.active = false;
				}
            }
        }
		
        // Click Up, Drag End
        if (Input.GetMouseButtonUp(0) && Drag_Item) {
            // if click other position => Item_Reset_Position()
            if (Physics.Raycast(ray2, out hit)) {
                audio.PlayOneShot(Missing_Sound);
                Reset_Item_Position();
            }
            else {
                audio.PlayOneShot(Missing_Sound);
                Reset_Item_Position();
            }
			// Drag_Item_Num is left unchanged; it is only read while Drag_Item is true.
			Drag_Item = false;
			Drag_Item_Code = string.Empty;
        }
    }
	
    // Cane Check
    public void Cane_Check(GameObject hit)
    {
        // Matches by instance ID, so only Cane_4 and Cane_5 set a Database flag.
        if (hit.GetInstanceID() == Cane_4.GetInstanceID()) {
			Debug.Log("Remove Cane_4");
			Database.Remove_Trap_Cane_4 = true;
        }
        else if (hit.GetInstanceID() == Cane_5.GetInstanceID()) {
			Debug.Log("Remove Cane_5");
			Database.Remove_Trap_Cane_5 = true;
        }
    }
	
    // Get Item
    public void Get_Item(string collider_tag)
    {
    }
	
    //  Bag Open, Item Get
    public void Get_Item_Box_Active_Check(int iNum)
    {
        // A new item is shown at once only if the bag is open; otherwise Item_Active_Check shows
        // it when the bag next opens.
        if (Bag_Box.active)
            Game_Item[iNum].active = true;
    }

    // Database Inventory Active
    public void Database_Inventory_Active(int iNum, string iName)
    {
        // Slot index 0 to 4 maps to Database fields 1 to 5. Any other index, such as -1, writes
        // nothing.
        if (iNum == 0) {
            Database.Inventory_Active_1 = true;
            Database.Inventory_Item_1 = iName;
        }
        else if (iNum == 1) {
            Database.Inventory_Active_2 = true;
            Database.Inventory_Item_2 = iName;
        }
        else if (iNum == 2) {
            Database.Inventory_Active_3 = true;
            Database.Inventory_Item_3 = iName;
        }
        else if (iNum == 3) {
            Database.Inventory_Active_4 = true;
            Database.Inventory_Item_4 = iName;
        }
        else if (iNum == 4) {
            Database.Inventory_Active_5 = true;
            Database.Inventory_Item_5 = iName;
        }
    }
    // Database Inventory InActive
    public void Database_Inventory_InActive(int iNum)
    {
        // Marks the slot free in Database and blanks its stored name.
        if (iNum == 0) {
            Database.Inventory_Active_1 = false;
            Database.Inventory_Item_1 = string.Empty;
        }
        else if (iNum == 1) {
            Database.Inventory_Active_2 = false;
            Database.Inventory_Item_2 = string.Empty;
        }
        else if (iNum == 2) {
            Database.Inventory_Active_3 = false;
            Database.Inventory_Item_3 = string.Empty;
        }
        else if (iNum == 3) {
            Database.Inventory_Active_4 = false;
            Database.Inventory_Item_4 = string.Empty;
        }
        else if (iNum == 4) {
            Database.Inventory_Active_5 = false;
            Database.Inventory_Item_5 = string.Empty;
        }
    }	
	
    // Blank Inventory Number
    public int Blank_Inventory_Num()
    {
        // Returns the first free slot; for example, with slots 0 and 1 occupied it returns 2. It
        // returns -1 when all five are full, so callers check for that before indexing.
        for (int i = 0; i <= 4; i++) {
            if (!Game_Item_Active_Check[i])
                return i;
        }
        Debug.Log("Full Inventory");
        return -1;
    }

    // Camera Click Check Item
    public void Camera_Drag_Check_Item(string collider_tag)
    {
		Debug.Log(collider_tag);
        // Toggles the bag. After opening, Item_Active_Check sets each slot's visibility from its
        // occupied flag.
        if (collider_tag == "Game_Bag_Button") {
			audio.PlayOneShot(Hat_Sound);
            if (!Bag_Box.active) {
                Bag_Button.animation.Play("Hat_Spin");
                Bag_Box.SetActiveRecursively(true);
                Item_Active_Check();
            }
            else if (Bag_Box.active) {
                Bag_Button.animation.Play("Hat_Spin_Back");
                Bag_Box.SetActiveRecursively(false);
            }
        }
		
        // Drag Item Check
        if (collider_tag == "Game_Item_0") {
            // ?? Layer ?? 0 => 2 ???
            Game_Item[0].layer = 2;
            // Drag Check Setting
            Drag_Item = true;
            Drag_Item_Num = 0;
            Drag_Item_Code = Game_Item_Name[0];
        }
        else if (collider_tag == "Game_Item_1") {
            Game_Item[1].layer = 2;
            Drag_Item = true;
            Drag_Item_Num = 1;
            Drag_Item_Code = Game_Item_Name[1];
        }
        else if (collider_tag == "Game_Item_2") {
            Game_Item[2].layer = 2;
            Drag_Item = true;
            Drag_Item_Num = 2;
            Drag_Item_Code = Game_Item_Name[2];
        }
        else if (collider_tag == "Game_Item_3") {
            Game_Item[3].layer = 2;
            Drag_Item = true;
            Drag_Item_Num = 3;
            Drag_Item_Code = Game_Item_Name[3];
        }
        else if (collider_tag == "Game_Item_4") {
            Game_Item[4].layer = 2;
            Drag_Item = true;
            Drag_Item_Num = 4;
            Drag_Item_Code = Game_Item_Name[4];
        }
    }
	
    // Item Drag Setting
    public void Item_Drag()
    {
        // ScreenToWorldPoint treats z as the distance from the camera, so the item tracks the
        // cursor on a plane 3 units away.
        Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3f));
    }
	
}

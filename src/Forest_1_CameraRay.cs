/*
 * Handles mouse input for a side-scrolling forest scene and keeps a five-slot inventory in step
 * with the static Database fields. Every frame a ray is cast from the mouse position. Holding it
 * on an arrow collider walks the character one unit per frame and, at either edge, hands a spawn
 * position and a scene name to StaticFadeInOut. While the trap has not been collected, walking
 * right past x = 20 sets off a one-time trap sequence that hides the character. Clicks pick up the
 * apple or trap into the first free slot, toggle the bag, or start dragging a slot object, which
 * snaps back to its home position when the button is released.
 */
using UnityEngine;

public class Forest_1_CameraRay : MonoBehaviour {

    public GameObject Character_Object;

    public GameObject Bag_Button;
    public GameObject Bag_Box;
    public AudioClip Trap_Sound;
	public GameObject GoldApple_Object;
	public GameObject HuntTrap_Object;
    /// <summary>
    /// Indexed only through Material_Change; slot 0 is also the fallback for any name it does not
    /// recognise.
    /// </summary>
    public Material[] Game_Item_Material = new Material[10];
    /// <summary>
    /// Game_Item_Name, Game_Item, Game_Item_Position and Game_Item_Active_Check are parallel arrays
    /// indexed by inventory slot 0 to 4, which map to Database slots 1 to 5.
    /// </summary>
    public string[] Game_Item_Name = new string[5];
    public GameObject[] Game_Item = new GameObject[5];

    public GameObject Left_Arrow;
    public GameObject Right_Arrow;
    public Material Left_Arrow_On;
    public Material Left_Arrow_Off;
    public Material Right_Arrow_On;
    public Material Right_Arrow_Off;
    /// <summary>
    /// True while one arrow shows its On material; Arrow_Right_Check then tells which one (true for
    /// right).
    /// </summary>
    public bool Arrow_Material_Check;
    public bool Arrow_Right_Check;
	/// <summary>
	/// Keeps the trap sequence from firing more than once per scene load; Start resets it to false.
	/// </summary>
	public bool First_Die_Check;

    public Vector2 Drag_Check;
    public Vector3[] Game_Item_Position = new Vector3[5];
    public bool Drag_Item;
    public string Drag_Item_Code;
    /// <summary>
    /// Slot index of the object being dragged; it is not cleared when a drag ends, only overwritten
    /// by the next drag.
    /// </summary>
    public int Drag_Item_Num;

    public bool[] Game_Item_Active_Check = new bool[5];

    public AudioClip Button_Sound;
    public AudioClip Item_Sound;
    public AudioClip Missing_Sound;
    public AudioClip Cut_Sound;
    public AudioClip Collection_Sound;
    public AudioClip Hat_Sound;
    public GameObject Foot_Sound;

    public string Now_Game_Scene_Name;

    public _GameSaveLoad SaveLoad;

    /// <summary>
    /// Inventory_Item_Check fills the slot arrays from Database before anything reads them, and
    /// Initialize_Item_Positon sets the home positions that Reset_Item_Position later restores.
    /// </summary>
    void Start()
    {
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
        Database.Present_Scene_Name = "5_Forest_1";
		First_Die_Check = false;
		SaveLoad.SaveData();
        Inventory_Item_Check();
        Initialize_Item_Positon();
		Initial_Game_Item();
    }

	public void Initial_Game_Item()
	{
		// A pickup already collected or used earlier stays hidden when the scene is reloaded, so
		// it cannot be taken a second time.
		if(Database.Get_Item_GoldApple || Database.Used_Item_GoldApple)
		{
			GoldApple_Object.active = false;
		}
		
		if(Database.Get_Item_HuntTrap || Database.Used_Item_HuntTrap)
		{
			HuntTrap_Object.SetActiveRecursively(false);
		}
	}

    /// <summary>
    /// Makes each slot object's visibility match its flag; called when the bag opens, because
    /// pickups made while it was closed are not shown then.
    /// </summary>
    public void Item_Active_Check()
    {
        for (int i = 0; i <= 4; i++)
        {
            if (!Game_Item_Active_Check[i])
            { Game_Item[i].active = false; }

            else if (Game_Item_Active_Check[i])
            { Game_Item[i].active = true; }
        }
    }

    public void Initialize_Item_Positon()
    {
        Drag_Item = false;
        Drag_Item_Code = string.Empty;
        Drag_Item_Num = 0;

        // Home positions of the five slot objects, all at z = -6; dragged items are moved back to
        // these.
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

        // Only occupied slots get a material; an empty slot keeps whatever material its object
        // already had.
        for (int i = 0; i <= 4; i++)
        {
            if (Game_Item_Active_Check[i])
            {
                Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
            }
        }
    }

    /// <summary>
    /// Maps an item name to its material by exact string match, for example "Game_Item_Sword" gives
    /// index 5 and "Game_Item_ThirdKey" index 9; any other name, including an empty one, falls back
    /// to index 0.
    /// </summary>
    public Material Material_Change(string item_name)
    {
        if (item_name == "Game_Item_Stone")
        {
            Debug.Log("Change Material 0");
            return Game_Item_Material[0];
        }

        else if (item_name == "Game_Item_Apple")
        {
            Debug.Log("Change Material 1");
            return Game_Item_Material[1];
        }

        else if (item_name == "Game_Item_Trap")
        {
            Debug.Log("Change Material 2");
            return Game_Item_Material[2];
        }

        else if (item_name == "Game_Item_Shovel")
        {
            Debug.Log("Change Material 3");
            return Game_Item_Material[3];
        }

        else if (item_name == "Game_Item_RedBall")
        {
            Debug.Log("Change Material 4");
            return Game_Item_Material[4];
        }

        else if (item_name == "Game_Item_Sword")
        {
            Debug.Log("Change Material 5");
            return Game_Item_Material[5];
        }

        else if (item_name == "Game_Item_BlindPotion")
        {
            Debug.Log("Change Material 5");
            return Game_Item_Material[6];
        }

        else if (item_name == "Game_Item_FirstKey")
        {
            Debug.Log("Change Material 5");
            return Game_Item_Material[7];
        }

        else if (item_name == "Game_Item_SecondKey")
        {
            Debug.Log("Change Material 5");
            return Game_Item_Material[8];
        }

        else if (item_name == "Game_Item_ThirdKey")
        {
            Debug.Log("Change Material 5");
            return Game_Item_Material[9];
        }

        else
        { return Game_Item_Material[0]; }
    }

    public void Reset_Item_Position()
    {
        for (int i = 0; i <= 4; i++)
        {
            // Layer 0 undoes the layer 2 set when a drag starts, so the object can be hit by
            // raycasts again.
            Game_Item[i].layer = 0;
            Game_Item[i].transform.position = Game_Item_Position[i];
        }
    }

    void Update()
    {
        Village_Camera_Ray();
    }

    public void Village_Camera_Ray()
    {
        // One ray is built per frame and shared by the hold, press and release checks below.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        // The walking branch runs only while the button is held and no item is being dragged; the
        // else branch further down resets both arrows to Off once after release.
        if (Input.GetMouseButton(0) && !Drag_Item)
        {
            if (Physics.Raycast(ray, out hit) && Character_Object.active)
            {
                if (hit.collider.tag == "Right_Arrow")
                {
                    // The first frame on the right arrow lights it; moving straight over from the
                    // left arrow swaps both materials; later frames change nothing.
                    if (Arrow_Material_Check && !Arrow_Right_Check)
                    {
                        Right_Arrow.renderer.material = Right_Arrow_On;
                        Left_Arrow.renderer.material = Left_Arrow_Off;
                        Arrow_Right_Check = true;
                    }

                    else if (!Arrow_Material_Check)
                    {
                        Right_Arrow.renderer.material = Right_Arrow_On;
                        Arrow_Material_Check = true;
                        Arrow_Right_Check = true;
                    }
					// The trap can fire only while the trap item has not been collected; once it
					// has, the else branch below gives plain walking.
					if(!Database.Get_Item_HuntTrap)
					{
					// The trap fires the first frame the character is right of x = 20.
					// Deactivating the character makes Character_Object.active false, so both the
					// walking and the click handling in this method stop.
					if(Character_Object.transform.position.x > 20f && !First_Die_Check)
					{
						audio.PlayOneShot(Trap_Sound);
						if(!Database.Check_Vibration_Mute)
						{
							// Vibration is skipped when the player has muted it.
							iPhoneUtils.Vibrate();
						}
						First_Die_Check = true;
						Character_Object.SetActiveRecursively(false);
						HuntTrap_Object.animation.Play("HuntTrap_Animation");
					}
					else if(Character_Object.transform.position.x <= 140)
                    {
                        Character_Object.transform.position += new Vector3(1f, 0f, 0f);
                    }

                    else if (!StaticFadeInOut.Static_FadeInOut_Check)
                    {
						Database.Character_Position = new Vector3(-140f, -15f, 0f);
					    Database.Lusca_Sight_Left = false;
                        StaticFadeInOut.Static_FadeInOut_Check = true;
                        StaticFadeInOut.Load_Scene_Name = "5_Forest_2";
                    }
					}
					else if(Character_Object.transform.position.x <= 140)
                    {
                        Character_Object.transform.position += new Vector3(1f, 0f, 0f);
                    }

                    else if (!StaticFadeInOut.Static_FadeInOut_Check)
                    {
						Database.Character_Position = new Vector3(-140f, -15f, 0f);
					    Database.Lusca_Sight_Left = false;
                        StaticFadeInOut.Static_FadeInOut_Check = true;
                        StaticFadeInOut.Load_Scene_Name = "5_Forest_2";
                    }

                    // Records when arrow input last happened and marks that input is present.
                    Character.Check_Input_ArrowTime = Time.time;

                    // The Right animation and footstep sound start only on the change of
                    // direction, so the clip is not restarted every frame.
                    if (Character.Animation_Right == false)
                    {
                        Character.Animation_Right = true;
                        Character_Object.animation.Play("Right");
                        Foot_Sound.active = true;
                    }

                    if (Character.Not_Input_Arrow == true)
                    { Character.Not_Input_Arrow = false; }

                    if (Character.Animation_Left == true)
                    { Character.Animation_Left = false; }
                }

                else if (hit.collider.tag == "Left_Arrow")
                {
                    if (Arrow_Material_Check && Arrow_Right_Check)
                    {
                        Left_Arrow.renderer.material = Left_Arrow_On;
                        Right_Arrow.renderer.material = Right_Arrow_Off;
                        Arrow_Right_Check = false;
                    }

                    else if (!Arrow_Material_Check)
                    {
                        Left_Arrow.renderer.material = Left_Arrow_On;
                        Arrow_Material_Check = true;
                        Arrow_Right_Check = false;
                    }

                    // Walks left down to x = -140; one step further leads to 4_Village_2, spawning
                    // at x = 80 with the sight flag set to the left.
                    if (Character_Object.transform.position.x >= -140f)
                    { Character_Object.transform.position += new Vector3(-1f, 0f, 0f); }

                    else if (!StaticFadeInOut.Static_FadeInOut_Check)
                    {
						Database.Character_Position = new Vector3(80f, -15f, 0f);
						Database.Lusca_Sight_Left = true;
                        StaticFadeInOut.Static_FadeInOut_Check = true;
                        StaticFadeInOut.Load_Scene_Name = "4_Village_2";
                    }

                    Character.Check_Input_ArrowTime = Time.time;

                    if (Character.Animation_Left == false)
                    {
                        Character.Animation_Left = true;
                        Character_Object.animation.Play("Left");
                        Foot_Sound.active = true;
                    }

                    if (Character.Not_Input_Arrow == true)
                    { Character.Not_Input_Arrow = false; }

                    if (Character.Animation_Right == true)
                    { Character.Animation_Right = false; }
                }
            }
        }

        else if (Arrow_Material_Check)
        {
            Arrow_Material_Check = false;
            Arrow_Right_Check = false;
            Left_Arrow.renderer.material = Left_Arrow_Off;
            Right_Arrow.renderer.material = Right_Arrow_Off;
        }

        // GetMouseButtonDown is true only on the press frame. Both handlers get the same tag and
        // each ignores tags that are not its own.
        if (Input.GetMouseButtonDown(0) && Character_Object.active)
        {
            if (Physics.Raycast(ray, out hit))
            {
                Get_Item(hit.collider.tag);

                Camera_Drag_Check_Item(hit.collider.tag);
            }
        }

        // While dragging, the item follows the mouse every frame.
        if (Drag_Item)
        { Item_Drag(); }

        if (Input.GetMouseButtonUp(0) && Drag_Item)
        {
            // During the drag the item sits on layer 2, which Unity's raycasts skip by default, so
            // this ray tests what lies under it.
            if (Physics.Raycast(ray, out hit))            // Success Drag Item
            {
                // Both outcomes play the same sound and send every slot object back home; nothing
                // here removes the item from the inventory.
                audio.PlayOneShot(Missing_Sound);
				Reset_Item_Position();
                Debug.Log(Drag_Item_Code);
            }

            else if (!Physics.Raycast(ray, out hit))  // Fail Drag Item
            {
                audio.PlayOneShot(Missing_Sound);
                Reset_Item_Position();
            }

            // Ends the drag, which lets the arrow walking run again.
            Drag_Item = false;
            Drag_Item_Code = string.Empty;
        }
    }

    /// <summary>
    /// Handles only the apple and trap tags; any other tag does nothing here.
    /// </summary>
    public void Get_Item(string collider_tag)
    {
        if (collider_tag == "Game_Item_Apple")
        {
			Debug.Log("Game_Item_Apple");
            // Blank_Inventory_Num returns -1 when all five slots are full; the pickup then stays
            // in the scene.
            int Blank_Inventory = Blank_Inventory_Num();

            if (Blank_Inventory > -1)
            {
                audio.PlayOneShot(Item_Sound);
                Bag_Button.animation.Play("Hat_Get");
				GoldApple_Object.active = false;
                Game_Item_Active_Check[Blank_Inventory] = true;
                Game_Item_Name[Blank_Inventory] = "Game_Item_Apple";
                Game_Item[Blank_Inventory].renderer.material = Material_Change("Game_Item_Apple");
                // The slot object is shown now only if the bag is open; otherwise
                // Item_Active_Check shows it when the bag next opens.
                Get_Item_Box_Active_Check(Blank_Inventory);
				Database.Get_Item_GoldApple = true;
                // Writing to Database lets Inventory_Item_Check rebuild the slot in the next scene
                // loaded.
                Database_Inventory_Active(Blank_Inventory, Game_Item_Name[Blank_Inventory]);
            }
        }

		else if (collider_tag == "Game_Item_Trap")
		{
			// Unlike the apple, the trap's pickup sound plays before the free-slot check, so it
			// also plays when the inventory is full.
			audio.PlayOneShot(Item_Sound);
			Debug.Log("Game_Item_Trap");
			int Blank_Inventory = Blank_Inventory_Num();

			if (Blank_Inventory > -1)
			{
				Bag_Button.animation.Play("Hat_Get");
				HuntTrap_Object.SetActiveRecursively(false);
				Game_Item_Active_Check[Blank_Inventory] = true;
				Game_Item_Name[Blank_Inventory] = "Game_Item_Trap";
				Game_Item[Blank_Inventory].renderer.material = Material_Change("Game_Item_Trap");
				Get_Item_Box_Active_Check(Blank_Inventory);
				Database.Get_Item_HuntTrap = true;
				Database_Inventory_Active(Blank_Inventory, Game_Item_Name[Blank_Inventory]);
			}
		}
    }

    /// <summary>
    /// Shows a newly filled slot's object right away, but only while the bag is open.
    /// </summary>
    public void Get_Item_Box_Active_Check(int iNum)
    {
        if (Bag_Box.active)
        { Game_Item[iNum].active = true; }
    }

    /// <summary>
    /// Converts a 0-based slot index to the matching Database fields, for example iNum 2 sets
    /// Inventory_Active_3 and Inventory_Item_3; values outside 0 to 4 change nothing.
    /// </summary>
    public void Database_Inventory_Active(int iNum,string iName)
    {
        if (iNum == 0)
        {
            Database.Inventory_Active_1 = true;
            Database.Inventory_Item_1 = iName;
        }
        else if (iNum == 1)
        {
            Database.Inventory_Active_2 = true;
            Database.Inventory_Item_2 = iName;
        }
        else if (iNum == 2)
        {
            Database.Inventory_Active_3 = true;
            Database.Inventory_Item_3 = iName;
        }
        else if (iNum == 3)
        {
            Database.Inventory_Active_4 = true;
            Database.Inventory_Item_4 = iName;
        }
        else if (iNum == 4)
        {
            Database.Inventory_Active_5 = true;
            Database.Inventory_Item_5 = iName;
        }
    }

    /// <summary>
    /// Marks a Database slot free and clears its name, with the same 0-to-4 mapping; other values
    /// are ignored.
    /// </summary>
    public void Database_Inventory_InActive(int iNum)
    {
        if (iNum == 0)
        {
            Database.Inventory_Active_1 = false;
            Database.Inventory_Item_1 = string.Empty;
        }

        else if (iNum == 1)
        {
            Database.Inventory_Active_2 = false;
            Database.Inventory_Item_2 = string.Empty;
        }

        else if (iNum == 2)
        {
            Database.Inventory_Active_3 = false;
            Database.Inventory_Item_3 = string.Empty;
        }

        else if (iNum == 3)
        {
            Database.Inventory_Active_4 = false;
            Database.Inventory_Item_4 = string.Empty;
        }

        else if (iNum == 4)
        {
            Database.Inventory_Active_5 = false;
            Database.Inventory_Item_5 = string.Empty;
        }
    }

    /// <summary>
    /// Returns the lowest free slot, for example 2 when slots 0 and 1 are taken, or -1 when all
    /// five are filled.
    /// </summary>
    public int Blank_Inventory_Num()
    {
        for (int i = 0; i <= 4; i++)
        {
            if (!Game_Item_Active_Check[i])
            { return i; }
        }

        Debug.Log("Full Inventory");
        return -1;
    }

    /// <summary>
    /// Both the bag tag and the slot tags are checked on the same click; a tag matches at most one
    /// of them.
    /// </summary>
    public void Camera_Drag_Check_Item(string collider_tag)
    {
		Debug.Log(collider_tag);
        if (collider_tag == "Game_Bag_Button")
        {
            // Opening the bag also refreshes which slot objects are visible; closing it
            // deactivates the box and everything under it.
            if (!Bag_Box.active)
            {
                audio.PlayOneShot(Hat_Sound);
                Bag_Button.animation.Play("Hat_Spin");
                Bag_Box.SetActiveRecursively(true);
                Item_Active_Check();
            }

            else if (Bag_Box.active)
            {
                audio.PlayOneShot(Hat_Sound);
                Bag_Button.animation.Play("Hat_Spin_Back");
                Bag_Box.SetActiveRecursively(false);
            }
        }

        // A slot tag such as "Game_Item_0" starts dragging that slot. Layer 2 keeps the dragged
        // object out of the release raycast. Empty slots are not checked here, so a drag stores
        // whatever name the slot holds.
        if (collider_tag == "Game_Item_0")
        {
            Game_Item[0].layer = 2;
            Drag_Item = true;
            Drag_Item_Num = 0;
            Drag_Item_Code = Game_Item_Name[0];
        }

        if (collider_tag == "Game_Item_1")
        {
            Game_Item[1].layer = 2;
            Drag_Item = true;
            Drag_Item_Num = 1;
            Drag_Item_Code = Game_Item_Name[1];
        }

        if (collider_tag == "Game_Item_2")
        {
            Game_Item[2].layer = 2;
            Drag_Item = true;
            Drag_Item_Num = 2;
            Drag_Item_Code = Game_Item_Name[2];
        }

        if (collider_tag == "Game_Item_3")
        {
            Game_Item[3].layer = 2;
            Drag_Item = true;
            Drag_Item_Num = 3;
            Drag_Item_Code = Game_Item_Name[3];
        }

        if (collider_tag == "Game_Item_4")
        {
            Game_Item[4].layer = 2;
            Drag_Item = true;
            Drag_Item_Num = 4;
            Drag_Item_Code = Game_Item_Name[4];
        }
    }

    public void Item_Drag()
    {
        // Depth 3 places the item three units in front of the camera under the mouse pointer.
        Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3));
    }
}

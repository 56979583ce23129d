/*
 * Runs one forest scene's input and puzzle state. Start records the scene name in Database and
 * saves, copies the five Database inventory slots into the parallel slot arrays, and swaps in the
 * second monster if its trap was already removed. Each frame a single mouse ray does three jobs:
 * holding an on-screen arrow walks the character and, past either edge, requests a fade to the
 * neighbouring scene; a press opens the bag or picks up a slot item; a release drops it, and only
 * the blind potion dropped on the monster succeeds. A speech balloon follows Sally's static smile
 * flag.
 */
using UnityEngine;

public class Forest_5_CameraRay : MonoBehaviour
{
    public GameObject Character_Object;
    public GameObject Bag_Button;
    public GameObject Bag_Box;
    public GameObject Monster1_Object;
    public GameObject Monster2_Object;
    public GameObject Left_Arrow;
    public GameObject Right_Arrow;
    public GameObject Balloon_Object;
    /// <summary>
    /// Once set, the balloon logic in Update is skipped for the rest of the scene, so the balloon
    /// never comes back.
    /// </summary>
    public bool Balloon_InActive;
    public Material Left_Arrow_On;
    public Material Left_Arrow_Off;
    public Material Right_Arrow_On;
    public Material Right_Arrow_Off;
    /// <summary>
    /// True while one arrow is lit during a hold; Arrow_Right_Check then tells which one, so
    /// materials are swapped only when the direction changes.
    /// </summary>
    public bool Arrow_Material_Check;
    public bool Arrow_Right_Check;
    public Vector2 Drag_Check;
    /// <summary>
    /// Drag state: Drag_Item marks an active drag, Drag_Item_Num is the slot index 0 to 4 being
    /// moved, and Drag_Item_Code holds that slot's item name for the drop test.
    /// </summary>
    public bool Drag_Item;
    /// <summary>
    /// Indexed by Material_Change, one entry for each of the ten known item names.
    /// </summary>
    public Material[] Game_Item_Material = new Material[10];
    public string Drag_Item_Code;
    public int Drag_Item_Num;
    /// <summary>
    /// These four arrays are parallel and indexed by inventory slot 0 to 4, loaded from
    /// Database.Inventory_Item_1..5 and Inventory_Active_1..5.
    /// </summary>
    public string[] Game_Item_Name = new string[5];
    public GameObject[] Game_Item = new GameObject[5];
    public Vector3[] Game_Item_Position = new Vector3[5];
    public bool[] Game_Item_Active_Check = new bool[5];
    public AudioClip Button_Off_Sound;
    public AudioClip Item_Sound;
    public AudioClip Missing_Sound;
    public AudioClip Collection_Sound;
    public AudioClip Hat_Sound;
    public GameObject Foot_Sound;
    public string Now_Game_Scene_Name;
    public _GameSaveLoad SaveLoad;

    // Use this for initialization
    void Start()
    {
        Debug.Log("Active5 : " + Database.Inventory_Active_5);
        // The scene name is set before SaveData so the save taken on entry records this scene.
        Database.Present_Scene_Name = "5_Forest_5";
        SaveLoad.SaveData();
        // Slots must be loaded before the bag can show them; Initialize_Item_Positon also clears
        // any drag state.
        Inventory_Item_Check();
        Initialize_Item_Positon();
        Initial_Game_Item();
    }

    public void Initial_Game_Item()
    {
        // The flag lives in Database, so once the potion has been used the scene keeps showing the
        // second monster when it is entered again.
        if (Database.Remove_Trap_Monster1)
        {
            Monster1_Object.SetActive(false);
            Monster2_Object.SetActive(true);
        }
    }

    /// <summary>
    /// Shows or hides each slot object by its active flag; it runs when the bag opens, right after
    /// the bag's children are all activated recursively.
    /// </summary>
    public void Item_Active_Check()
    {
        for (int i = 0; i <= 4; i++)
        {
            if (!Game_Item_Active_Check[i])
            {
                Game_Item[i].SetActive(false);
            }
            else
            {
                Game_Item[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fixed home positions of the five slots inside the bag; Reset_Item_Position moves items back
    /// here after every drop.
    /// </summary>
    public void Initialize_Item_Positon()
    {
        Drag_Item = false;
        Drag_Item_Code = string.Empty;
        Drag_Item_Num = 0;
        Game_Item_Position[0] = new Vector3(90.0f, -40.0f, -6.0f);
        Game_Item_Position[1] = new Vector3(115.0f, -25.0f, -6.0f);
        Game_Item_Position[2] = new Vector3(140.0f, -35.0f, -6.0f);
        Game_Item_Position[3] = new Vector3(90.0f, -70.0f, -6.0f);
        Game_Item_Position[4] = new Vector3(115.0f, -55.0f, -6.0f);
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
        // Only active slots get a material, so an empty slot's blank name is never looked up.
        for (int i = 0; i <= 4; i++)
        {
            if (Game_Item_Active_Check[i])
            {
                Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
            }
        }
    }

    /// <summary>
    /// Compares the name with each known item in turn and returns the material at the matching
    /// index, e.g. "Game_Item_Sword" gives index 5 and "Game_Item_ThirdKey" index 9; an empty or
    /// unknown name falls back to index 0.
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
        if (item_name == "Game_Item_Trap")
        {
            Debug.Log("Change Material 2");
            return Game_Item_Material[2];
        }
        if (item_name == "Game_Item_Shovel")
        {
            Debug.Log("Change Material 3");
            return Game_Item_Material[3];
        }
        if (item_name == "Game_Item_RedBall")
        {
            Debug.Log("Change Material 4");
            return Game_Item_Material[4];
        }
        if (item_name == "Game_Item_Sword")
        {
            Debug.Log("Change Material 5");
            return Game_Item_Material[5];
        }
        if (item_name == "Game_Item_BlindPotion")
        {
            Debug.Log("Change Material 5");
            return Game_Item_Material[6];
        }
        if (item_name == "Game_Item_FirstKey")
        {
            Debug.Log("Change Material 5");
            return Game_Item_Material[7];
        }
        if (item_name == "Game_Item_SecondKey")
        {
            Debug.Log("Change Material 5");
            return Game_Item_Material[8];
        }
        if (item_name == "Game_Item_ThirdKey")
        {
            Debug.Log("Change Material 5");
            return Game_Item_Material[9];
        }
        return Game_Item_Material[0];
    }

    /// <summary>
    /// Layer 0 undoes the layer 2 set when a drag starts; all five slots are reset, including one
    /// whose item was just used and hidden.
    /// </summary>
    public void Reset_Item_Position()
    {
        for (int i = 0; i <= 4; i++)
        {
            Game_Item[i].layer = 0;
            Game_Item[i].transform.position = Game_Item_Position[i];
        }
    }

    // Update is called once per frame
    void Update()
    {
        Village_Camera_Ray();

        // The balloon appears while Sally smiles and the trap is still in place. It is retired for
        // good once the trap is removed or the character is hidden, and is only hidden, not
        // retired, when Sally stops smiling.
        if (!Balloon_InActive)
        {
            if (!Balloon_Object.activeSelf)
            {
                if (!Database.Remove_Trap_Monster1 && Sally.Smile_Check)
                {
                    Balloon_Object.SetActive(true);
                    Balloon_Object.animation.Play("Balloon_Animation");
                }
            }
            else if (Database.Remove_Trap_Monster1 || !Character_Object.activeSelf)
            {
                Balloon_InActive = true;
                Balloon_Object.SetActiveRecursively(false);
            }
            else if (!Sally.Smile_Check)
            {
                Balloon_Object.SetActiveRecursively(false);
            }
        }
    }

    public void Village_Camera_Ray()
    {
        // One ray from the current pointer position is reused for the hold, press and release
        // checks below.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit raycasthit;
        // Walking needs a held button, no item being dragged, and Sally_2's movement lock to be
        // off.
        if (Input.GetMouseButton(0) && !Drag_Item && !Sally_2.Character_Move_Lock)
        {
            if (Physics.Raycast(ray, out raycasthit))
            {
                if (raycasthit.collider.tag == "Right_Arrow" && Character_Object.activeSelf)
                {
                    // The first frame of a hold lights just the pressed arrow; later frames swap
                    // materials only if the hold moves from the left arrow to the right one.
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
                    // The character moves 1 unit per frame, so walking speed depends on frame
                    // rate; past x 140 it stops and a scene change is requested instead.
                    if (Character_Object.transform.position.x <= 140)
                    {
                        Character_Object.transform.position += new Vector3(1, 0, 0);
                    }
                    else if (!StaticFadeInOut.Static_FadeInOut_Check)
                    {
                        // The next scene starts the character at its left edge, matching the exit
                        // at this scene's right edge.
                        Database.Character_Position = new Vector3(-140, -15, 0);
                        Database.Lusca_Sight_Left = false;
                        StaticFadeInOut.Static_FadeInOut_Check = true;
                        StaticFadeInOut.Load_Scene_Name = "6_Cave_1";
                    }
                    // Character's static fields record the time of the last arrow input and the
                    // facing; the walk animation and footsteps start only when the facing changes.
                    Character.Check_Input_ArrowTime = Time.time;
                    if (!Character.Animation_Right)
                    {
                        Character.Animation_Right = true;
                        Character_Object.animation.Play("Right");
                        Foot_Sound.SetActive(true);
                    }
                    if (Character.Not_Input_Arrow)
                    {
                        Character.Not_Input_Arrow = false;
                    }
                    if (Character.Animation_Left)
                    {
                        Character.Animation_Left = false;
                    }
                }
                else if (raycasthit.collider.tag == "Left_Arrow" && Character_Object.activeSelf)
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
                    // Mirror of the right arrow: leaving past x -140 enters the previous scene at
                    // its right edge, facing left.
                    if (Character_Object.transform.position.x >= -140)
                    {
                        Character_Object.transform.position += new Vector3(-1, 0, 0);
                    }
                    else if (!StaticFadeInOut.Static_FadeInOut_Check)
                    {
                        Database.Character_Position = new Vector3(140, -15, 0);
                        Database.Lusca_Sight_Left = true;
                        StaticFadeInOut.Static_FadeInOut_Check = true;
                        StaticFadeInOut.Load_Scene_Name = "5_Forest_4";
                    }
                    Character.Check_Input_ArrowTime = Time.time;
                    if (!Character.Animation_Left)
                    {
                        Character.Animation_Left = true;
                        Character_Object.animation.Play("Left");
                        Foot_Sound.SetActive(true);
                    }
                    if (Character.Not_Input_Arrow)
                    {
                        Character.Not_Input_Arrow = false;
                    }
                    if (Character.Animation_Right)
                    {
                        Character.Animation_Right = false;
                    }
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

        // A press sends the hit tag to both handlers; Get_Item has an empty body, so only the bag
        // and item pickup react.
        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(ray, out raycasthit))
            {
                Get_Item(raycasthit.collider.tag);
                Camera_Drag_Check_Item(raycasthit.collider.tag);
            }
        }
        // While dragging, the item follows the pointer every frame until release.
        if (Drag_Item)
        {
            Item_Drag();
        }
        // A drop is judged only when a drag is active and the character is shown.
        if (Input.GetMouseButtonUp(0) && Drag_Item && Character_Object.activeSelf)
        {
            if (Physics.Raycast(ray, out raycasthit))
            {
                // Success needs three things together: the ray hits the monster, Sally's blind
                // flag is on, and the dragged slot holds the blind potion; anything else plays the
                // miss sound.
                if (raycasthit.collider.tag == "5_5_Monster1" && Sally.BlindPosition_Active)
                {
                    if (Drag_Item_Code == "Game_Item_BlindPotion")
                    {
                        audio.PlayOneShot(Button_Off_Sound);
                        Monster1_Object.SetActive(false);
                        Monster2_Object.SetActive(true);
                        // The used slot is cleared in all three places: its scene object, the
                        // local slot arrays and Database, so it stays empty after a save or a
                        // scene change.
                        Game_Item[Drag_Item_Num].SetActive(false);
                        Game_Item_Active_Check[Drag_Item_Num] = false;
                        Game_Item_Name[Drag_Item_Num] = string.Empty;
                        Database_Inventory_InActive(Drag_Item_Num);
                        // With this set, Initial_Game_Item and the balloon logic treat the trap as
                        // gone from now on.
                        Database.Remove_Trap_Monster1 = true;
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
                // Items go home whatever the outcome, since the dragged item was left wherever the
                // pointer was.
                Reset_Item_Position();
            }
            else
            {
                audio.PlayOneShot(Missing_Sound);
                Reset_Item_Position();
            }
            // Clearing the drag state after every release lets the next press start a new drag.
            Drag_Item = false;
            Drag_Item_Code = string.Empty;
        }
    }

    public void Get_Item(string collider_tag)
    {

    }

    /// <summary>
    /// Shows a slot object only while the bag is open, so no item appears with the bag closed.
    /// </summary>
    public void Get_Item_Box_Active_Check(int iNum)
    {
        if (Bag_Box.activeSelf)
        {
            Game_Item[iNum].SetActive(true);
        }
    }

    /// <summary>
    /// Writes slot iNum of the Database inventory; an index outside 0 to 4 matches no case and
    /// changes nothing.
    /// </summary>
    public void Database_Inventory_Active(int iNum, string iName)
    {
        switch (iNum)
        {
            case 0:
                Database.Inventory_Active_1 = true;
                Database.Inventory_Item_1 = iName;
                break;
            case 1:
                Database.Inventory_Active_2 = true;
                Database.Inventory_Item_2 = iName;
                break;
            case 2:
                Database.Inventory_Active_3 = true;
                Database.Inventory_Item_3 = iName;
                break;
            case 3:
                Database.Inventory_Active_4 = true;
                Database.Inventory_Item_4 = iName;
                break;
            case 4:
                Database.Inventory_Active_5 = true;
                Database.Inventory_Item_5 = iName;
                break;
        }
    }

    /// <summary>
    /// Empties slot iNum in Database; as in the setter, indexes outside 0 to 4 are ignored.
    /// </summary>
    public void Database_Inventory_InActive(int iNum)
    {
        switch (iNum)
        {
            case 0:
                Database.Inventory_Active_1 = false;
                Database.Inventory_Item_1 = string.Empty;
                break;
            case 1:
                Database.Inventory_Active_2 = false;
                Database.Inventory_Item_2 = string.Empty;
                break;
            case 2:
                Database.Inventory_Active_3 = false;
                Database.Inventory_Item_3 = string.Empty;
                break;
            case 3:
                Database.Inventory_Active_4 = false;
                Database.Inventory_Item_4 = string.Empty;
                break;
            case 4:
                Database.Inventory_Active_5 = false;
                Database.Inventory_Item_5 = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Returns the first empty slot scanning from 0, e.g. slots 0 and 1 full gives 2; returns -1
    /// when all five are full, which a caller must check before using it as an index.
    /// </summary>
    public int Blank_Inventory_Num()
    {
        for (int i = 0; i <= 4; i++)
        {
            if (!Game_Item_Active_Check[i])
            {
                return i;
            }
        }
        Debug.Log("Full Inventory");
        return -1;
    }

    /// <summary>
    /// The bag tag toggles the bag with a hat animation and re-syncs slot visibility when it opens;
    /// a slot tag "Game_Item_0" to "Game_Item_4" starts a drag of that slot.
    /// </summary>
    public void Camera_Drag_Check_Item(string collider_tag)
    {
        Debug.Log(collider_tag);
        if (collider_tag == "Game_Bag_Button")
        {
            audio.PlayOneShot(Hat_Sound);
            if (!Bag_Box.activeSelf)
            {
                Bag_Button.animation.Play("Hat_Spin");
                Bag_Box.SetActiveRecursively(true);
                Item_Active_Check();
            }
            else if (Bag_Box.activeSelf)
            {
                Bag_Button.animation.Play("Hat_Spin_Back");
                Bag_Box.SetActiveRecursively(false);
            }
        }
        if (collider_tag == "Game_Item_0")
        {
            // Layer 2 is Unity's built-in Ignore Raycast layer, so the dragged item does not block
            // the drop ray from reaching the monster underneath.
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
        // A depth of 3 puts the item 3 units in front of the camera along the pointer ray, so it
        // tracks the pointer on screen.
        Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3.0f));
    }
}

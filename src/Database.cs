/*
 * Holds the game's shared state in static fields that other scripts read and write directly. These
 * cover item ownership and use, five inventory slots, trap and puzzle progress, collection flags,
 * and the sound and vibration settings. On start it sets a default character position and loads
 * saved data through SaveLoad. It then optionally calls into the Android activity and applies the
 * sound mute flag to the global listener volume. Any script can request a progress wipe through
 * Reset_Database; the next Update clears the flag, resets progress and saves.
 */
using UnityEngine;


/// <summary>
/// Apart from SaveLoad every field is static, so values persist across scene loads and are shared
/// by every script that references Database.
/// </summary>
public class Database : MonoBehaviour {

    //Current Scene Database
    public static string Present_Scene_Name = string.Empty;
    public static bool Check_Purchase;
    /// <summary>
    /// When true after loading, Start calls callTest on the current Android activity.
    /// </summary>
    public static bool InActiveAD;

    /****************************Inventory_Item******************************/
    //Item have or not
    public static bool Get_Item_Stone;
    public static bool Get_Item_GoldApple;
    public static bool Get_Item_HuntTrap;
    public static bool Get_Item_Shovel;
    public static bool Get_Item_RedBall;
    public static bool Get_Item_Sword;
    public static bool Get_Item_BlindPotion;
    public static bool Get_Item_FirstKey;
    public static bool Get_Item_SecondKey;
    public static bool Get_Item_ThirdKey;
    //Item Used
    public static bool Used_Item_Stone;
    public static bool Used_Item_GoldApple;
    public static bool Used_Item_HuntTrap;
    public static bool Used_Item_Shovel;
    public static bool Used_Item_RedBall;
    public static bool Used_Item_Sword;
    public static bool Used_Item_BlindPotion;
    public static bool Used_Item_FirstKey;
    public static bool Used_Item_SecondKey;
    public static bool Used_Item_ThirdKey;
    //Item Active
    public static bool Inventory_Active_1;
    public static bool Inventory_Active_2;
    public static bool Inventory_Active_3;
    public static bool Inventory_Active_4;
    public static bool Inventory_Active_5;
    //Item Name
    public static string Inventory_Item_1 = string.Empty;
    public static string Inventory_Item_2 = string.Empty;
    public static string Inventory_Item_3 = string.Empty;
    public static string Inventory_Item_4 = string.Empty;
    public static string Inventory_Item_5 = string.Empty;

    /***************************Game_Save&Load Function*******************************/
    //use scene
    public static Vector3 Character_Position; //Room_A : Start
    /// <summary>
    /// Not cleared by Initialize_Database, unlike the Remove_Trap_ flags below it.
    /// </summary>
    public static bool Lusca_Sight_Left; //Earnest Room : Start
    public static bool Remove_Trap_Rope; //Earnest Room : Main_Trap_1
    public static bool Remove_Trap_ColorGround; //Earnest Room : Main_Trap_2
    public static bool Remove_Trap_ColorGround_2; //Earnest Room : Main_Trap_3
    public static bool Remove_Trap_GateKeeper; //Earnest Room : Main_Trap_4
    public static bool Remove_Trap_MyStone; //Earnest Room : Main_Trap_5 
    public static bool Remove_Trap_Monster1; //Earnest Room : Main_Trap_6
    public static bool Remove_Trap_Wolf; //Earnest Room : Main_Trap_7
    public static bool Remove_Trap_Lever; //Earnest_Room : Main_Trap_8
    public static bool Remove_Trap_DropStone_1; //Earnest_Room : Main_Trap_10
    public static bool Remove_Trap_Cane_1; //Earnest Room : Main_Trap_13
    public static bool Remove_Trap_Cane_2; //Earnest Room : Main_Trap_14
    public static bool Remove_Trap_Cane_3; //Earnest Room : Main_Trap_15
    public static bool Remove_Trap_Cane_4; //Earnest Room : Main_Trap_16
    public static bool Remove_Trap_Cane_5; //Earnest Room : Main_Trap_17
    public static bool Remove_Trap_Monster2; //Earnest Room : Main_Trap_18
    public static bool Remove_Trap_Puzzle_2; //Earnest Room : Main_Trap_19
    public static bool Remove_Trap_Puzzle_3; //Earnest Room : Main_Trap_20
    public static bool Remove_Trap_Mudy; //Earnest Room : Main_Trap_21
    public static bool Remove_Trap_Puzzle_4; //Power_Room : Main_Trap_22
    public static bool Remove_Trap_Puzzle_5; //Power_Room : Main_Trap_23
    public static bool Remove_Trap_Puzzle_6; //Power_Room : Main_Trap_25
    public static bool Puzzle_Active_1; //Power_Room : Puzzle_Active
    /// <summary>
    /// Collect_1 to Collect_7 are also left alone by Initialize_Database, so a reset keeps them.
    /// </summary>
    public static bool Collect_1;
    public static bool Collect_2;
    public static bool Collect_3;
    public static bool Collect_4;
    public static bool Collect_5;
    public static bool Collect_6;
    public static bool Collect_7;

    /// <summary>
    /// Button_Interface toggles these; a reset leaves them unchanged.
    /// </summary>
    public static bool Check_Sound_Mute;
    public static bool Check_Vibration_Mute;

    /// <summary>
    /// Must be assigned in the scene, because both Start and the reset path call into it.
    /// </summary>
    public _GameSaveLoad SaveLoad;

    /// <summary>
    /// Any script can set this; the next Update on a Database component performs one reset and
    /// clears it.
    /// </summary>
    public static bool Reset_Database;

    void Start() {
        // The default (-140, -20, 0) is assigned before LoadData, so any position that loading
        // writes takes precedence.
        Character_Position = new Vector3(-140f, -20f, 0f);

        SaveLoad.LoadData();

        // Needs an Android player: the bridge fetches UnityPlayer's currentActivity and invokes
        // its callTest method with a string.
        if (InActiveAD) {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call("callTest", "InActive AD");
        }

        Debug.Log("Purchase : " + Check_Purchase);

        // Checked after loading, so a saved mute setting silences all audio through the listener
        // volume.
        if (Check_Sound_Mute == true) {
            AudioListener.volume = 0;
            Debug.Log("Sound_Mute");
        }
        else if (Check_Sound_Mute == false) {
            AudioListener.volume = 1;
        }
    }

    void Update() {        

        // Clearing the flag first makes one request produce exactly one reset.
        if (Reset_Database) {
            Reset_Database = false;

            // The data is cleared first and then saved, so the stored data is replaced by the
            // wiped state.
            Initialize_Database();
            SaveLoad.SaveData();
        }
    }

    /// <summary>
    /// Resets the scene name, the item and use flags, the inventory slots, and the trap and puzzle
    /// flags. Character_Position, Lusca_Sight_Left, the Collect flags, and the purchase, ad and
    /// mute settings are kept.
    /// </summary>
    void Initialize_Database() {
        Present_Scene_Name = string.Empty;
        Get_Item_Stone = false;
        Get_Item_GoldApple = false;
        Get_Item_HuntTrap = false;
        Get_Item_Shovel = false;
        Get_Item_RedBall = false;
        Get_Item_Sword = false;
        Get_Item_BlindPotion = false;
        Get_Item_FirstKey = false;
        Get_Item_SecondKey = false;
        Get_Item_ThirdKey = false;
        Used_Item_Stone = false;
        Used_Item_GoldApple = false;
        Used_Item_HuntTrap = false;
        Used_Item_Shovel = false;
        Used_Item_RedBall = false;
        Used_Item_Sword = false;
        Used_Item_BlindPotion = false;
        Used_Item_FirstKey = false;
        Used_Item_SecondKey = false;
        Used_Item_ThirdKey = false;
        Inventory_Active_1 = false;
        Inventory_Active_2 = false;
        Inventory_Active_3 = false;
        Inventory_Active_4 = false;
        Inventory_Active_5 = false;
        Inventory_Item_1 = string.Empty;
        Inventory_Item_2 = string.Empty;
        Inventory_Item_3 = string.Empty;
        Inventory_Item_4 = string.Empty;
        Inventory_Item_5 = string.Empty;
        Remove_Trap_Rope = false;
        Remove_Trap_ColorGround = false;
        Remove_Trap_ColorGround_2 = false;
        Remove_Trap_GateKeeper = false;
        Remove_Trap_MyStone = false;
        Remove_Trap_Monster1 = false;
        Remove_Trap_Wolf = false;
        Remove_Trap_Lever = false;
        Remove_Trap_DropStone_1 = false;
        Remove_Trap_Cane_1 = false;
        Remove_Trap_Cane_2 = false;
        Remove_Trap_Cane_3 = false;
        Remove_Trap_Cane_4 = false;
        Remove_Trap_Cane_5 = false;
        Remove_Trap_Monster2 = false;
        Remove_Trap_Puzzle_2 = false;
        Remove_Trap_Puzzle_3 = false;
        Remove_Trap_Puzzle_4 = false;
        Remove_Trap_Puzzle_5 = false;
        Remove_Trap_Puzzle_6 = false;
        Remove_Trap_Mudy = false;
        Puzzle_Active_1 = false;
    }
}

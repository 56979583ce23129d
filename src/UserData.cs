/*
 * Holds one player's saved progress as a single struct value with no behaviour of its own.
 * UserData exposes one DATA field, and DATA is a flat set of public flags, strings and a position:
 * purchase and ad switches, the current scene name, item obtained and used flags, five inventory
 * slots, trap removals, collectibles and mute settings.
 */
using UnityEngine;
/// <summary>
/// ------------------------ USER UNLOCK SET ------------------------ ///
/// </summary>
public class UserData{

    /// <summary>
    /// Because DATA is a struct, copying iUser into a local copies every field. Edits to that copy
    /// are lost unless it is assigned back to iUser.
    /// </summary>
    public UserData.DATA iUser;
    
    /// <summary>
    /// DATA has no constructor, so a default instance has every bool false and every string null.
    /// </summary>
    public struct DATA
    {
        public bool Check_Purchase;
        public bool InActiveAD;
        public string Present_Scene_Name;
        public bool Get_Item_Stone;
        public bool Get_Item_GoldApple;
        public bool Get_Item_HuntTrap;
        public bool Get_Item_Shovel;
        public bool Get_Item_RedBall;
        public bool Get_Item_Sword;
        public bool Get_Item_BlindPotion;
        public bool Get_Item_FirstKey;
        public bool Get_Item_SecondKey;
        public bool Get_Item_ThirdKey;
        public bool Used_Item_Stone;
        public bool Used_Item_GoldApple;
        public bool Used_Item_HuntTrap;
        public bool Used_Item_Shovel;
        public bool Used_Item_RedBall;
        public bool Used_Item_Sword;
        public bool Used_Item_BlindPotion;
        public bool Used_Item_FirstKey;
        public bool Used_Item_SecondKey;
        public bool Used_Item_ThirdKey;
        /// <summary>
        /// In a default DATA the slot strings are null, not empty, so code reading them must handle
        /// null.
        /// </summary>
        public string Inventory_Item_1;
        public string Inventory_Item_2;
        public string Inventory_Item_3;
        public string Inventory_Item_4;
        public string Inventory_Item_5;
        public bool Inventory_Active_1;
        public bool Inventory_Active_2;
        public bool Inventory_Active_3;
        public bool Inventory_Active_4;
        public bool Inventory_Active_5;
        /// <summary>
        /// Vector3 is the only UnityEngine type here and the reason for the using directive; by
        /// default it is (0, 0, 0).
        /// </summary>
        public Vector3 Character_Position;
        public bool Lusca_Sight_Left;
        public bool Remove_Trap_Rope;
        public bool Remove_Trap_HuntTrap;
        public bool Remove_Trap_ColorGround;
        public bool Remove_Trap_ColorGround_2;
        public bool Remove_Trap_GateKeeper;
        public bool Remove_Trap_MyStone;
        public bool Remove_Trap_Monster1;
        public bool Remove_Trap_Wolf;
        public bool Remove_Trap_Lever;
        public bool Remove_Trap_DropStone_1;
        public bool Remove_Trap_Cane_1;
        public bool Remove_Trap_Cane_2;
        public bool Remove_Trap_Cane_3;
        public bool Remove_Trap_Cane_4;
        public bool Remove_Trap_Cane_5;
        public bool Remove_Trap_Monster2;
        public bool Remove_Trap_Puzzle_2;
        public bool Remove_Trap_Puzzle_3;
        public bool Remove_Trap_Puzzle_4;
        public bool Remove_Trap_Puzzle_5;
        public bool Remove_Trap_Puzzle_6;
        public bool Remove_Trap_Mudy;
        public bool Puzzle_Active_1;
        public bool Collect_1;
        public bool Collect_2;
        public bool Collect_3;
        public bool Collect_4;
        public bool Collect_5;
        public bool Collect_6;
        public bool Collect_7;
        /// <summary>
        /// Both mute flags default to false.
        /// </summary>
        public bool Check_Sound_Mute;
        public bool Check_Vibration_Mute;
    }

}

/*
 * Moves the game's progress between the static fields of Database and one XML file. SaveData
 * copies the statics into a UserData and serializes it, and LoadData deserializes the file and
 * writes the same fields back. Both reach the file through Save_Path, and the component keeps
 * nothing between calls, so any instance can load what another saved. The two field lists mirror
 * each other: a field added to Database and UserData must be added to both lists, or it is neither
 * saved nor restored.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// Saves the Database statics to an XML file in Application.persistentDataPath and loads them back.
/// Every scene script that changes progress holds one of these in its SaveLoad field.
/// </summary>
public class _GameSaveLoad : MonoBehaviour {

	/// <summary>
	/// Only a file name; Save_Path puts it under Application.persistentDataPath, so the full
	/// location depends on the platform.
	/// </summary>
	const string File_Name = "UserData.xml";

	/// <summary>
	/// Copies each Database static (all but Reset_Database) into a UserData and writes it as XML.
	/// The fields are set through myData.iUser in place: a local copy of the struct would be lost.
	/// </summary>
	public void SaveData() {
		// A fresh UserData on each save, so nothing from an earlier save carries over; any member
		// not copied below keeps the value a new UserData has.
		UserData myData = new UserData();

		myData.iUser.Present_Scene_Name = Database.Present_Scene_Name;
		myData.iUser.Check_Purchase = Database.Check_Purchase;
		myData.iUser.InActiveAD = Database.InActiveAD;
		myData.iUser.Get_Item_Stone = Database.Get_Item_Stone;
		myData.iUser.Get_Item_GoldApple = Database.Get_Item_GoldApple;
		myData.iUser.Get_Item_HuntTrap = Database.Get_Item_HuntTrap;
		myData.iUser.Get_Item_Shovel = Database.Get_Item_Shovel;
		myData.iUser.Get_Item_RedBall = Database.Get_Item_RedBall;
		myData.iUser.Get_Item_Sword = Database.Get_Item_Sword;
		myData.iUser.Get_Item_BlindPotion = Database.Get_Item_BlindPotion;
		myData.iUser.Get_Item_FirstKey = Database.Get_Item_FirstKey;
		myData.iUser.Get_Item_SecondKey = Database.Get_Item_SecondKey;
		myData.iUser.Get_Item_ThirdKey = Database.Get_Item_ThirdKey;
		myData.iUser.Used_Item_Stone = Database.Used_Item_Stone;
		myData.iUser.Used_Item_GoldApple = Database.Used_Item_GoldApple;
		myData.iUser.Used_Item_HuntTrap = Database.Used_Item_HuntTrap;
		myData.iUser.Used_Item_Shovel = Database.Used_Item_Shovel;
		myData.iUser.Used_Item_RedBall = Database.Used_Item_RedBall;
		myData.iUser.Used_Item_Sword = Database.Used_Item_Sword;
		myData.iUser.Used_Item_BlindPotion = Database.Used_Item_BlindPotion;
		myData.iUser.Used_Item_FirstKey = Database.Used_Item_FirstKey;
		myData.iUser.Used_Item_SecondKey = Database.Used_Item_SecondKey;
		myData.iUser.Used_Item_ThirdKey = Database.Used_Item_ThirdKey;
		// The five inventory slots are stored as separate active and item fields, so each slot
		// comes back in the same position.
		myData.iUser.Inventory_Active_1 = Database.Inventory_Active_1;
		myData.iUser.Inventory_Active_2 = Database.Inventory_Active_2;
		myData.iUser.Inventory_Active_3 = Database.Inventory_Active_3;
		myData.iUser.Inventory_Active_4 = Database.Inventory_Active_4;
		myData.iUser.Inventory_Active_5 = Database.Inventory_Active_5;
		myData.iUser.Inventory_Item_1 = Database.Inventory_Item_1;
		myData.iUser.Inventory_Item_2 = Database.Inventory_Item_2;
		myData.iUser.Inventory_Item_3 = Database.Inventory_Item_3;
		myData.iUser.Inventory_Item_4 = Database.Inventory_Item_4;
		myData.iUser.Inventory_Item_5 = Database.Inventory_Item_5;
		myData.iUser.Character_Position = Database.Character_Position;
		myData.iUser.Lusca_Sight_Left = Database.Lusca_Sight_Left;
		myData.iUser.Remove_Trap_Rope = Database.Remove_Trap_Rope;
		myData.iUser.Remove_Trap_ColorGround = Database.Remove_Trap_ColorGround;
		myData.iUser.Remove_Trap_ColorGround_2 = Database.Remove_Trap_ColorGround_2;
		myData.iUser.Remove_Trap_GateKeeper = Database.Remove_Trap_GateKeeper;
		myData.iUser.Remove_Trap_MyStone = Database.Remove_Trap_MyStone;
		myData.iUser.Remove_Trap_Monster1 = Database.Remove_Trap_Monster1;
		myData.iUser.Remove_Trap_Wolf = Database.Remove_Trap_Wolf;
		myData.iUser.Remove_Trap_Lever = Database.Remove_Trap_Lever;
		myData.iUser.Remove_Trap_DropStone_1 = Database.Remove_Trap_DropStone_1;
		myData.iUser.Remove_Trap_Cane_1 = Database.Remove_Trap_Cane_1;
		myData.iUser.Remove_Trap_Cane_2 = Database.Remove_Trap_Cane_2;
		myData.iUser.Remove_Trap_Cane_3 = Database.Remove_Trap_Cane_3;
		myData.iUser.Remove_Trap_Cane_4 = Database.Remove_Trap_Cane_4;
		myData.iUser.Remove_Trap_Cane_5 = Database.Remove_Trap_Cane_5;
		myData.iUser.Remove_Trap_Monster2 = Database.Remove_Trap_Monster2;
		myData.iUser.Remove_Trap_Puzzle_2 = Database.Remove_Trap_Puzzle_2;
		// This is the flag Puzzle_3 sets on completion and checks each frame, so after a load with
		// it set, that puzzle takes no turns or taps.
		myData.iUser.Remove_Trap_Puzzle_3 = Database.Remove_Trap_Puzzle_3;
		myData.iUser.Remove_Trap_Mudy = Database.Remove_Trap_Mudy;
		myData.iUser.Remove_Trap_Puzzle_4 = Database.Remove_Trap_Puzzle_4;
		myData.iUser.Remove_Trap_Puzzle_5 = Database.Remove_Trap_Puzzle_5;
		myData.iUser.Remove_Trap_Puzzle_6 = Database.Remove_Trap_Puzzle_6;
		myData.iUser.Puzzle_Active_1 = Database.Puzzle_Active_1;
		// Collection_Box reads these seven flags to show the soul gems, so values restored by
		// LoadData decide which gems the help box shows the next time it refreshes.
		myData.iUser.Collect_1 = Database.Collect_1;
		myData.iUser.Collect_2 = Database.Collect_2;
		myData.iUser.Collect_3 = Database.Collect_3;
		myData.iUser.Collect_4 = Database.Collect_4;
		myData.iUser.Collect_5 = Database.Collect_5;
		myData.iUser.Collect_6 = Database.Collect_6;
		myData.iUser.Collect_7 = Database.Collect_7;
		// The sound and vibration switches are saved together with all progress, so a save made
		// for a settings change also rewrites every progress field.
		myData.iUser.Check_Sound_Mute = Database.Check_Sound_Mute;
		myData.iUser.Check_Vibration_Mute = Database.Check_Vibration_Mute;

		// A new serializer is built for UserData on each call; XmlSerializer writes only public
		// members and needs a public parameterless constructor.
		XmlSerializer xs = new XmlSerializer(typeof(UserData));
		// Passing false for append truncates the old file, so each save replaces it whole. The
		// using block flushes and closes the writer even if Serialize throws. LoadData reads with
		// the same UTF-8 encoding.
		using (StreamWriter writer = new StreamWriter(Save_Path(), false, Encoding.UTF8)) {
			xs.Serialize(writer, myData);
		}
		Debug.Log("Save : " + Save_Path());
	}

	/// <summary>
	/// Reads the save file back into the Database statics. With no file yet, Database keeps its
	/// own values.
	/// </summary>
	public void LoadData() {
		// File.Exists also returns false when the path cannot be checked, for example without
		// permission, and that case is treated like having no save.
		if (!File.Exists(Save_Path())) {
			Debug.Log("No save file : " + Save_Path());
			return;
		}

		UserData myData;
		XmlSerializer xs = new XmlSerializer(typeof(UserData));
		// An existing file that is not valid UserData XML makes Deserialize throw, and the
		// exception leaves this method; the statics are written only after a successful read, so a
		// failed load changes none of them.
		using (StreamReader reader = new StreamReader(Save_Path(), Encoding.UTF8)) {
			myData = (UserData)xs.Deserialize(reader);
		}

		// Every listed static is overwritten. Members missing from an older file keep the value a
		// new UserData has, so they fall back to that instead of the current static.
		Database.Present_Scene_Name = myData.iUser.Present_Scene_Name;
		Database.Check_Purchase = myData.iUser.Check_Purchase;
		Database.InActiveAD = myData.iUser.InActiveAD;
		Database.Get_Item_Stone = myData.iUser.Get_Item_Stone;
		Database.Get_Item_GoldApple = myData.iUser.Get_Item_GoldApple;
		Database.Get_Item_HuntTrap = myData.iUser.Get_Item_HuntTrap;
		Database.Get_Item_Shovel = myData.iUser.Get_Item_Shovel;
		Database.Get_Item_RedBall = myData.iUser.Get_Item_RedBall;
		Database.Get_Item_Sword = myData.iUser.Get_Item_Sword;
		Database.Get_Item_BlindPotion = myData.iUser.Get_Item_BlindPotion;
		Database.Get_Item_FirstKey = myData.iUser.Get_Item_FirstKey;
		Database.Get_Item_SecondKey = myData.iUser.Get_Item_SecondKey;
		Database.Get_Item_ThirdKey = myData.iUser.Get_Item_ThirdKey;
		Database.Used_Item_Stone = myData.iUser.Used_Item_Stone;
		Database.Used_Item_GoldApple = myData.iUser.Used_Item_GoldApple;
		Database.Used_Item_HuntTrap = myData.iUser.Used_Item_HuntTrap;
		Database.Used_Item_Shovel = myData.iUser.Used_Item_Shovel;
		Database.Used_Item_RedBall = myData.iUser.Used_Item_RedBall;
		Database.Used_Item_Sword = myData.iUser.Used_Item_Sword;
		Database.Used_Item_BlindPotion = myData.iUser.Used_Item_BlindPotion;
		Database.Used_Item_FirstKey = myData.iUser.Used_Item_FirstKey;
		Database.Used_Item_SecondKey = myData.iUser.Used_Item_SecondKey;
		Database.Used_Item_ThirdKey = myData.iUser.Used_Item_ThirdKey;
		Database.Inventory_Active_1 = myData.iUser.Inventory_Active_1;
		Database.Inventory_Active_2 = myData.iUser.Inventory_Active_2;
		Database.Inventory_Active_3 = myData.iUser.Inventory_Active_3;
		Database.Inventory_Active_4 = myData.iUser.Inventory_Active_4;
		Database.Inventory_Active_5 = myData.iUser.Inventory_Active_5;
		Database.Inventory_Item_1 = myData.iUser.Inventory_Item_1;
		Database.Inventory_Item_2 = myData.iUser.Inventory_Item_2;
		Database.Inventory_Item_3 = myData.iUser.Inventory_Item_3;
		Database.Inventory_Item_4 = myData.iUser.Inventory_Item_4;
		Database.Inventory_Item_5 = myData.iUser.Inventory_Item_5;
		Database.Character_Position = myData.iUser.Character_Position;
		Database.Lusca_Sight_Left = myData.iUser.Lusca_Sight_Left;
		Database.Remove_Trap_Rope = myData.iUser.Remove_Trap_Rope;
		Database.Remove_Trap_ColorGround = myData.iUser.Remove_Trap_ColorGround;
		Database.Remove_Trap_ColorGround_2 = myData.iUser.Remove_Trap_ColorGround_2;
		Database.Remove_Trap_GateKeeper = myData.iUser.Remove_Trap_GateKeeper;
		Database.Remove_Trap_MyStone = myData.iUser.Remove_Trap_MyStone;
		Database.Remove_Trap_Monster1 = myData.iUser.Remove_Trap_Monster1;
		Database.Remove_Trap_Wolf = myData.iUser.Remove_Trap_Wolf;
		Database.Remove_Trap_Lever = myData.iUser.Remove_Trap_Lever;
		Database.Remove_Trap_DropStone_1 = myData.iUser.Remove_Trap_DropStone_1;
		Database.Remove_Trap_Cane_1 = myData.iUser.Remove_Trap_Cane_1;
		Database.Remove_Trap_Cane_2 = myData.iUser.Remove_Trap_Cane_2;
		Database.Remove_Trap_Cane_3 = myData.iUser.Remove_Trap_Cane_3;
		Database.Remove_Trap_Cane_4 = myData.iUser.Remove_Trap_Cane_4;
		Database.Remove_Trap_Cane_5 = myData.iUser.Remove_Trap_Cane_5;
		Database.Remove_Trap_Monster2 = myData.iUser.Remove_Trap_Monster2;
		Database.Remove_Trap_Puzzle_2 = myData.iUser.Remove_Trap_Puzzle_2;
		Database.Remove_Trap_Puzzle_3 = myData.iUser.Remove_Trap_Puzzle_3;
		Database.Remove_Trap_Mudy = myData.iUser.Remove_Trap_Mudy;
		Database.Remove_Trap_Puzzle_4 = myData.iUser.Remove_Trap_Puzzle_4;
		Database.Remove_Trap_Puzzle_5 = myData.iUser.Remove_Trap_Puzzle_5;
		Database.Remove_Trap_Puzzle_6 = myData.iUser.Remove_Trap_Puzzle_6;
		Database.Puzzle_Active_1 = myData.iUser.Puzzle_Active_1;
		Database.Collect_1 = myData.iUser.Collect_1;
		Database.Collect_2 = myData.iUser.Collect_2;
		Database.Collect_3 = myData.iUser.Collect_3;
		Database.Collect_4 = myData.iUser.Collect_4;
		Database.Collect_5 = myData.iUser.Collect_5;
		Database.Collect_6 = myData.iUser.Collect_6;
		Database.Collect_7 = myData.iUser.Collect_7;
		// Only the flag is restored; nothing here touches AudioListener.volume, so applying the
		// mute is left to the code that reads Check_Sound_Mute.
		Database.Check_Sound_Mute = myData.iUser.Check_Sound_Mute;
		Database.Check_Vibration_Mute = myData.iUser.Check_Vibration_Mute;
		Debug.Log("Load : " + Save_Path());
	}

	/// <summary>
	/// Recomputed on every call; Path.Combine inserts the platform's directory separator.
	/// </summary>
	string Save_Path() {
		return Path.Combine(Application.persistentDataPath, File_Name);
	}
}

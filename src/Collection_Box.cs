using UnityEngine;

/// <summary>
/// The soul gem collection in the help box. While the box is active and Initialize_Check is false,
/// gem i is shown exactly when Database.Collect_i is set; then the flag is set. Closing the box or
/// picking up a gem clears the flag, so the next look shows the gems again.
/// </summary>
public class Collection_Box : MonoBehaviour {

	public static bool Initialize_Check;

	public GameObject SoulGem_1;
	public GameObject SoulGem_2;
	public GameObject SoulGem_3;
	public GameObject SoulGem_4;
	public GameObject SoulGem_5;
	public GameObject SoulGem_6;
	public GameObject SoulGem_7;

	void Start () {
		// Statics survive scene loads, so a flag set by the last scene's box is cleared here.
		Initialize_Check = false;
	}

	void Update () {
		if (Initialize_Check == false) {
			SoulGem_1.SetActiveRecursively(Database.Collect_1);
			SoulGem_2.SetActiveRecursively(Database.Collect_2);
			SoulGem_3.SetActiveRecursively(Database.Collect_3);
			SoulGem_4.SetActiveRecursively(Database.Collect_4);
			SoulGem_5.SetActiveRecursively(Database.Collect_5);
			SoulGem_6.SetActiveRecursively(Database.Collect_6);
			SoulGem_7.SetActiveRecursively(Database.Collect_7);

			Initialize_Check = true;
		}
	}
}

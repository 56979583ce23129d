using UnityEngine;

/// <summary>
/// Animation event targets that lead to the game end scene or back to story scene 4_1.
/// </summary>
public class Character_Select_3_3 : MonoBehaviour {

	public GameObject Monster;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Next_Scene()
	{
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "7_Game_End"; 
	}

	public void Monster_Active()
	{
		Monster.active = true;
	}

	public void Netx_Scene_5()
	{
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "3_Story_4_1"; 
	}
}

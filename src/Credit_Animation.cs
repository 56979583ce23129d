using UnityEngine;

public class Credit_Animation : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Requests the fade to the ending scene.
	/// </summary>
	private void Next_Scene() {
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "7_2_Ending";
	}
}

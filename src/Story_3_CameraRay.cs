using UnityEngine;

/// <summary>
/// Any first tap anywhere moves on; later taps are ignored.
/// </summary>
public class Story_3_CameraRay : MonoBehaviour {
	public bool First_Check;
	// Use this for initialization
	void Start () {
		First_Check = false;
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown(0))
		{
			if(First_Check == false)
			{
				First_Check = true;
				
				StaticFadeInOut.Static_FadeInOut_Check = true;
				StaticFadeInOut.Load_Scene_Name = "3_Story_4_1";
			}
		}
	}
}

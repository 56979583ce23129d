using UnityEngine;

public class Ending_CameraRay : MonoBehaviour {

	// Use this for initialization
	public float Ending_Time;
	void Start () {
		Ending_Time = Time.time; 
	}
	
	// Update is called once per frame
	void Update () {
		// From 10 seconds after start, the return to 2_Main is requested on every frame.
		if(Time.time - Ending_Time > 10.0f) {
			StaticFadeInOut.Static_FadeInOut_Check = true;
			StaticFadeInOut.Load_Scene_Name = "2_Main";
		}
	}
}

using UnityEngine;

public class Portal_In : MonoBehaviour {

	// Use this for initialization
	public float Portal_Time;
	
	void Start () {
		Portal_Time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// From 4 seconds after activation, the credits fade is requested on every frame.
		if(Time.time - Portal_Time > 4.0f) {
			StaticFadeInOut.Static_FadeInOut_Check = true;
			StaticFadeInOut.Load_Scene_Name = "7_1_Credit";
		}
	}
}

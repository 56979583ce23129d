using UnityEngine;

public class Mudy_Kill : MonoBehaviour {

	public float Destroy_Time;
	// Use this for initialization
	void Start () {
		Destroy_Time = Time.time;
		
		// Vibrates once on spawn unless vibration is muted.
		if(!Database.Check_Vibration_Mute)
			iPhoneUtils.Vibrate();
	}
	
	// Update is called once per frame
	void Update () {
		// Two seconds later it requests the GameOver fade.
		if(Time.time - Destroy_Time > 2.0f) {
			StaticFadeInOut.Static_FadeInOut_Check = true;
			StaticFadeInOut.Load_Scene_Name = "GameOver";
			
			Destroy(gameObject);
		}
	}
}

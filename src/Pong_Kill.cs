using UnityEngine;

public class Pong_Kill : MonoBehaviour 
{
	public float Destroy_Time;
	// Use this for initialization
	void Start () 
	{
		Destroy_Time = Time.time;
		if( !Database.Check_Vibration_Mute )
		{
			iPhoneUtils.Vibrate();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Scene goes to GameOver two seconds after the kill shows; vibration respects the mute
		// setting.
		if( Time.time - Destroy_Time > 2)
		{
			StaticFadeInOut.Static_FadeInOut_Check = true;
			StaticFadeInOut.Load_Scene_Name = "GameOver";
			Destroy(gameObject);
		}
	}
}

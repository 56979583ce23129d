/*
 * Three seconds after start, requests a fade to 1_Title through StaticFadeInOut's shared flag and
 * scene name.
 */
using UnityEngine;

public class LogoTime : MonoBehaviour {

    public float Logo_Time;

	
    void Start()
    {
        Logo_Time = Time.time;
    }
	
    void Update()
    {
        if (StaticFadeInOut.Static_FadeInOut_Check == false) {
            if (Time.time - Logo_Time > 3.0f) {
                // Setting the flag ends the outer check, so the request is made once.
                StaticFadeInOut.Static_FadeInOut_Check = true;
                StaticFadeInOut.Load_Scene_Name = "1_Title";
            }
        }
    }
}

/*
 * From just over one second after Start, requests the GameOver scene through StaticFadeInOut on
 * every frame; Wolf_Eat plays the eating sound.
 */
using UnityEngine;

public class Wolf_Kill : MonoBehaviour 
{
	public float Start_Time;
	public bool GameOver;
	
	public AudioClip Wolf_Eat_Sound;
	
	// Use this for initialization
	void Start () 
	{
		this.GameOver = false;
		this.Start_Time = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!this.GameOver)
		{
			if(Time.time - Start_Time > 1)
			{	
				StaticFadeInOut.Static_FadeInOut_Check = true;
				StaticFadeInOut.Load_Scene_Name = "GameOver";
			}
		}
	}
	
	void Wolf_Eat()
	{
		audio.PlayOneShot(Wolf_Eat_Sound);
	}
}

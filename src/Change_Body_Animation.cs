/*
 * Drives a scene's cutscene steps through public methods that nothing here calls. Each method
 * plays a clip on this object or the camera, toggles an exclamation-mark object, plays a sound, or
 * requests a scene change. A scene change sets StaticFadeInOut.Load_Scene_Name and raises
 * Static_FadeInOut_Check.
 */
using UnityEngine;

public class Change_Body_Animation : MonoBehaviour {
	public GameObject Exclemation_Mark;
	public GameObject Exclemation_Mark_2;
	public GameObject Exclemation_Mark_3;
	/// <summary>
	/// Replay_Find_Check sets this after its first play and Start clears it, so the guarded clip
	/// plays at most once per scene load.
	/// </summary>
	public bool Replay_Find;
	public GameObject Run_Boy;
	public GameObject Camera_Object;
	public AudioClip Run_Sound;
	// Use this for initialization
	void Start () {
		Replay_Find = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Shows the first mark and hides the second, and Exclemation_InActive does the reverse, so
	/// after either call exactly one of the pair is shown.
	/// </summary>
	public void Exclemation_Active()
	{
		Exclemation_Mark.active = true;
		Exclemation_Mark_2.active = false;
	}

	public void Exclemation_InActive()
	{
		Exclemation_Mark_2.active = true;
		Exclemation_Mark.active = false;
	}

	public void Change_Body()
	{
		animation.Play ("Change_Body_Animation");
	}

	/// <summary>
	/// Turns on Run_Boy before hiding this object, which also stops this component's own Update.
	/// </summary>
	public void Walk()
	{
		Run_Boy.active = true;
		gameObject.active = false;
	}

	public void Next_Scene()
	{
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "3_Story_4_3"; 
	}

	public void Next_Scene_2()
	{
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "3_Story_5";
	}

	public void Next_Scene_3()
	{
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "GameOver"; 
	}

	public void Finding_Lusca()
	{
		animation.Play ("Finding_Lusca");
	}

	public void Finding_Lusca_2()
	{
		animation.Play ("Finding_Lusca_2");
	}

	public void Replay_Find_Check()
	{
		if(!Replay_Find)
		{
			animation.Play ("Finding_Lusca");
			Replay_Find = true;
		}
	}

	public void Charater_Die_Animation()
	{
		if(!Database.Check_Vibration_Mute)
		{
			iPhoneUtils.Vibrate();
		}
		animation.Play ("Char_Die");
	}

	public void Exclemation_Mark_3_Active()
	{
		Exclemation_Mark_3.active = true;
	}
	
	public void Exclemation_Mark_3_InActive()
	{
		Exclemation_Mark_3.active = false;
	}

	public void Camera_Animation()
	{
		Camera_Object.animation.Play ("CameraAnimation");
	}

	public void Run_Sound_Function()
	{
		audio.PlayOneShot (Run_Sound);
	}
}

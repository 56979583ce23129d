using UnityEngine;

public class Fucky_Kill : MonoBehaviour {

	public AudioClip Fucky_Sound;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Plays the kill sound; the name suggests it is called from an animation event.
	/// </summary>
	public void Fucky_Vibration(){
		//FX Sound Start
		audio.PlayOneShot(Fucky_Sound);
	}
	
	/// <summary>
	/// Queues the fade into the GameOver scene.
	/// </summary>
	public void Next_Scene(){
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "GameOver";
	}
}

/*
 * Holds scene step methods: Back_Animation plays a retreat clip, Next_Scene requests a fade to the
 * next story scene, and Girl_Boom vibrates unless muted in Database, plays the sound, swaps the
 * easel to Easel_2 and animates Girl.
 */
using UnityEngine;

public class Character_Select_3_1 : MonoBehaviour {

	public GameObject Girl;
	public GameObject Easel;
	public Material Easel_1;
	public Material Easel_2;
	public AudioClip Head_Boom;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Back_Animation()
	{
		animation.Play("Human_Move_Back");
	}

	void Next_Scene()
	{
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "3_Story_4_1_2"; 
	}

	public void Girl_Boom()
	{
		if(!Database.Check_Vibration_Mute)
		{
			iPhoneUtils.Vibrate();
		}
		audio.PlayOneShot (Head_Boom);
		Easel.renderer.material = Easel_2;
		Girl.animation.Play ("Girl_Boom");
	}
}

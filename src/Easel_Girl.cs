/*
 * Runs a one-time reaction once the object named Character comes near, triggered by the signed x
 * gap below, and PlayOneShotCheck blocks any repeat.
 */
using UnityEngine;

public class Easel_Girl : MonoBehaviour {

	public bool PlayOneShotCheck;
	public GameObject Easel;
	public GameObject SoulGem_4;
	public Material Easel_1;
	public AudioClip Head_Boom;
	public GameObject Character_Suprise;
	// Use this for initialization
	void Start () {
		PlayOneShotCheck = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayOneShotCheck == false)
		{
			Vector3 Temp = gameObject.transform.position;

			// This is a signed gap, not a distance. With this object at x 300, a character at 210
			// gives 90 and fires, and a character to the right gives a negative gap and also
			// fires.
			if(Temp.x - GameObject.Find ("Character").transform.position.x < 100)
			{
				if(!Database.Check_Vibration_Mute)
				{
					iPhoneUtils.Vibrate();
				}
				SoulGem_4.SetActiveRecursively(true);
				GameObject.Find ("Character").animation.Play("Human_Move_Back");
				audio.PlayOneShot (Head_Boom);
				PlayOneShotCheck = true;
				animation.Play("Girl_Boom");
				Easel.renderer.material = Easel_1;
			}
		}
	}

	void Next_Scene()
	{
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "3_Story_1_2"; 
	}
}

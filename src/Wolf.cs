/*
 * Plays the wolf's jump and eat sounds and its "Wolf_Jump" clip, and activates three other wolf
 * objects. Start and Update are empty, so everything happens when these public methods are called
 * from outside.
 */
using UnityEngine;

public class Wolf : MonoBehaviour {
	
	public GameObject Wolf_2;
	public GameObject Wolf_3;
	public GameObject Wolf_4;
	public AudioClip Wolf_Jump_Sound;
	public AudioClip Wolf_Eat_Sound;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void Wolf_Jump()
	{
		// PlayOneShot lets this sound overlap others on the same AudioSource.
		audio.PlayOneShot (Wolf_Jump_Sound);
		animation.Play ("Wolf_Jump");
	}

	public void Wolf_Eat()
	{
		audio.PlayOneShot (Wolf_Eat_Sound);
	}

	public void Wolf_2_Active()
	{
		Wolf_2.active = true;
	}

	public void Wolf_3_Active()
	{
		Wolf_3.active = true;
	}

	public void Wolf_4_Active()
	{
		Wolf_4.active = true;
	}
}

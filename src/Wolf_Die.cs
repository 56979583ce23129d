using UnityEngine;

public class Wolf_Die : MonoBehaviour 
{
	public AudioClip Trap_Sound;
	
	// Use this for initialization
	void Start () 
	{
		if(!Database.Remove_Trap_Wolf)
		{
			audio.PlayOneShot(Trap_Sound);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}

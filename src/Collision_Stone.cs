/*
 * Handles the stone's first contacts. Hitting the player places the death object 35 units right of
 * the player at y = 4, hides the player and the stone, plays a clip and starts the static
 * game-over countdown in Cave_1_CameraRay. Hitting Mudy records it as removed and shows Mudy's
 * death object at y = -10.
 */
using UnityEngine;

public class Collision_Stone : MonoBehaviour 
{
	public GameObject Character_Die;
	public GameObject Mudy_Die;
	
	/// <summary>
	/// These instance fields are separate from the static pair read by Cave_1_CameraRay's Update.
	/// </summary>
	public float GameOver_Time;
	public bool GameOver_Check;
	public AudioClip Fuck_Sound;
	
	void Start()
	{
		GameOver_Check =false;
	}
	void Update()
	{
		
	}
	
	void OnCollisionEnter(Collision coll)
	{
		if(coll.collider.tag == "Player")
		{	
			// Vibration is skipped when the player has muted it in Database.
			if( Database.Check_Vibration_Mute == false)
			{
				iPhoneUtils.Vibrate();
			}
			Character_Die.transform.position  = new Vector3(coll.collider.transform.position.x + 35, 4, Character_Die.transform.position.z);
			Character_Die.active = true;
			coll.gameObject.SetActiveRecursively(false);
			this.gameObject.active = false;
			AudioSource.PlayClipAtPoint(Fuck_Sound, transform.position);
			Cave_1_CameraRay.GameOver_Time = Time.time;
			Cave_1_CameraRay.GameOver_Check = true;
		}
		if(coll.collider.tag == "6_2_4_Mudy")
		{
			if( Database.Check_Vibration_Mute == false)
			{
				iPhoneUtils.Vibrate();
			}
			Database.Remove_Trap_Mudy = true;
			Mudy_Die.transform.position  = new Vector3(coll.collider.transform.position.x, -10, Character_Die.transform.position.z);
			Mudy_Die.active = true;
			coll.gameObject.active = false;
			this.gameObject.active = false;
			AudioSource.PlayClipAtPoint(Fuck_Sound, transform.position);
		}
	}
}

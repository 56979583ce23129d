/*
 * Ends the run when this character touches a missile, the enemy or the boss. A death object
 * appears 40 units (50 for the boss) left of what was hit, the character is disabled, and
 * Cave_1_CameraRay's static game-over flag and time are set. Vibration is skipped for the boss and
 * when muted.
 */
using UnityEngine;

public class Character_Collision : MonoBehaviour {

	public GameObject Character_Die;
	public GameObject Bim_Die;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision coll){
		if(coll.collider.tag == "6_2_4_Missile")
		{
			// The death object keeps its own z but takes a fixed y of -15.
			Character_Die.transform.position = new Vector3(coll.collider.transform.position.x-40.0f, -15, Character_Die.transform.position.z);
			Character_Die.active = true;
			coll.gameObject.active = false;
			this.gameObject.SetActiveRecursively(false);
			if(!Database.Check_Vibration_Mute)
				iPhoneUtils.Vibrate();
			Cave_1_CameraRay.GameOver_Time = Time.time;
			Cave_1_CameraRay.GameOver_Check = true;
		}
		if(coll.collider.tag == "6_2_4_Mudy")
		{
			Character_Die.transform.position = new Vector3(coll.collider.transform.position.x-40.0f, -15, Character_Die.transform.position.z);
			Character_Die.active = true;
			this.gameObject.SetActiveRecursively(false);
			if(!Database.Check_Vibration_Mute)
				iPhoneUtils.Vibrate();
			Cave_1_CameraRay.GameOver_Time = Time.time;
			Cave_1_CameraRay.GameOver_Check = true;
		}
		if(coll.collider.tag == "6_6_Boss_Bim")
		{
			Bim_Die.transform.position = new Vector3(coll.collider.transform.position.x-50.0f, -18, Bim_Die.transform.position.z);
			Bim_Die.active = true;
			// The boss is destroyed; a missile is only deactivated and the enemy is left as is.
			Destroy(coll.collider.gameObject);
			this.gameObject.SetActiveRecursively(false);
			Cave_1_CameraRay.GameOver_Time = Time.time;
			Cave_1_CameraRay.GameOver_Check = true;
		}
	}
}

/*
 * Runs a boss attack by switching scene objects: it plays a clip and shows the missile, shows a
 * second missile object, then turns the stand object back on and hides itself.
 */
using UnityEngine;

public class Boss_Bim : MonoBehaviour {
	
	public GameObject Missile;
	public GameObject Boss_Stand;
	public AudioClip Boss_Missile_1;
	public GameObject Boss_Missile_2;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void Shoot_Bim(){
		
		audio.PlayOneShot(Boss_Missile_1);
		
		Missile.active = true;
		Missile.animation.Play("Bim_Wait");
	}
	
	private void Shoot_Bim2(){
		Boss_Missile_2.active = true;
		Missile.animation.Play("Bim_Wait_2");
	}
	
	private void Stand_Active(){
		Boss_Stand.active = true;
		Boss_Stand.animation.Play("Boss_Stand");
		// Turning this object off last hands the next choice back to Boss_Stand.
		gameObject.active = false;
	}
}

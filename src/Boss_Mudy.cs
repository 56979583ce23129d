/*
 * Shows the attack object, then hides it, turns the stand object back on and turns itself off;
 * Boss_Mudy2 plays a second animation on this object.
 */
using UnityEngine;

public class Boss_Mudy : MonoBehaviour {
	
	public GameObject Mudy_Attack;
	public GameObject Boss_Stand;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void Mudy_Active(){
		Mudy_Attack.active = true;
	}
	
	private void Mudy_InActive(){
		Mudy_Attack.active = false;
		Boss_Stand.SetActiveRecursively(true);
		Boss_Stand.animation.Play("Boss_Stand");
		gameObject.active = false;
	}
	
	private void Boss_Mudy2(){
		gameObject.animation.Play("Boss_Mudy2");
	}
}

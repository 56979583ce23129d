/*
 * Makes stones fall. Each Active_Drop_Stone call starts Level random stones and plays the boom
 * sound at most once every 4 seconds; Boss_Stand_Active hands control back to the stand object.
 */
using UnityEngine;

public class Boss_Quake : MonoBehaviour {
	
	public GameObject Boss_Stand;
	public int Level;
	public GameObject[] Drop_Stone = new GameObject[9];
	public GameObject Boom_Sound;
	public float Boom_Time;

	// Use this for initialization
	void Start () {
		Level = 5;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void Active_Drop_Stone(){
	  
		for(int count = 0; count < Level; count++){
			// Integer Random.Range excludes 9, so rand runs from 1 to 8, and the same stone can be
			// picked more than once.
			int rand = Random.Range(1,9);
			Drop_Stone[rand].active = true;
			Drop_Stone[rand].animation.Play("Drop_Stone");
		}
	  
		
		Debug.Log(Boom_Time);
		if(Time.time - Boom_Time >4f){
			Boom_Sound.active = true;
			Boom_Time = Time.time;
		}
		
	}
	
	private void Boss_Stand_Active(){
		Boss_Stand.SetActiveRecursively(true);
		Boss_Stand.animation.Play("Boss_Stand");
		gameObject.active = false;
	}
}

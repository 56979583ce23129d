using UnityEngine;

public class Missile : MonoBehaviour {

	public float First_Missile;
	public bool First_Missile_Check;

	// Use this for initialization
	void Start () {
		First_Missile = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// The missile animation starts once, half a second after spawning; the flag keeps it from
		// restarting.
		if(!First_Missile_Check && (Time.time - First_Missile) > 0.5f) {
			First_Missile_Check = true;
			animation.Play("Missile_1");
		}
		 
	}
}

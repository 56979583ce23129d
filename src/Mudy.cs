/*
 * Walks left at a constant 100 units per second and switches state off Missile_Time: after 5
 * seconds of walking it fires a missile 40 units to its left at 200 units per second, then after 1
 * second resumes walking.
 */
using UnityEngine;

public class Mudy : MonoBehaviour {

	public GameObject Missile;
	public float Missile_Time;
	public bool Missile_Fire;

	// Use this for initialization
	void Start () {
		gameObject.rigidbody.velocity = new Vector3(-100.0f, 0, 0);
		Missile_Time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if((Time.time - Missile_Time) > 5.0f && !Missile_Fire){
			Missile_Fire = true;
			Missile_Time = Time.time;
			GameObject Object = Instantiate(this.Missile) as GameObject;
			Object.transform.position = new Vector3(gameObject.transform.position.x-40.0f, 5.0f, 0);
			Object.rigidbody.velocity = new Vector3(-200.0f, 0, 0);
			animation.Play("Mudy_Missile_Fire");
		}
		else if(Missile_Fire && (Time.time - Missile_Time) > 1.0f) {
			Missile_Fire = false;
			Missile_Time = Time.time;
			animation.Play("Mudy_Walk");
		}
	}
}

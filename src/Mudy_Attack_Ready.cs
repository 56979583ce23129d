/*
 * Waits one second while the character is active, then replaces itself with a single pong object
 * under Pong_Ready. A kill version is spawned and the character is deactivated if the character is
 * within 30 units in x; otherwise it spawns an attack version.
 */
using UnityEngine;

public class Mudy_Attack_Ready : MonoBehaviour {
	public float Ready_Time;
	public GameObject Pong_Ready;
	public GameObject Attack_Pong;
	public GameObject Kill_Pong;
	public GameObject Character;
	// Use this for initialization
	void Start () {
		Ready_Time =  Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(Character.active) {
			if(Time.time - Ready_Time > 1.0f) {
				Ready_Time = Time.time;
				
				// For example, with this object at x 100 a character at x 75 (difference 25) is
				// caught, while one at x 65 (difference 35) is not.
				if(gameObject.transform.position.x - Character.transform.position.x < 30.0f && gameObject.transform.position.x - Character.transform.position.x > -30.0f) {
				 	GameObject kill_pong = Instantiate(Kill_Pong) as GameObject;
				 	kill_pong.transform.position = gameObject.transform.position;
				 	kill_pong.transform.parent = Pong_Ready.transform;
					Character.SetActiveRecursively(false);
				} else {
				 	GameObject attack_pong = Instantiate(Attack_Pong) as GameObject;
				 	attack_pong.transform.position = gameObject.transform.position;
				 	attack_pong.transform.parent = Pong_Ready.transform;
				}
				Destroy(gameObject);
			}
		}
	}
}

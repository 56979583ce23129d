/*
 * Every 3 seconds while the character is active, spawns an Attack_Pong at the character's x,
 * keeping the template's y and z, under the object named Pong_Ready. Ready_Time starts at 0, so
 * the first spawn comes once game time passes 3 seconds.
 */
using UnityEngine;

public class Mudy_Ready : MonoBehaviour {
	public float Ready_Time;
	public GameObject Attack_Pong;
	public GameObject Character;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Character.active) {
			if(Time.time - Ready_Time > 3.0f) {
				Ready_Time = Time.time;
			 	GameObject attack_pong = Instantiate(Attack_Pong) as GameObject;
			 	attack_pong.transform.position = new Vector3(Character.transform.position.x , Attack_Pong.transform.position.y, Attack_Pong.transform.position.z);
			 	attack_pong.transform.parent = GameObject.Find("Pong_Ready").transform;
			}
		}
	}
}

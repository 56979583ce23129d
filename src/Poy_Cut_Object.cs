/*
 * Brings the character back 2.9 seconds after this object starts: it places the character 8 units
 * to its right, facing right, and then deactivates itself.
 */
using UnityEngine;

public class Poy_Cut_Object : MonoBehaviour {

	public bool First_Check;
	public float Object_Time;

	public GameObject Character_Object;

	// Use this for initialization
	void Start () {
		First_Check = false;
		Object_Time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// First_Check and the self-deactivation make this block run only once.
		if (!First_Check) {
			if (Time.time - Object_Time > 2.9f) {
				Character_Object.transform.position = new Vector3(gameObject.transform.position.x + 8, Character_Object.transform.position.y, Character_Object.transform.position.z);
				Character_Object.active = true;
				Database.Lusca_Sight_Left = false;
				Character_Object.animation.Play("Right");
				First_Check = true;
				gameObject.active = false;
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// After 0.5 s it enables the return object and disables itself.
/// </summary>
public class Poy_Roll_Die_Object : MonoBehaviour {
	
	public bool First_Check;
	public float Object_Time;
	public GameObject Return_Object;
	// Use this for initialization
	void Start () {
		First_Check = false;
		Object_Time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(!First_Check){
			if(Time.time - Object_Time > 0.5f){
				First_Check = true;
				Return_Object.active = true;
				gameObject.active = false;
			}
		}
	}
}

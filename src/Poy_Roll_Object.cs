using UnityEngine;

/// <summary>
/// Roll step of the chain: after 3.0 s it enables the roll-die object. Order of delays across the
/// chain: eat 1.0 s, roll 3.0 s, roll-die 0.5 s, return 0.7 s.
/// </summary>
public class Poy_Roll_Object : MonoBehaviour {
	
	
	public bool First_Check;
	public float Object_Time;
	public GameObject Roll_Die_Object;
	// Use this for initialization
	void Start () {
		First_Check = false;
		Object_Time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(!First_Check){
			if(Time.time - Object_Time > 3.0f){
				First_Check = true;
				Roll_Die_Object.active = true;
				gameObject.active = false;
			}
		}
	}
}

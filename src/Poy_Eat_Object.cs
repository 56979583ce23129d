using UnityEngine;

/// <summary>
/// First step of the timed chain: the eat animation runs for 1.0 s, then hands over to the roll
/// object. Each step enables the next object before disabling itself.
/// </summary>
public class Poy_Eat_Object : MonoBehaviour {
	
	public bool First_Check;
	public float Object_Time;
	public GameObject Roll_Poy_Object;
	public GameObject Poy_Eat_Sound;
	// Use this for initialization
	void Start () {
		First_Check = false;
		Object_Time = Time.time;
		Poy_Eat_Sound.active = true;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!First_Check){
			// Time is measured from Start, which runs when this object is first enabled, so the
			// 1.0 s delay counts from activation.
			if(Time.time - Object_Time > 1.0f){
				Roll_Poy_Object.active = true;
				// First_Check keeps the handover to a single run even if this object is still
				// updating in the same frame.
				First_Check = true;
				gameObject.active = false;
			}
		}
	}
}

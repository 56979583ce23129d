using UnityEngine;

public class Drop_Stone_6_Cave_6 : MonoBehaviour {
	
	public float Start_Time;
	public bool Check_Time = false;
	// Use this for initialization
	void Start () {
		Start_Time = Time.time;
	}	
	
	// Update is called once per frame
	void Update () {
		// Start runs only once per object, so the first Update after a reactivation restarts
		// the 3-second timer.
		if(Check_Time) {
			Check_Time = false;
			Start_Time = Time.time;
		}else if(Time.time - Start_Time > 3.0f) {
			Check_Time = true;
			gameObject.active = false;
		}	
	}
}

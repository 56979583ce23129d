using UnityEngine;

/// <summary>
/// Hides the object 4 seconds after it was started or last re-enabled. On the next Update after
/// that, the timer restarts.
/// </summary>
public class Boss_Boom : MonoBehaviour {
	
	public float Active_Time;
	public bool Active_Check;

	// Use this for initialization
	void Start () {
		Active_Time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!Active_Check){
			if(Time.time - Active_Time > 4f){
				Active_Check = true;
				gameObject.active = false;
			}
		}else if(Active_Check){
			Active_Check = false;
			Active_Time = Time.time;
		}
		
	}
}

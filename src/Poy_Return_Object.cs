using UnityEngine;

/// <summary>
/// Last step of the chain: after 0.7 s it shows the waiting object and restarts its "Wait"
/// animation.
/// </summary>
public class Poy_Return_Object : MonoBehaviour {
	
	public bool First_Check;
	public float Object_Time;
	public GameObject Wait_Poy_Object;
	// Use this for initialization
	void Start () {
		First_Check = false;
		Object_Time = Time.time;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(!First_Check){
			if(Time.time - Object_Time > 0.7f){
				Wait_Poy_Object.active = true;
				Wait_Poy_Object.animation.Play("Wait");
				First_Check = true;
				gameObject.active = false;
			}
		}
	}
}

/*
 * After one second, it turns on Boss_Stand_Object and its children, plays its stand animation and
 * turns this object off; the check flag stops this from running twice.
 */
using UnityEngine;

public class Boss_Enter : MonoBehaviour {
	
	public float First_Start;
	public bool First_Start_Check;
	public GameObject Boss_Stand_Object;
	
	// Use this for initialization
	void Start () {
		First_Start = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!First_Start_Check){
			if(Time.time - First_Start > 1){
				First_Start = Time.time;
				First_Start_Check = true;
				Boss_Stand_Object.SetActiveRecursively(true);
				Boss_Stand_Object.animation.Play("Boss_Stand");
				gameObject.SetActiveRecursively(false);
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// Plays the exit sound on Start and disables this object after 1 second. First_Start_Check is
/// never set here, so the check is always true.
/// </summary>
public class Boss_Exit : MonoBehaviour {
	
	public float First_Start;
	public bool First_Start_Check;
	public GameObject Exit_Sound;
	
	// Use this for initialization
	void Start () {
		First_Start = Time.time;
		Exit_Sound.active = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!First_Start_Check){
			if(Time.time - First_Start > 1){
				gameObject.SetActiveRecursively(false);
			}
		}
	}
}

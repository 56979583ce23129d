/*
 * Replays the clip named by Animation_String on this object roughly every second.
 */
using UnityEngine;

public class Balloon_Animation_Kit : MonoBehaviour {

    public float Active_Time;
    public string Animation_String;

	void Start ()
    {
	    // Starting from zero, a component started after one second of game time plays on its first
	    // Update.
	    Active_Time = 0.0f;
	}
	
	void Update ()
    {
        if (Time.time - Active_Time > 1.0f) {
            Active_Time = Time.time;
            this.animation.Play(Animation_String);			
		}
	}
}

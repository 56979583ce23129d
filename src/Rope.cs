/*
 * Restarts this object's Rope_Animation clip whenever more than a second has passed since the
 * previous restart.
 */
using UnityEngine;

public class Rope : MonoBehaviour {

    public float Active_Time;

	void Start ()
    {
        Active_Time = Time.time;
	}
	
	void Update ()
    {
        if (Time.time - Active_Time > 1.0f) {
            Active_Time = Time.time;
            this.animation.Play("Rope_Animation");
        }
	}
}

using UnityEngine;

public class Mudy_Miss : MonoBehaviour {
	public float Destroy_Time;
	// Use this for initialization
	void Start () {
		Destroy_Time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Removes the miss effect one second after it spawns.
		if(Time.time - Destroy_Time > 1.0f) {
			Destroy(gameObject);
		}
	}
}

using UnityEngine;

public class Pong_Miss : MonoBehaviour 
{
	public float Destroy_Time;
	// Use this for initialization
	void Start () 
	{
		Destroy_Time = Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Removes the miss effect after one second.
		if( Time.time - Destroy_Time > 1)
		{
			Destroy(gameObject);
		}
	}
}

/*
 * Five seconds after start, plays the Pong_Ready animation once. Pong_InActive hides this object
 * and its children and activates the Pong_Ready object.
 */
using UnityEngine;

public class Pong : MonoBehaviour 
{
	
	public bool First_Start;
	public float First_Time;
	
	public GameObject Pong_Ready;
	
	void Start ()
	{
		First_Time = Time.time;
	}
	
	void Update ()
	{
		if( First_Start == false && Time.time - First_Time > 5)
		{
				gameObject.animation.Play( "Pong_Ready");
				First_Start = true;
		}
	}
	
	private void Pong_InActive()
	{
		gameObject.SetActiveRecursively(false);
		Pong_Ready.active = true;
	}
}

/*
 * Turns Drop_Stone on once, at a random delay.
 */
using UnityEngine;

public class Stone : MonoBehaviour 
{
	
	public GameObject Drop_Stone;
	public int Wait_Time;
	public bool First_Start;
	
	void Start ()
	{
		First_Start = false;	
		// For example, starting at 3.4 s with a roll of 2 gives 5, so the stone activates on the
		// first frame after 5.0 s.
		Wait_Time = ((int)Time.time) + Random.Range(0, 7);
	}
	
	void Update () 
	{
		if(First_Start == false)
		{
			if(Time.time - Wait_Time > 0)
			{
				Drop_Stone.active =true;
				First_Start = true;
			}
		}
	}
}

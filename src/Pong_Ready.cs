/*
 * While the character is active, spawns an Attack_Pong every three seconds at the character's x,
 * keeping the prefab's own y and z, and parents it under the object named Pong_Ready.
 */
using UnityEngine;

public class Pong_Ready : MonoBehaviour 
{
	public float Ready_Time;
	public GameObject Attack_Pong;
	public GameObject Character;
	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		if( Character.active == true )
		{
			if( Time.time - Ready_Time > 3 )
			{
				Ready_Time = Time.time;
				
				GameObject _Pong = Instantiate(Attack_Pong) as GameObject;
				_Pong.transform.position = new Vector3( Character.transform.position.x, Attack_Pong.transform.position.y, Attack_Pong.transform.position.z);
				_Pong.transform.parent = GameObject.Find ("Pong_Ready").transform;
			}
		}
	}
}

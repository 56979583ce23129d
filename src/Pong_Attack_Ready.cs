/*
 * Once a second has passed while the character is active, this object resolves one attack and
 * destroys itself. The spawned Kill_Pong or Attack_Pong is placed at this position and parented
 * under the object named Pong_Ready.
 */
using UnityEngine;

public class Pong_Attack_Ready : MonoBehaviour 
{
	public float Ready_Time;
	public GameObject Attack_Pong;
	public GameObject Kill_Pong;
	public GameObject Character;
	void Start ()
	{
		Ready_Time = Time.time;
	}
	
	void Update () 
	{
		if( Character.active == true )
		{
			if(Time.time - Ready_Time > 1 )
			{
				Ready_Time = Time.time;
				// If the character is strictly within 30 units horizontally, it is hit and
				// deactivated; a gap of exactly 30 counts as a miss.
				if( gameObject.transform.position.x - Character.transform.position.x < 30f && gameObject.transform.position.x - Character.transform.position.x > -30f )
				{
					GameObject _Pong = Instantiate(Kill_Pong) as GameObject;
					_Pong.transform.position = gameObject.transform.position;
					_Pong.transform.parent = GameObject.Find ("Pong_Ready").transform;
					Character.SetActiveRecursively( false );
				}
				else
				{
					GameObject _Pong = Instantiate(Attack_Pong) as GameObject;
					_Pong.transform.position = gameObject.transform.position;
					_Pong.transform.parent = GameObject.Find ("Pong_Ready").transform;
				}
				Destroy(gameObject);
			}
		}		
	}
}

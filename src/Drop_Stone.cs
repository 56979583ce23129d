/*
 * Keeps a visible stone and a dropping stone in turn. Stone_InAcitve puts the stone back at y =
 * 100. Stone_Velocity hides the other object and fires the stone straight down at 250 units per
 * second.
 */
using UnityEngine;

public class Drop_Stone : MonoBehaviour 
{
	public GameObject Drop_Stone_Object;
	public GameObject Stone_Object;
	
	void Start ()
	{
		
	}
	
	
	void Update ()
	{
	
	}
	
	void Stone_Active()
	{
		Stone_Object.active =true;
	}
	
	void Stone_InAcitve()
	{
		Stone_Object.active =false;
		Drop_Stone_Object.active = true;
		
		Initialize_Stone_Position();
	}
	
	void Stone_Velocity()
	{
		Drop_Stone_Object.active = false;
		Stone_Object.rigidbody.velocity = new Vector3(0, -250, 0);
	}
	
	void Initialize_Stone_Position()
	{
		Stone_Object.transform.position = new Vector3(Stone_Object.transform.position.x, 100, Stone_Object.transform.position.z);
	}
}

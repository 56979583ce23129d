/*
 * Drops a stone. Stone_Active clones Stone_Object at height 100, stores the clone and destroys it
 * after 3 seconds. The later steps move and launch that stored clone, so Stone_Active must run
 * before them.
 */
using UnityEngine;

public class Boss_Drop_Stone : MonoBehaviour {
	
	public GameObject Drop_Stone_Object;
	public GameObject Stone_Object;
	public GameObject Instantiate_Object;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void Stone_Active(){
		Instantiate_Object = Instantiate(Stone_Object) as GameObject;
		Instantiate_Object.transform.position = new Vector3(Stone_Object.transform.position.x,100f,Stone_Object.transform.position.z);
		Destroy(Instantiate_Object, 3f);
	}
	
	private void Stone_InAcitve(){
		Stone_Object.active = false;
		Drop_Stone_Object.active = true;
		Initialize_Stone_Position();
	}
	
	private void Stone_Velocity(){
		Drop_Stone_Object.active = false;
		// A negative y sends the clone straight down at 250 units per second.
		Instantiate_Object.rigidbody.velocity = new Vector3(0,-250f,0);
	}
	
	private void Initialize_Stone_Position(){
		Instantiate_Object.transform.position = new Vector3(Stone_Object.transform.position.x,100f,Stone_Object.transform.position.z);
	}
}

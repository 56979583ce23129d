using UnityEngine;

public class Bim_Wait : MonoBehaviour {
	
	public GameObject Bim_Shoot_Object;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Private and not called here, so it is presumably an animation event. It spawns the moving
	/// beam and then hides this waiting object.
	/// </summary>
	private void Bim_Shoot(){
		
		GameObject Instantiate_Object = Instantiate(Bim_Shoot_Object) as GameObject;
		Instantiate_Object.transform.position = new Vector3(-60f,15f,0f);
		Instantiate_Object.rigidbody.velocity = new Vector3(-200f,0f,0f);
		Instantiate_Object.animation.Play("Bim_Wait2");
		gameObject.active = false;
	}
}

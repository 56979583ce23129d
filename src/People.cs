/*
 * Shows Hi_Texture while Character is left of this object and within 100 units, and hides it
 * otherwise.
 */
using UnityEngine;

public class People : MonoBehaviour {
	public bool Check_Character_View_Right;
	public GameObject Hi_Texture;
	// Use this for initialization
	void Start () 
	{
		Check_Character_View_Right = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Hi_Texture.active == false)
		{
			Vector3 Temp = GameObject.Find ("Character").transform.position;

			if(Temp.x < gameObject.transform.position.x)
			{
				// With this object at x 200, a character at 120 gives -80 and shows the texture,
				// while one at 90 gives -110 and hides it.
				if(Temp.x - gameObject.transform.position.x > -100)
				{
					Hi_Texture.active = true;
				}
			}

		}
		else if(Hi_Texture.active == true)
		{
			Vector3 Temp = GameObject.Find ("Character").transform.position;

			if(Temp.x - gameObject.transform.position.x < -100 
			   || GameObject.Find ("Character").transform.position.x > gameObject.transform.position.x)
			{
				Hi_Texture.active = false;
			}
		}
	}
}

/*
 * A press that hits the Skip_Button collider requests a fade to the end scene, and First_Check
 * stops later presses from setting the fade fields again.
 */
using UnityEngine;

public class Story_2_CameraRay : MonoBehaviour {
	public bool First_Check;

	// Use this for initialization
	void Start () {
		First_Check = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if (Input.GetMouseButtonDown(0))
		{
			
			RaycastHit hit_Info;
			
			if(Physics.Raycast(ray, out hit_Info))
			{
				if(hit_Info.collider.tag == "Skip_Button" && First_Check == false)
				{
					First_Check = true;
					
					StaticFadeInOut.Static_FadeInOut_Check = true;
					StaticFadeInOut.Load_Scene_Name = "7_Game_End";
				}
			}
		}
	}
}

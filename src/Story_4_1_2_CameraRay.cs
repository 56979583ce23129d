/*
 * Requests a fade to the next story scene either when a press hits the Skip_Button collider, which
 * First_Click limits to once, or when Next_Scene_2 is called, which has no such guard.
 */
using UnityEngine;

public class Story_4_1_2_CameraRay : MonoBehaviour {
	public bool First_Click;
	// Use this for initialization
	void Start () {
		First_Click = false;
	}
	
	// Update is called once per frame
	void Update () {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Input.GetMouseButtonDown(0))
		{
			
			RaycastHit hit_Info;
			
			if(Physics.Raycast(ray, out hit_Info))
			{
		
				if(hit_Info.collider.tag == "Skip_Button")
				{
					if(First_Click == false)
					{
						First_Click = true;
						StaticFadeInOut.Static_FadeInOut_Check = true;
						StaticFadeInOut.Load_Scene_Name = "3_Story_1_3";
					}
				}
			}
		}
	}

	void Next_Scene_2()
	{
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "3_Story_1_3";
	}

}

/*
 * Skips to the village scene on a Skip_Button press, once per load through First_Click;
 * Next_Scene_2 does the same without the guard.
 */
using UnityEngine;

public class Story_4_1_3_CameraRay : MonoBehaviour {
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
						// Both paths leave Database holding the spawn position and
						// Lusca_Sight_Left set to false before the scene request.
						Database.Character_Position = new Vector3(-140, -15, 0);
						Database.Lusca_Sight_Left = false;
						StaticFadeInOut.Static_FadeInOut_Check = true;
						StaticFadeInOut.Load_Scene_Name = "4_Village";
					}
				}
			}
		}
	}

	void Next_Scene_2()
	{
		Database.Character_Position = new Vector3(-140, -15, 0);
		Database.Lusca_Sight_Left = false;
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "4_Village";
	}
}

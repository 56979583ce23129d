using UnityEngine;

/// <summary>
/// Ship scene input: a skip button that fades to the forest, and soul gem 3 pickup.
/// </summary>
public class Ship_CameraRay : MonoBehaviour {
	
	public bool First_Click;

	public GameObject SoulGem_3;

	public AudioClip Collect_Sound;

	// Use this for initialization
	void Start () {
		First_Click = false;

		// Soul_Gem_3
		if (Database.Collect_3) {
			// A gem already collected is hidden on entry.
			SoulGem_3.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update () {

		// 마우스 좌표에서 Ray를 쏜다.
		Ray CameraRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		// Ray에 맞은 오브젝트
		RaycastHit hit;
		
		// Mouse Down
		if (Input.GetMouseButtonDown(0) && !First_Click) {

			// Ray에 충돌된 객체가 있으면 true 리턴
			if (Physics.Raycast (CameraRay, out hit)) {
				
				if (hit.collider.tag == "Skip_Button") {
					// First_Click blocks all later clicks once skip is pressed, so the scene load
					// is requested once.
					First_Click = true;
					StaticFadeInOut.Static_FadeInOut_Check = true;
					StaticFadeInOut.Load_Scene_Name = "5_Forest_1";
				} else if (hit.collider.tag == "SoulGem_3") {
					audio.PlayOneShot(Collect_Sound);
					Database.Collect_3 = true;
					SoulGem_3.SetActiveRecursively(false);
					Collection_Box.Initialize_Check = false;
				}
			}
		}
	}
}

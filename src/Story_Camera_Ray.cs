/*
 * Handles the first story scene: holding the left mouse button on an arrow scrolls two background
 * layers or walks the character. When the background and the character have both reached their
 * right limits, a fade to "3_Story_2" is requested. While the button is held, the arrow materials
 * show which arrow is pressed, and both go dark again once the button is up. Each arrow press also
 * writes Human_Character's static timestamp and direction flags.
 */
using UnityEngine;

public class Story_Camera_Ray : MonoBehaviour {

	public _GameSaveLoad SaveLoad;
	
	// 캐릭터 및 스토리 관련
	public GameObject Character_Object;
	public GameObject BackGround;
	public GameObject BackGround_2;

	// 게임 화살표 및 오브젝트 관련
	public string Now_Game_Scene_Name;
	public GameObject Left_Arrow;
	public GameObject Right_Arrow;
	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	/// <summary>
	/// Arrow_Material_Check is true while either arrow is lit, and Arrow_Right_Check tells which
	/// one.
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;

	// Use this for initialization
	void Start () {
		Database.Present_Scene_Name = "3_Story_1";
		SaveLoad.SaveData();

		Arrow_Material_Check = false;
		Arrow_Right_Check = false;
		
		Right_Arrow.renderer.material = Right_Arrow_Off;
		Left_Arrow.renderer.material = Left_Arrow_Off;
	}
	
	// Update is called once per frame
	void Update () {
	
		Check_Object_CameraRay ();
	}

	public void Check_Object_CameraRay ()
	{
		// 마우스 좌표에서 Ray를 쏜다.
		Ray CameraRay = Camera.main.ScreenPointToRay (Input.mousePosition);
						
		// Ray에 맞은 오브젝트
		RaycastHit hit;

		// 마우스 왼쪽 버튼 체크
		if (Input.GetMouseButton (0)) {

			// Ray에 충돌된 객체가 있으면 true 리턴
			if (Physics.Raycast (CameraRay, out hit)) {
				
				// 화살표 충돌시
				if (hit.collider.tag == "Right_Arrow") {
					
					// 재질 ON/OFF 체크
					if (Arrow_Material_Check && !Arrow_Right_Check) {
						// The hold has moved from the left arrow to the right, so the lit arrow is
						// swapped.
						Right_Arrow.renderer.material = Right_Arrow_On;
						Left_Arrow.renderer.material = Left_Arrow_Off;
						Arrow_Right_Check = true;
					} else if (!Arrow_Material_Check) {
						// First lit frame since release: the left arrow is already dark from the
						// release reset, so only the right one is switched on.
						Right_Arrow.renderer.material = Right_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = true;
					}

					// 캐릭터 겜 씬이동 체크
					if (Character_Object.transform.position.x >= -0) {
						if (BackGround.transform.position.x >= -330) {
							BackGround.transform.position += new Vector3 (-1,0,0);
							BackGround_2.transform.position += new Vector3 (-0.5f,0,0);
						} else if (Character_Object.transform.position.x <= 140) {
							Character_Object.transform.position += new Vector3 (1,0,0);
						} else if (!StaticFadeInOut.Static_FadeInOut_Check) {
							StaticFadeInOut.Static_FadeInOut_Check = true;
							StaticFadeInOut.Load_Scene_Name = "3_Story_2";
						}
					} else {
						// Subtracting (-1,0,0) moves the character +1, back toward x = 0, so a
						// character left of centre returns to the middle before any scrolling.
						Character_Object.transform.position -= new Vector3 (-1,0,0);
					}

					// Refreshed on every held frame on the arrow, so the timestamp marks the most
					// recent input.
					Human_Character.Human_Check_Input_ArrowTime = Time.time;

					if (!Human_Character.Human_Animation_Right) {
						Human_Character.Human_Animation_Right = true;
						Character_Object.animation.Play("Human_Right");
					}

					if (Human_Character.Human_Not_Input_Arrow) {
						Human_Character.Human_Not_Input_Arrow = false;
					}
					
					if (Human_Character.Human_Animation_Left) {
						Human_Character.Human_Animation_Left = false;
					}
				}

				// 화살표 충돌시
				else if (hit.collider.tag == "Left_Arrow") {
					
					// 재질 ON/OFF 체크
					if (Arrow_Material_Check && Arrow_Right_Check) {
						Left_Arrow.renderer.material = Left_Arrow_On;
						Right_Arrow.renderer.material = Right_Arrow_Off;
						Arrow_Right_Check = false;
					} else if (!Arrow_Material_Check) {
						Left_Arrow.renderer.material = Left_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = false;
					}

					// 캐릭터 겜 씬이동 체크
					if (Character_Object.transform.position.x <= 0) {
						if (BackGround.transform.position.x <= 330) {
							BackGround.transform.position += new Vector3 (1,0,0);
							BackGround_2.transform.position += new Vector3 (0.5f,0,0);
						} else if (Character_Object.transform.position.x >= -140) {
							Character_Object.transform.position += new Vector3 (-1,0,0);
						}
					} else {
						// A character right of centre first walks back toward x = 0.
						Character_Object.transform.position -= new Vector3 (1,0,0);
					}

					Human_Character.Human_Check_Input_ArrowTime = Time.time;

					if (!Human_Character.Human_Animation_Left) {
						Human_Character.Human_Animation_Left = true;
						Character_Object.animation.Play("Human_Left");
					}
					
					if (Human_Character.Human_Not_Input_Arrow) {
						Human_Character.Human_Not_Input_Arrow = false;
					}
					
					if (Human_Character.Human_Animation_Right) {
						Human_Character.Human_Animation_Right = false;
					}
				}
			}
		} else {
			// The flag makes this reset run only once after release. If the button is held but the
			// ray misses, nothing here runs and the arrows stay lit.
			if (Arrow_Material_Check) {
				Arrow_Material_Check = false;
				Arrow_Right_Check = false;
				Left_Arrow.renderer.material = Left_Arrow_Off;
				Right_Arrow.renderer.material = Right_Arrow_Off;
			}
		}
	}
}

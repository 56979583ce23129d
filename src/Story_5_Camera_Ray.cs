/*
 * Runs the walkable story scene: holding an on-screen arrow moves the character or scrolls the
 * background, and touching the gem collects it. Walking updates Human_Character's static flags and
 * timestamp the same way its keyboard input does, so Waiting_Check there returns the character to
 * idle after 0.1 seconds without a touch.
 */
using UnityEngine;

public class Story_5_Camera_Ray : MonoBehaviour {
	public GameObject Character_Object;
	public GameObject BackGround;
	public string Now_Game_Scene_Name;
	public GameObject Left_Arrow;
	public GameObject Right_Arrow;
	public GameObject SoulGem_4;
	public Material Left_Arrow_On;
	public Material Left_Arrow_Off;
	public Material Right_Arrow_On;
	public Material Right_Arrow_Off;
	/// <summary>
	/// True while an arrow is highlighted, with Arrow_Right_Check telling which one; releasing the
	/// button turns both arrows off.
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;
	public AudioClip Collection_Sound;
	public GameObject Foot_Sound;
	public _GameSaveLoad SaveLoad;
	// Use this for initialization
	void Start () 
	{
		Arrow_Material_Check = false;
		Arrow_Right_Check = false;
		Right_Arrow.renderer.material = Right_Arrow_Off;
		Left_Arrow.renderer.material = Left_Arrow_Off;
		// Saves a fixed resume scene name through SaveLoad on each load, and the main menu's Play
		// button reads Database.Present_Scene_Name.
		Database.Present_Scene_Name ="3_Story_1_1";
		SaveLoad.SaveData();
	}
	
	// Update is called once per frame
	void Update () {
		Check_Object_CameraRay();
		// Rechecked every frame, so the gem stays hidden once Database.Collect_4 is set.
		Initialize_SoulGem();
	}

	public void Initialize_SoulGem()
	{
		if(Database.Collect_4 == true)
		{
			SoulGem_4.SetActiveRecursively(false);
		}
	}

	public void Check_Object_CameraRay()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		// GetMouseButton is true on every frame the button is held, so holding an arrow moves 1
		// unit per frame.
		if (Input.GetMouseButton(0))
		{
				RaycastHit hit_Info;
				
				if(Physics.Raycast(ray, out hit_Info))
				{
					if(hit_Info.collider.tag == "Right_Arrow")
					{
						if(Arrow_Material_Check == true && Arrow_Right_Check == false)
						{
							Right_Arrow.renderer.material = Right_Arrow_On;
							Left_Arrow.renderer.material = Left_Arrow_Off;
							Arrow_Right_Check = true;
						}
						else if(Arrow_Material_Check == false)
						{
							Right_Arrow.renderer.material = Right_Arrow_On;
							Arrow_Material_Check = true;
							Arrow_Right_Check = true;
						}
					
						// At or right of centre, the background scrolls left until its x falls
						// below -50, and then the character walks up to x 50. For example, with
						// the character at 0 and the background at -50, the background moves to
						// -51, and later frames move the character until it reaches 51.
						if(Character_Object.transform.position.x >= 0)
						{
							if(BackGround.transform.position.x >= -50)
							{
								BackGround.transform.position += new Vector3(-1,0 ,0);
							}
							else if(Character_Object.transform.position.x <= 50)
								Character_Object.transform.position += new Vector3(1,0,0);
						}
						else
							Character_Object.transform.position += new Vector3(1,0,0);
						Human_Character.Human_Check_Input_ArrowTime = Time.time;
						if(Human_Character.Human_Animation_Right == false)
						{
							Human_Character.Human_Animation_Right = true;
							Character_Object.animation.Play("Human_Right");
							Foot_Sound.active = true;
						}
						if(Human_Character.Human_Not_Input_Arrow == true)
						{
							Human_Character.Human_Not_Input_Arrow = false;
						}
						if(Human_Character.Human_Animation_Left == true)
						{
							Human_Character.Human_Animation_Left = false;
						}
					}
					else if(hit_Info.collider.tag == "Left_Arrow")
					{

						if(Arrow_Material_Check == true && Arrow_Right_Check == true)
						{
							Left_Arrow.renderer.material = Left_Arrow_On;
							Right_Arrow.renderer.material = Right_Arrow_Off;
							Arrow_Right_Check = false;
						}
						else if(Arrow_Material_Check == false)
						{
							Left_Arrow.renderer.material = Left_Arrow_On;
							Arrow_Material_Check = true;
							Arrow_Right_Check = false;
						}

						// Mirrors the right case: at or left of centre, the background scrolls
						// right until its x passes 50, and then the character walks until it falls
						// below -140.
						if(Character_Object.transform.position.x <= 0)
						{
							if(BackGround.transform.position.x <= 50)
							{
								BackGround.transform.position += new Vector3(1,0 ,0);
							}
							else if(Character_Object.transform.position.x >= -140)
								Character_Object.transform.position += new Vector3(-1,0,0);
						}
						else
							Character_Object.transform.position += new Vector3(-1,0,0);
						Human_Character.Human_Check_Input_ArrowTime = Time.time;
						
						if(Human_Character.Human_Animation_Left == false)
						{
							Human_Character.Human_Animation_Left = true;
							Character_Object.animation.Play("Human_Left");
							Foot_Sound.active = true;
						}
						
						if(Human_Character.Human_Not_Input_Arrow == true)
						{
							Human_Character.Human_Not_Input_Arrow = false;
						}
						if(Human_Character.Human_Animation_Right == true)
						{
							Human_Character.Human_Animation_Right = false;
						}
					}
					else if(hit_Info.collider.tag == "SoulGem_4")
					{
						audio.PlayOneShot(Collection_Sound);		

						Database.Collect_4 = true;
						SoulGem_4.SetActiveRecursively(false);
						Collection_Box.Initialize_Check = false;
					}
				}
		}
		else
		{
			// Only the first frame after release resets the arrows, because Arrow_Material_Check
			// is cleared here.
			if(Arrow_Material_Check == true)
			{
				Arrow_Material_Check = false;
				Arrow_Right_Check = false;
				Left_Arrow.renderer.material = Left_Arrow_Off;
				Right_Arrow.renderer.material = Right_Arrow_Off;
			}
		}

	}
}

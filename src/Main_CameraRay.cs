/*
 * Handles the main menu: after a 1.5 second delay, each mouse press is raycast and the tag of the
 * hit collider picks an action. Buttons open the option, help, exit or reset dialogs, or fade to a
 * scene. Dialog controls toggle sound and vibration, save, quit, reset or close. Mute states are
 * kept in the static Check_Mute and Check_Vibration_Mute and copied to Database on each toggle.
 */
using UnityEngine;

public class Main_CameraRay : MonoBehaviour
{
    public GameObject Reset_Button;
    public GameObject Play_Button;
	public GameObject Option_Button;
	public GameObject Help_Button;
	public GameObject Exit_Button;
	public GameObject Option_Sound_Control;
	public GameObject Option_Vibration_Control;
	public GameObject Reset_Box;
	public GameObject Option_Box;
	public GameObject Help_Box;
	public GameObject Exit_Box;
    public Rect Text_Rect;
    public bool Camera_Fade;
	public static  bool Active_Button_Check;
	public Material Option_Control_On;
	public Material Option_Control_Off;
	public static bool Check_Mute;
	public static bool Check_Vibration_Mute;
    /// <summary>
    /// Time of the last accepted close or toggle tap, and taps on those controls within 0.1 s of it
    /// are ignored. For example, after an accepted tap at 10.00, a tap at 10.05 is dropped and one
    /// at 10.15 is taken.
    /// </summary>
    public float Input_Option_Time;
	public _GameSaveLoad SaveLoad;

	public AudioClip Button_On;
	public AudioClip Button_Off;
	public AudioClip Collecetion_Sound;
	public float First_Time;

	void Start()
	{
        // Marks the scene start for the 1.5 second input delay in Update.
        First_Time = Time.time;

        // Copies the saved mute flags first, because Initialize_Sound_Vibration reads them and
        // must run after these lines.
        Check_Mute = Database.Check_Sound_Mute;
        Check_Vibration_Mute = Database.Check_Vibration_Mute;
        Camera_Fade = false;
        Active_Button_Check = false;
		Text_Rect = new Rect(0, 0, 800, 480);
        Initialize_Sound_Vibration();
		Initialize_SoulGem();
	}
	// Update is called once per frame
	void Update()
	{
		if(Time.time - First_Time > 1.5f)
		{
			Check_Object_CameraRay();
		}
	}

	void Initialize_SoulGem()
	{
	
	}

	/// <summary>
	/// Sets each switch's material from its flag and, for sound, sets the global listener volume to
	/// 0 or 1, so audio matches the saved setting when the menu loads.
	/// </summary>
	public void Initialize_Sound_Vibration()
	{
		if(Check_Vibration_Mute)
		{
			Option_Vibration_Control.renderer.material = Option_Control_Off;
		}
		else if(!Check_Vibration_Mute)
		{
			Option_Vibration_Control.renderer.material = Option_Control_On;
		}

		if(Check_Mute)
		{
			Option_Sound_Control.renderer.material = Option_Control_Off;
			AudioListener.volume = 0.0f;
		}
		else if(!Check_Mute)
		{
			Option_Sound_Control.renderer.material = Option_Control_On;
			AudioListener.volume = 1.0f;
		}
	}

    public void Check_Object_CameraRay()
    {
        if(Input.GetMouseButtonDown(0))
        {
			// The ray starts at the pointer's screen position on the main camera, and a press that
			// hits no collider does nothing.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit_Info;

			if(Physics.Raycast(ray, out hit_Info))
			{
				// Each open-button branch requires Active_Button_Check to be false and sets it
				// true, so only one dialog or fade can start per visit until a No or close button
				// clears it.
				if(hit_Info.collider.tag == "Main_Play_Button" && Active_Button_Check == false)
                {
					audio.PlayOneShot(Button_On);		
                    Camera_Fade = true;
					Active_Button_Check = true;

					// A saved scene name resumes play there, and a null or empty name falls back
					// to the first story scene.
					if(Database.Present_Scene_Name != null && Database.Present_Scene_Name != string.Empty)
					{
						StaticFadeInOut.Load_Scene_Name = Database.Present_Scene_Name;
						Debug.Log(Database.Present_Scene_Name);
					}
					else
						StaticFadeInOut.Load_Scene_Name = "3_Story_1_1";

                    StaticFadeInOut.Static_FadeInOut_Check = true;
                    Play_Button.animation.Play("Button_Active_Animation");
                }
				else if(hit_Info.collider.tag == "Main_Option_Button" && Active_Button_Check == false)
				{
					audio.PlayOneShot(Button_On);		
					Active_Button_Check = true;
					Option_Box.animation.Play("Help_Box_Active_Animation");
					Option_Button.animation.Play("Button_Active_Animation");
				}
                else if (hit_Info.collider.tag == "Main_Help_Button" && Active_Button_Check == false)
				{
					audio.PlayOneShot(Button_On);		
					Active_Button_Check = true;
					Help_Button.animation.Play("Button_Active_Animation");
					Help_Box.animation.Play("Gallery_Box_Active_Animation");
				}
                else if(hit_Info.collider.tag == "Main_Exit_Button" && Active_Button_Check == false)
				{
					audio.PlayOneShot(Button_On);		
					Active_Button_Check = true;
					// The exit and reset dialogs are shown by activating their objects, while the
					// option and help boxes are shown by clips; Button_Yes and Button_No tell the
					// two activated dialogs apart through Exit_Box.active.
					Exit_Box.SetActiveRecursively(true);
					Exit_Button.animation.Play("Button_Active_Animation");
                }
                else if (hit_Info.collider.tag == "Main_Help_Box_Close_Button" && Time.time - Input_Option_Time > 0.1f)
                {
					// Along with closing, this clears Collection_Box.Initialize_Check, the same
					// flag Story_5_Camera_Ray clears after a gem is collected.
					Collection_Box.Initialize_Check = false;
					Active_Button_Check = false;

					Input_Option_Time = Time.time;
					audio.PlayOneShot(Button_Off);		
					Help_Box.animation.Play("Gallery_Box_InActive_Animation");
                }
                else if (hit_Info.collider.tag == "Main_Option_Box_Close_Button" && Time.time - Input_Option_Time > 0.1f)
                {
					Input_Option_Time = Time.time;
					audio.PlayOneShot(Button_Off);		
					// Options are written through SaveLoad only when the option box closes, not on
					// each toggle.
					SaveLoad.SaveData();
					Active_Button_Check = false;
                    Option_Box.animation.Play("Help_Box_InActive_Animation");
                }
				else if (hit_Info.collider.tag == "Main_Option_Vibration_Control" && Time.time - Input_Option_Time > 0.1f)
                {
					// Only the switch from muted to unmuted vibrates the device.
					if(Check_Vibration_Mute == false)
					{
						Input_Option_Time = Time.time;
						Check_Vibration_Mute = true;
						Database.Check_Vibration_Mute = true;
						Option_Vibration_Control.renderer.material = Option_Control_Off;
					}
					else if(Check_Vibration_Mute == true)
					{
						iPhoneUtils.Vibrate();
						Input_Option_Time = Time.time;
						Check_Vibration_Mute = false;
						Database.Check_Vibration_Mute = false;
						Option_Vibration_Control.renderer.material = Option_Control_On;
					}
				}
				else if (hit_Info.collider.tag == "Main_Option_Sound_Control" && Time.time - Input_Option_Time > 0.1f)
                {
					// Muting plays no click, while unmuting plays one after restoring volume 1,
					// and each branch also updates the matching Database flag.
					if(Check_Mute == false)
					{
						AudioListener.volume = 0.0f;

						Input_Option_Time = Time.time;
						Check_Mute = true;
						Database.Check_Sound_Mute = true;
						Option_Sound_Control.renderer.material = Option_Control_Off;
					}
					else if(Check_Mute == true)
					{
						AudioListener.volume = 1.0f;
						audio.PlayOneShot(Button_On);		

						Input_Option_Time = Time.time;
						Check_Mute = false;
						Database.Check_Sound_Mute = false;
						Option_Sound_Control.renderer.material = Option_Control_On;
					}
				}
				else if (hit_Info.collider.tag == "Main_Reset_Button" && Active_Button_Check == false)
				{
					audio.PlayOneShot(Button_On);		
					
					Active_Button_Check = true;
					Reset_Box.SetActiveRecursively(true);
					Reset_Button.animation.Play("Button_Active_Animation");
				}
				else if (hit_Info.collider.tag == "Button_Yes")
				{
					// An active exit box selects quitting by killing the process. Otherwise the
					// reset path sets Database.Reset_Database and fades to the first story scene.
					if(Exit_Box.active == true)
					{
						System.Diagnostics.Process.GetCurrentProcess().Kill();
					}
					else if(Reset_Box)
					{
						Database.Reset_Database = true;
						audio.PlayOneShot(Button_On);		

						Camera_Fade = true;
						StaticFadeInOut.Static_FadeInOut_Check = true;
						StaticFadeInOut.Load_Scene_Name = "3_Story_1_1";
					}
				}

				else if (hit_Info.collider.tag == "Button_No")
				{
					// Hides whichever dialog is open, checking the exit box first, and releases
					// the dialog lock.
					if(Exit_Box.active == true)
					{
						audio.PlayOneShot(Button_Off);		
						Exit_Box.SetActiveRecursively(false);
						Active_Button_Check = false;
					}
					else if(Reset_Box)
					{
						audio.PlayOneShot(Button_Off);		
						Active_Button_Check = false;
						Reset_Box.SetActiveRecursively(false);
					}					
				}

				else if (hit_Info.collider.tag == "FaceBook")
				{
					Application.OpenURL("http://www.facebook.com/ExampleGamePage");
				}

			}
		}
	}
}

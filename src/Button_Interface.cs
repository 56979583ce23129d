/*
 * Drives the option panel by clicks. Each frame it casts a ray from the mouse through the main
 * camera and, on a left-button press that hits a collider, acts on that collider's tag. The option
 * and close buttons play open and close animations, and the help button toggles the collection
 * box. The sound and vibration toggles flip the shared mute flags in Database, refresh the
 * checkbox materials through Option_Check and save through SaveLoad. The exit button sets
 * StaticFadeInOut's fade flag and 2_Main as the target, then saves.
 */
using UnityEngine;

public class Button_Interface : MonoBehaviour {

    public GameObject Option_Button;
    public GameObject Option_Box;

    public GameObject Vibration_Check;
    public GameObject Sound_Check;

    /// <summary>
    /// The box's own active flag serves as the help button's open or closed state.
    /// </summary>
    public GameObject Collection_Box_Object;
    public GameObject Animation_Box;

    public AudioClip Button_On;
    public AudioClip Button_Off;

    /// <summary>
    /// A true mute flag selects the Off material, and a false one selects the On material.
    /// </summary>
    public Material Vibration_On;
    public Material Vibration_Off;
    public Material Sound_On;
    public Material Sound_Off;

    //Program Code Jobs

    public _GameSaveLoad SaveLoad;

    /// <summary>
    /// Sets the checkbox materials from whatever the mute flags hold when this component starts.
    /// </summary>
    void Start() {
        Option_Check();
    }

    void Update() {
        Option_CameraRay();
    }

    void Option_Check() {
        //Sound
        if (Database.Check_Sound_Mute == true) {
            Sound_Check.renderer.material = Sound_Off;
        }
        else {
            Sound_Check.renderer.material = Sound_On;
        }

        //Vibration
        if (Database.Check_Vibration_Mute == true) {
            Vibration_Check.renderer.material = Vibration_Off;
        }
        else {
            Vibration_Check.renderer.material = Vibration_On;
        }
    }

    void Option_CameraRay() {//Camera Ray Function in Scene
        
        Ray MouseTouch_To_Position = Camera.main.ScreenPointToRay(Input.mousePosition);//Mouse Position Point To Ray in Main_Camera
        RaycastHit CheckHit_To_Ray;//Variable Name in HitPoint Ray

        // Only the frame the button goes down counts, and this Raycast overload has no distance
        // limit. A collider has one tag, so at most one tag branch below acts, even across the two
        // separate chains.
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(MouseTouch_To_Position, out CheckHit_To_Ray)) {

            //Option Button
            if (CheckHit_To_Ray.collider.tag == "Main_Option_Button") {
                audio.PlayOneShot(Button_On);//sound play
                Option_Button.animation.Play("Option_Animation");//option button move animation
                Option_Box.animation.Play("Option_Animation_2");//extracti option box animation
            }

            //Option Button_2
            else if (CheckHit_To_Ray.collider.tag == "Main_Option_Box_Close_Button") {
                audio.PlayOneShot(Button_Off);//sound off
                Option_Button.animation.Play("Option_Animation_Down");//option button move up
                Option_Box.animation.Play("Option_Animation_2_Up");//option box remove
            }

            //Main_Help_Button
            if (CheckHit_To_Ray.collider.tag == "Main_Help_Button") {
                // Opening hides Animation_Box too, and closing also clears
                // Collection_Box.Initialize_Check; the click sound differs by direction.
                if (Collection_Box_Object.active == false) {
                    audio.PlayOneShot(Button_On);
                    Collection_Box_Object.SetActiveRecursively(true);
                    Animation_Box.SetActiveRecursively(false);
                }
                else if (Collection_Box_Object.active == true) {
                    Collection_Box.Initialize_Check = false;
                    audio.PlayOneShot(Button_Off);
                    Collection_Box_Object.SetActiveRecursively(false);
                    Animation_Box.SetActiveRecursively(false);
                }
            }

            //Vibration Button
            else if (CheckHit_To_Ray.collider.tag == "Main_Option_Vibration_Control") {
                // Turning vibration on vibrates the device once; turning it off gives no feedback.
                if (Database.Check_Vibration_Mute == true) {
                    Database.Check_Vibration_Mute = false;//Vibration On
                    iPhoneUtils.Vibrate();//Vibration
                }
                else if (Database.Check_Vibration_Mute == false) {
                    Database.Check_Vibration_Mute = true;//Vibration off
                }
                // The refresh runs before saving, so the checkbox and the saved setting both
                // reflect the new flag.
                Option_Check();
                SaveLoad.SaveData();
            }

            //Sound Button
            else if (CheckHit_To_Ray.collider.tag == "Main_Option_Sound_Control") {
                // Sound is applied through the global listener volume, 1 or 0; only switching it
                // on plays the click.
                if (Database.Check_Sound_Mute == true) {
                    audio.PlayOneShot(Button_On);
                    Database.Check_Sound_Mute = false;//Sound On
                    AudioListener.volume = 1;
                }
                else if (Database.Check_Sound_Mute == false) {
                    Database.Check_Sound_Mute = true;//Sound OFF
                    AudioListener.volume = 0;
                }
                Option_Check();
                SaveLoad.SaveData();
            }
            else if (CheckHit_To_Ray.collider.tag == "Main_Exit_Button") {
                // The fade request and the save happen in the same frame; this code does not load
                // the scene itself.
                audio.PlayOneShot(Button_On);
                StaticFadeInOut.Static_FadeInOut_Check = true;
                StaticFadeInOut.Load_Scene_Name = "2_Main";

                SaveLoad.SaveData();
            }
        }
    }
}

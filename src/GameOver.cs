/*
 * Game-over screen: a tap, or five seconds after start, requests a fade back to the scene named in
 * Database.Present_Scene_Name, or to 2_Main when that name is empty.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

    public float Over_Time;
    public string GameOver_String;

    void Start() {
        Over_Time = Time.time;

        // Read once at start, so later changes to the shared name do not move the target.
        GameOver_String = Database.Present_Scene_Name;
    }

    void Update() {

        // Either trigger sets the fade flag, which stops this block on later frames; if both fire
        // in one frame they set the same target.
        if (StaticFadeInOut.Static_FadeInOut_Check == false) {

            if (Input.GetMouseButtonDown(0)) {
                StaticFadeInOut.Static_FadeInOut_Check = true;

                if (GameOver_String == string.Empty) {
                    StaticFadeInOut.Load_Scene_Name = "2_Main";
                }
                else {
                    StaticFadeInOut.Load_Scene_Name = GameOver_String;
                }
            }

            if (Time.time - Over_Time > 5.0f) {
                StaticFadeInOut.Static_FadeInOut_Check = true;

                if (GameOver_String == string.Empty) {
                    StaticFadeInOut.Load_Scene_Name = "2_Main";
                }
                else {
                    StaticFadeInOut.Load_Scene_Name = GameOver_String;
                }
            }
        }
    }
}

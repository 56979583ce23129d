/*
 * A left-button press or hold requests a fade to 2_Main; the flag check keeps it to one request.
 */
using UnityEngine;

public class Title_Script : MonoBehaviour {

    void Start() {
    }

    void Update() {

        if (Input.GetMouseButton(0) && (StaticFadeInOut.Static_FadeInOut_Check == false)) {
            StaticFadeInOut.Static_FadeInOut_Check = true;
            StaticFadeInOut.Load_Scene_Name = "2_Main";
        }
    }
}

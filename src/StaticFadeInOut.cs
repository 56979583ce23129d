using UnityEngine;

/// <summary>
/// The fade object of every scene. A script raises Static_FadeInOut_Check and names the next scene
/// in Load_Scene_Name; this fades out and loads that scene once. The new scene's fade object fades
/// in and lowers the flag again.
/// </summary>
public class StaticFadeInOut : MonoBehaviour {

	public static bool Static_FadeInOut_Check;
	public static string Load_Scene_Name = string.Empty;

	public float Fade_Time = 1.0f;
	public float Fade_Start_Time;
	public bool Fade_Out;
	public bool Load_Check;

	void Start () {
		// The flag raised in the last scene is lowered as this scene fades in.
		Static_FadeInOut_Check = false;
		Fade_Out = false;
		Load_Check = false;
		Fade_Start_Time = Time.time;
	}

	void Update () {
		// Raising the flag again during the fade does not restart it.
		if (Static_FadeInOut_Check && !Fade_Out) {
			Fade_Out = true;
			Fade_Start_Time = Time.time;
		}

		// The scene name is read when the fade ends, so the last name written wins.
		if (Fade_Out && !Load_Check && Time.time - Fade_Start_Time > Fade_Time) {
			Load_Check = true;
			Application.LoadLevel(Load_Scene_Name);
		}
	}
}

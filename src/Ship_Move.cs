using UnityEngine;

public class Ship_Move : MonoBehaviour {

	public GameObject BackGround;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Private and uncalled in this class, so presumably an animation event target; the name must
	/// match the event.
	/// </summary>
	void BackGround_Animation ()
	{
		BackGround.animation.Play ("BackGround_Animation");
	}

	void Next_Scene ()
	{
		// Same transition as skip in Ship_CameraRay, used when the ship animation ends.
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "5_Forest_1";
	}
}

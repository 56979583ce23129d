using UnityEngine;

/// <summary>
/// Left_Animation and Right_Animation are not called here and are expected to be triggered by name;
/// each plays a fixed clip.
/// </summary>
public class Character_Select_Animation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Left_Animation() {
        animation.Play("Character_Move_Left");
    }

    void Right_Animation() {
        animation.Play("Character_Move");
    }
}

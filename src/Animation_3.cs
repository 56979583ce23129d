/*
 * Replays 3_Human_Animation and 2_Monster_Animation together whenever more than a second has
 * passed since the last replay.
 */
using UnityEngine;

public class Animation_3 : MonoBehaviour {

    public float Animation_Play;
    public GameObject Animation_Human;
    public GameObject Animation_Monster;
	
	void Start ()
    {
        Animation_Play = Time.time;
	}
	
	void Update ()
    {
        // Checked per frame, so each gap ends on the first frame past one second.
        if (Time.time - Animation_Play > 1.0f) {
            Animation_Play = Time.time;
            Animation_Human.animation.Play("3_Human_Animation");
            Animation_Monster.animation.Play("2_Monster_Animation");
        }
	}
}

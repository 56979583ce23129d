/*
 * About every second, replays the human clip and the 2_Monster_Animation clip on their assigned
 * objects at once.
 */
using UnityEngine;

public class Animation_2 : MonoBehaviour {
    public float Animation_Play;
    public GameObject Animation_Human;
    public GameObject Animation_Monster;

    void Start() {
        Animation_Play = Time.time;
    }

    void Update() {
        if (Time.time - Animation_Play > 1.0f) {
            // Resetting to the current time measures each interval from the last replay.
            Animation_Play = Time.time;
            Animation_Human.animation.Play("Human_Animation");
            Animation_Monster.animation.Play("2_Monster_Animation");
        }
    }
}

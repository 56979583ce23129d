/*
 * Replays 5_Soul_Animation on the soul object roughly every two seconds, timed from start.
 */
using UnityEngine;

public class Animation_5 : MonoBehaviour {

    public float Animation_Play;
    public GameObject Animation_Soul;

    void Start ()
    {
        Animation_Play = Time.time;
    }

    void Update ()
    {
        // The threshold here is two seconds, against one second in the other timers.
        if (Time.time - Animation_Play > 2.0f) {
            Animation_Play = Time.time;
            Animation_Soul.animation.Play("5_Soul_Animation");
        }
    }
}

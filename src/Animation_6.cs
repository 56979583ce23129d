/*
 * Restarts 6_Monster_Animation on the assigned monster object about once a second, with the first
 * replay a second after start.
 */
using UnityEngine;

public class Animation_6 : MonoBehaviour {

    public float Animation_Play;
    public GameObject Animation_Monster;

    void Start() {
        Animation_Play = Time.time;
    }

    void Update() {
        if (Time.time - Animation_Play > 1.0f) {
            Animation_Play = Time.time;
            Animation_Monster.animation.Play("6_Monster_Animation");
        }
    }
}

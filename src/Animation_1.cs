/*
 * Roughly once per second, counting from start, replays one clip on the human object and one on
 * the monster object together.
 */
using UnityEngine;

public class Animation_1 : MonoBehaviour {

    public float Animation_Play;
    public GameObject Animation_Human;
    public GameObject Animation_Monster;

    void Start() {
        Animation_Play = Time.time;
    }

    void Update() {
        if (Time.time - Animation_Play > 1.0f) {
            Animation_Play = Time.time;
            Animation_Human.animation.Play("Human_Animation");
            Animation_Monster.animation.Play("Monster_Animation");
        }
    }
}

/*
 * Every second or so after start, restarts 4_Human_Animation on the human object and
 * 4_Monster_Animation on the monster object.
 */
using UnityEngine;

public class Animation_4 : MonoBehaviour
{
    public float Animation_Play;
    public GameObject Animation_Human;
    public GameObject Animation_Monster;

	void Start ()
    {
        Animation_Play = Time.time;
	}
	
	void Update ()
    {
        if (Time.time - Animation_Play > 1.0f) {
            Animation_Play = Time.time;
            Animation_Human.animation.Play("4_Human_Animation");
            Animation_Monster.animation.Play("4_Monster_Animation");
        }
	}
}

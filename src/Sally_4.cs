/*
 * Plays the eat sound when activated and two seconds later requests a fade to the GameOver scene;
 * the Dead flag makes that request happen once.
 */
using UnityEngine;

public class Sally_4 : MonoBehaviour
{

    public float DeadTime;
    public bool Dead;
	public AudioClip Eat_Sound;

    // Use this for initialization
    void Start()
    {
        DeadTime = Time.time;
        Dead = false;
		audio.PlayOneShot(Eat_Sound);
    }

    // Update is called once per frame
    void Update()
    {
        if (!Dead)
        {
            if (Time.time - DeadTime > 2.0f)
            {
                Dead = true;
                StaticFadeInOut.Static_FadeInOut_Check = true;
                StaticFadeInOut.Load_Scene_Name = "GameOver";
            }
        }
    }
}

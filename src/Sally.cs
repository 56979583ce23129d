/*
 * Controls Sally in the first monster scene and sets two static flags read by Forest_5_CameraRay.
 * Each frame it finds the object named "Character": past x -30 she smiles and sets
 * BlindPosition_Active, back below -30 she waits again, and past x 0 while smiling she eats the
 * character, then after two seconds requests a fade to the GameOver scene.
 */
using UnityEngine;

public class Sally : MonoBehaviour
{
    public static bool Smile_Check;
    public bool You_Die_Man;
    public static bool BlindPosition_Active;
    public bool Dead;
    public bool Dead_Check;
    public float DeadTime;
	public AudioClip Eat_Sound;

    // Use this for initialization
    void Start()
    {
        // Static flags keep their values across scene loads, so they are reset each time this
        // scene starts.
        Smile_Check = false;
        animation.Play("Sally_1_Wait");
        BlindPosition_Active = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Dead makes the GameOver request happen once; DeadTime is set at the moment she eats.
        if (Dead_Check && !Dead)
        {
            if (Time.time - DeadTime > 2.0f)
            {
                Dead = true;
                StaticFadeInOut.Static_FadeInOut_Check = true;
                StaticFadeInOut.Load_Scene_Name = "GameOver";
            }
        }

        if (!Smile_Check)
        {
            if (GameObject.Find("Character").transform.position.x > -30)
            {
                BlindPosition_Active = true;
                Smile_Check = true;
                animation.Play("Sally_1_Smile");
            }
        }
        else if (Smile_Check && !You_Die_Man)
        {
            if (GameObject.Find("Character").transform.position.x < -30)
            {
                BlindPosition_Active = false;
                Smile_Check = false;
                animation.Play("Sally_1_Wait");
            }
            else if (!You_Die_Man)
            {
                // E.g. a character at x 10 while she smiles is eaten; at x -10 she keeps smiling
                // and nothing else happens.
                if (GameObject.Find("Character").transform.position.x > 0)
                {
					audio.PlayOneShot(Eat_Sound);
                    GameObject.Find("Character").SetActiveRecursively(false);
                    You_Die_Man = true;
                    animation.Play("Sally_1_Eat");
                    DeadTime = Time.time;
                    Dead_Check = true;
                }
            }
        }
    }
}

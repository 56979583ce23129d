/*
 * Mirror of Sally_3 for the left-facing Sally. While arrow input is registered and the character
 * is to her left, she closes in and eats it once the gap falls between 35 and 40. Otherwise, and
 * whenever Character.Not_Input_Arrow is set, she walks left to x -130, then activates Right_Walk
 * 45 units to her right and hides herself.
 */
using UnityEngine;

public class Sally_3_L : MonoBehaviour
{

    public GameObject Right_Walk;
    public GameObject Left_Eat;

    // Use this for initialization
    void Start()
    {
        animation.Play("Sally_3_L_Walk");
    }

    // Update is called once per frame
    void Update()
    {
        // When Character.Not_Input_Arrow is true she ignores the character and only patrols.
        if (!Character.Not_Input_Arrow)
        {
            if (transform.position.x > GameObject.Find("Character").transform.position.x)
            {
                // From far away she moves 1.5 left per frame: a gap of 41 becomes 39.5 and she
                // eats on the next frame; a gap of 35 or less does not trigger, and she only
                // creeps 0.5 per frame.
                if ((transform.position.x - GameObject.Find("Character").transform.position.x) < 40 && (transform.position.x - GameObject.Find("Character").transform.position.x) > 35)
                {
                    GameObject.Find("Character").SetActiveRecursively(false);
                    // The eat object takes her x and a y of -15, so the swap happens where she
                    // stands.
                    Left_Eat.transform.position = new Vector3(transform.position.x, -15, Left_Eat.transform.position.z);
                    Left_Eat.SetActive(true);
                    gameObject.SetActive(false);
                    Debug.Log("ggg");
                }
                else if ((transform.position.x - GameObject.Find("Character").transform.position.x) > 35)
                {
                    transform.position += new Vector3(-1.5f, 0, 0);
                }
                else
                {
                    transform.position += new Vector3(-0.5f, 0, 0);
                }
            }
            else
            {
                if (transform.position.x > -130)
                {
                    transform.position += new Vector3(-0.5f, 0, 0);
                }
                else
                {
                    Right_Walk.animation.Play("Sally_3_R_Walk");
                    // A turn at x -130 puts the right copy at -85, and Sally_3's turn at 150 puts
                    // this one back at 105.
                    Right_Walk.transform.position = new Vector3(transform.position.x + 45, Right_Walk.transform.position.y, Right_Walk.transform.position.z);
                    Right_Walk.SetActive(true);
                    gameObject.SetActive(false);
                }
            }
        }
        else if (Character.Not_Input_Arrow)
        {
            if (transform.position.x > -130)
            {
                transform.position += new Vector3(-0.5f, 0, 0);
            }
            else
            {
                Right_Walk.animation.Play("Sally_3_R_Walk");
                Right_Walk.transform.position = new Vector3(transform.position.x + 45, Right_Walk.transform.position.y, Right_Walk.transform.position.z);
                Right_Walk.SetActive(true);
                gameObject.SetActive(false);
            }
        }
    }
}

/*
 * Moves a right-facing Sally in the chase scene and hands off to a left-facing copy. While arrow
 * input is registered and the character is to her right, she closes in and eats it once the gap
 * falls between 35 and 40. Otherwise, and whenever Character.Not_Input_Arrow is set, she walks
 * right to x 150, then activates Left_Walk 45 units to her left and hides herself.
 */
using UnityEngine;

public class Sally_3 : MonoBehaviour
{
    public GameObject Left_Walk;
    public GameObject Right_Eat;

    // Use this for initialization
    void Start()
    {
        animation.Play("Sally_3_R_Walk");
    }

    // Update is called once per frame
    void Update()
    {

        // When Character.Not_Input_Arrow is true she ignores the character and only patrols.
        if (!Character.Not_Input_Arrow)
        {
            if (transform.position.x < GameObject.Find("Character").transform.position.x)
            {
                // From far away she moves 1.5 per frame, so the gap drops into the window: a gap
                // of 40 becomes 38.5 and she eats on the next frame; a gap of 35 or less does not
                // trigger, and she only creeps 0.5 per frame.
                if ((GameObject.Find("Character").transform.position.x - transform.position.x) < 40 && (GameObject.Find("Character").transform.position.x - transform.position.x) > 35)
                {
                    GameObject.Find("Character").SetActiveRecursively(false);
                    // The eat object takes her x and a y of -15, so the swap happens where she
                    // stands.
                    Right_Eat.transform.position = new Vector3(transform.position.x, -15, Right_Eat.transform.position.z);
                    Right_Eat.SetActive(true);
                    gameObject.SetActive(false);
                    Debug.Log("ggg");
                }
                else if ((GameObject.Find("Character").transform.position.x - transform.position.x) > 35)
                {
                    transform.position += new Vector3(1.5f, 0, 0);
                }
                else
                {
                    transform.position += new Vector3(0.5f, 0, 0);
                }
            }
            else
            {
                if (transform.position.x < 150)
                {
                    transform.position += new Vector3(0.5f, 0, 0);
                }
                else
                {
                    Left_Walk.animation.Play("Sally_3_L_Walk");
                    // A turn at x 150 puts the left copy at 105, and Sally_3_L's turn at -130 puts
                    // this one back at -85.
                    Left_Walk.transform.position = new Vector3(transform.position.x - 45, Left_Walk.transform.position.y, Left_Walk.transform.position.z);
                    Left_Walk.SetActive(true);
                    gameObject.SetActive(false);
                }
            }
        }
        else if (Character.Not_Input_Arrow)
        {
            if (transform.position.x < 150)
            {
                transform.position += new Vector3(0.5f, 0, 0);
            }
            else
            {
                Left_Walk.animation.Play("Sally_3_L_Walk");
                Left_Walk.transform.position = new Vector3(transform.position.x - 45, Left_Walk.transform.position.y, Left_Walk.transform.position.z);
                Left_Walk.SetActive(true);
                gameObject.SetActive(false);
            }
        }
    }
}

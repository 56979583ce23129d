using UnityEngine;

/// <summary>
/// Intro stage: locks hero movement for 2 seconds, then hands over to Sally_3 and disables itself.
/// </summary>
public class Sally_2 : MonoBehaviour
{

    public float Remove_Time;
    public static bool Character_Move_Lock;
    public GameObject Sally_3;

    // Use this for initialization
    void Start()
    {
        Remove_Time = Time.time;
        Character_Move_Lock = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - Remove_Time > 2.0f)
        {
            Character_Move_Lock = false;
            Sally_3.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}

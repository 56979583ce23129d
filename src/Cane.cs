/*
 * Ends the run when the character comes near: on contact it swaps the character for its death
 * object, hides itself and sets game over through Cave_1_CameraRay's static fields.
 */
using UnityEngine;

public class Cane : MonoBehaviour
{
    public GameObject Character;
    public GameObject Character_Die;
	public AudioClip Fuck_Sound;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Character.activeSelf)
        {
            // The difference is signed, so a cane left of the character also triggers; e.g. cane
            // at 100 and character at 40 give 60.
            if (transform.position.x - Character.transform.position.x < 70)
			{
				if(!Database.Check_Vibration_Mute)
				{
					iPhoneUtils.Vibrate();
				}
                Character.SetActiveRecursively(false);
                Character_Die.transform.position = new Vector3(Character.transform.position.x + 35, 10, Character_Die.transform.position.z);
                Character_Die.SetActive(true);
                gameObject.SetActive(false);
                Cave_1_CameraRay.GameOver_Time = Time.time;
                Cave_1_CameraRay.GameOver_Check = true;
				AudioSource.PlayClipAtPoint(Fuck_Sound, transform.position);
            }
        }
    }
}

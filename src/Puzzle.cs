/*
 * Runs a five-light toggle puzzle: each button flips a fixed set of lights between Red and Green,
 * and when all five are green the device vibrates (unless muted), the camera shakes, the puzzle
 * closes and Database.Remove_Trap_MyStone is set. A 0.3 second pause after each light press blocks
 * both input and the completion check.
 */
using UnityEngine;

public class Puzzle : MonoBehaviour {
	
	public Material Red;
	public Material Green;
	
	public GameObject Phantom_Puzzle;
	
	public GameObject[] Button = new GameObject[5];
	public bool[] Button_Active = new bool[5];
	
	public AudioClip Puzzle_Sound;
	
	public GameObject Main_Camera;
	
	/// <summary>
	/// Time of the last light press; Update waits 0.3 s after it.
	/// </summary>
	public float Input_Time;
	
	// Use this for initialization
	void Start () {
		
		Input_Time = Time.time;
		
		Button_Reset();
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Completion runs before the click, so a finished puzzle closes before any further press.
		if(Time.time - Input_Time > 0.3f)
		{
			Complete_Puzzle();
			Button_Click();
		}
	
	}
	
	void Button_Reset()
	{
		for(int i = 0; i < 5; i++)
		{
			Button_Active[i] = false;
			Button[i].renderer.material = Red;
		}
	}
	
	void Button_Click()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider.tag == "Button_Close")
				{
					Phantom_Puzzle.SetActiveRecursively(false);
				}
			}
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			// Light buttons respond only when Database.Puzzle_Active_1 is true; the close button
			// works regardless.
			if(Database.Puzzle_Active_1 == true)
			{
				if(Physics.Raycast(ray , out hit))
				{
					// From all red, Button_0 flips lights 0 and 2, leaving those two green.
					if(hit.collider.tag == "Button_0")
					{
						audio.PlayOneShot(Puzzle_Sound);
						Button_Active_Check(0);
						Button_Active_Check(2);
						Input_Time = Time.time;
					}
					else if(hit.collider.tag == "Button_1")
					{
						audio.PlayOneShot(Puzzle_Sound);
						Button_Active_Check(2);
						Button_Active_Check(3);
						Button_Active_Check(4);
						Input_Time = Time.time;
					}
					else if(hit.collider.tag == "Button_2")
					{
						audio.PlayOneShot(Puzzle_Sound);
						Button_Active_Check(3);
						Button_Active_Check(4);
						Input_Time = Time.time;
					}
					else if(hit.collider.tag == "Button_3")
					{
						audio.PlayOneShot(Puzzle_Sound);
						Button_Active_Check(0);
						Button_Active_Check(1);
						Button_Active_Check(3);
						Input_Time = Time.time;
					}
					else if(hit.collider.tag == "Button_4")
					{
						audio.PlayOneShot(Puzzle_Sound);
						Button_Active_Check(0);
						Button_Active_Check(2);
						Button_Active_Check(3);
						Input_Time = Time.time;
					}
					else if(hit.collider.tag == "Button_Reset")
					{
						audio.PlayOneShot(Puzzle_Sound);
						// Reset turns every light red but does not restart the pause.
						Button_Reset();
					}
				}
			}
		}
	}
	
	public void Complete_Puzzle()
	{
		if(Complete_Check() == true)
		{
			if(Database.Check_Vibration_Mute == false)
			{
				iPhoneUtils.Vibrate();
			}
			Main_Camera.animation.Play("Camera_Vibration");
			Phantom_Puzzle.SetActiveRecursively(false);
			Database.Remove_Trap_MyStone = true;		
		}
	}
	
	public bool Complete_Check()
	{
		for(int i = 0; i < 5; i++)
		{	
			if(Button_Active[i] == false)
			{
				return false;
			}
		}
		
		return true;
	}
	
	
	public void Button_Active_Check(int iNum)
	{
		// Flips one light and keeps its material in step with its flag.
		if(Button_Active[iNum] == false)
		{
			Button_Active[iNum] = true;
			Button[iNum].renderer.material = Green;
		}
		else if(Button_Active[iNum] == true)
		{
			Button_Active[iNum] = false;
			Button[iNum].renderer.material = Red;
		}
	}
}

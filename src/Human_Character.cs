/*
 * Moves a character and switches its walk and idle clips through static flags that
 * Story_5_Camera_Ray also writes when its arrows are touched. Each input refreshes
 * Human_Check_Input_ArrowTime, and Waiting_Check returns to idle once that stamp is more than 0.1
 * seconds old.
 */
using UnityEngine;

public class Human_Character : MonoBehaviour {

	public GameObject _iCam;
	public static float Human_Check_Input_ArrowTime;
	public static bool Human_Not_Input_Arrow;
	public static bool Human_Animation_Right;
	public static bool Human_Animation_Left;
	public GameObject Foot_Sound;
	// Use this for initialization
	void Start () {
		_iCam.camera.orthographicSize = 100;
		Human_Check_Input_ArrowTime = 0.0f;
		Human_Not_Input_Arrow	= false;
		Human_Animation_Right	= false;
		Human_Animation_Left = false;
	}
	
	// Update is called once per frame
	void Update () {
		Waiting_Check();
	}

	/// <summary>
	/// Human_Not_Input_Arrow makes the idle switch run once per stop, and clearing both direction
	/// flags lets the next input restart its walk clip. For example, if the last input was at 5.00
	/// s, idle starts on the first frame after 5.10 s.
	/// </summary>
	public void Waiting_Check()
	{
		if(Human_Not_Input_Arrow == false)
		{
			if((Time.time - Human_Check_Input_ArrowTime) > 0.1f)
			{
				Foot_Sound.active = false;
				animation.Play("Human_Wait");
				Human_Not_Input_Arrow = true;

				if(Animation_Move_Check())
				{
					Human_Animation_Right = false;
					Human_Animation_Left = false;
				}			
			}
		}
	}

	/// <summary>
	/// Moves 1 unit per frame while a key is held, and a direction's clip starts only when its flag
	/// was off. With both keys held the moves cancel out and the left flag ends set.
	/// </summary>
	public void KeyBoard_Control()
	{
		if(Input.GetKey(KeyCode.RightArrow))
		{
			gameObject.transform.position += new Vector3(1,0,0);
			Human_Check_Input_ArrowTime = Time.time;
			if(Human_Animation_Right == false)
			{
				Human_Animation_Right = true;
				animation.Play("Human_Right");
			}
			if(Human_Not_Input_Arrow == true)
			{
				Human_Not_Input_Arrow = false;
			}
			if(Human_Animation_Left == true)
			{
				Human_Animation_Left = false;
			}
		}
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			gameObject.transform.position += new Vector3(-1,0,0);
			Human_Check_Input_ArrowTime = Time.time;
			
			if(Human_Animation_Left == false)
			{
				Human_Animation_Left = true;
				animation.Play("Human_Left");
			}
			
			if(Human_Not_Input_Arrow == true)
			{
				Human_Not_Input_Arrow = false;
			}
			if(Human_Animation_Right == true)
			{
				Human_Animation_Right = false;
			}
		}
	}

	public bool Animation_Move_Check()
	{
		if(Human_Animation_Left || Human_Animation_Right)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}

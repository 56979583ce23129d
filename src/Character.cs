/*
 * Plays the character's walking and idle clips using static flags that this class and
 * Village_CameraRay both write. Arrow input stores the time of the last input, sets the walk flag
 * for one side and clears Not_Input_Arrow. Waiting_Check runs every frame and switches back to the
 * idle clip for the last walking side once 0.1 s pass with no input.
 */
using UnityEngine;

public class Character : MonoBehaviour {

	public static float Check_Input_ArrowTime;
	public static bool Not_Input_Arrow;
	public static bool Animation_Right;
	public static bool Animation_Left;
	public GameObject Foot_Sound;

	// Use this for initialization
	void Start () {
	
		// 캐릭터의 최초 위치를 변경
		if (Database.Character_Position.x != 0) {
			gameObject.transform.position = Database.Character_Position;
		}

		// 바라보는 방향의 따라 애니메이션 변경
		if (Database.Lusca_Sight_Left) {
			animation.Play("Wait2");
		} else {
			animation.Play("Wait");
		}
		
		Animation_Right = false;
		Animation_Left = false;
		Check_Input_ArrowTime = 0f;
		Not_Input_Arrow = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		Waiting_Check ();
	}


	// 방향키 입력 체크
	public void Waiting_Check ()
	{
		// Example: the last input was at 5.00 s. At 5.12 s the gap is 0.12 s, which is more than
		// 0.1, so the idle clip is played. Not_Input_Arrow then becomes true, so this block runs
		// once and waits for the next input to clear the flag.
		if (Not_Input_Arrow == false && Time.time - Check_Input_ArrowTime > 0.1f) {
			if (Animation_Right) {
				Foot_Sound.active = false;
				animation.Play("Wait");
				Animation_Right = false;
			} else if (Animation_Left) {
				Foot_Sound.active = false;
				animation.Play("Wait2");
				Animation_Left = false;
			}
			
			Not_Input_Arrow = true;
		}
	}

	// 키보드 입력
	public void KeyBoard_Control ()
	{
		// Right
		if (Input.GetKey (KeyCode.D)) {
			// Moves 1 world unit on each call while the key is held, with no scaling by frame
			// time.
			gameObject.transform.position += new Vector3(1f, 0, 0);
			
			Check_Input_ArrowTime = Time.time;
			
			// The walk clip is only started on a change of direction, not again on every held
			// call.
			if (!Animation_Right) {
				Animation_Right = true;
				animation.Play ("Right");
			}
			
			if (Not_Input_Arrow) {
				Not_Input_Arrow = false;
			}
			
			if (Animation_Left) {
				Animation_Left = false;
			}
		}
		
		// Left
		if (Input.GetKey(KeyCode.A)) {
			gameObject.transform.position += new Vector3(-1f, 0, 0);
			
			Check_Input_ArrowTime = Time.time;
			
			if (!Animation_Left) {
				Animation_Left = true;
				animation.Play("Left");
			}
			
			if (Not_Input_Arrow) {
				Not_Input_Arrow = false;
			}
			
			if (Animation_Right) {
				Animation_Right = false;
			}
		}
	}

	public bool Animation_Move_Check ()
	{
		if (Animation_Left || Animation_Right) {
			return true;
		} else {
			return false;
		}
	}
}

/*
 * A three-dial puzzle: each dial sits at a step count times 30 degrees. Clicking a dial adds one
 * step, and Update then turns it 1 degree per frame toward the new angle. When a dial stops, the
 * angles are compared, and once all three match, Database.Remove_Trap_Puzzle_4 is set, which stops
 * all further input and rotation.
 */
using UnityEngine;

public class Puzzle_4 : MonoBehaviour {
	public GameObject iCam_;
	public GameObject Puzzle_Piece_1;
	public GameObject Puzzle_Piece_2;
	public GameObject Puzzle_Piece_3;
	
	public float Rolling_Time; // -1, start
	
	public AudioClip Rolling_Sound;
	public AudioClip Complete_Sound;
	
	public int Puzzle_Count_1 = 0;
	public int Puzzle_Count_2 = 0;
	public int Puzzle_Count_3 = 0;
	
	public int Puzzle_CountMax;
	
	public bool Add_Rotation_1 = false;
	public bool Add_Rotation_2 = false;
	public bool Add_Rotation_3 = false;
	
	public int accel_1 = 0;
	public int accel_2 = 0;
	public int accel_3 = 0;
	// Use this for initialization
	void Start () {
		// Starting at -1 lets the rolling sound play on the first frame a dial turns.
		Rolling_Time = -1;
		Puzzle_CountMax = 12;
		
		Initialize_Puzzle();
	}
	
	private void Initialize_Puzzle() {
		 // Random.Range with ints excludes the upper bound, so each dial starts at a step from 0
		 // to 11, that is, 0 to 330 degrees.
		 Puzzle_Count_1 = Random.Range(0, Puzzle_CountMax); //30 * Puzzle_Count_1
		 Puzzle_Count_2 = Random.Range(0, Puzzle_CountMax);
		 Puzzle_Count_3 = Random.Range(0, Puzzle_CountMax);
		 
		 accel_1 = Puzzle_Count_1 * 30;
		 accel_2 = Puzzle_Count_2 * 30;
		 accel_3 = Puzzle_Count_3 * 30;
		 
		 Puzzle_Piece_1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 30 * Puzzle_Count_1));
		 Puzzle_Piece_2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 30 * Puzzle_Count_2));
		 Puzzle_Piece_3.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 30 * Puzzle_Count_3));
	}
	
	private void Add_Roatation_Value() {
		if(Add_Rotation_1) {
			// When a dial reaches its target it wraps once the target is 360 or more. For example,
			// step 11 clicked to 12 turns from 330 to 360, then accel becomes 0 and the step
			// becomes 0. Clicks during a turn just raise the target; for example, step 13 ends at
			// 390, which wraps to 30 and step 1.
			if(accel_1 < Puzzle_Count_1 * 30) {
				accel_1 += 1;
				Puzzle_Piece_1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, accel_1));
			} else {
				if(Puzzle_Count_1 * 30 >= 360) {
					accel_1 %= 360;
					Puzzle_Count_1 %= Puzzle_CountMax;
					Check_Complete();
					Add_Rotation_1 = false;
				} else {
					Check_Complete();
					Add_Rotation_1 = false;
				}
			}
		}
		if(Add_Rotation_2) {
			if(accel_2 < Puzzle_Count_2 * 30) {
				accel_2 += 1;
				Puzzle_Piece_2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, accel_2));
			} else {
				if(Puzzle_Count_2 * 30 >= 360) {
					accel_2 %= 360;
					Puzzle_Count_2 %= Puzzle_CountMax;
					Check_Complete();
					Add_Rotation_2 = false;
				} else {
					Check_Complete();
					Add_Rotation_2 = false;
				}
			}
		}
		if(Add_Rotation_3) {
			if(accel_3 < Puzzle_Count_3 * 30) {
				accel_3 += 1;
				Puzzle_Piece_3.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, accel_3));
			} else {
				if(Puzzle_Count_3 * 30 >= 360) {
					accel_3 %= 360;
					Puzzle_Count_3 %= Puzzle_CountMax;
					Check_Complete();
					Add_Rotation_3 = false;
				} else {
					Check_Complete();
					Add_Rotation_3 = false;
				}
			}
		}
		
		// The rolling sound repeats at most every 0.6 seconds while any dial is turning.
		if(Add_Rotation_1 || Add_Rotation_2 || Add_Rotation_3) {
			if(Time.time - Rolling_Time > 0.6f) {
				Rolling_Time = Time.time;
				audio.PlayOneShot(Rolling_Sound);
			}
		}
	}
	
	private bool Check_Complete() {
		// Compared only when a dial finishes turning, on the wrapped angles, so dials whose
		// starting angles already match are not detected until one of them is clicked.
		if(accel_1 == accel_2 && accel_2 == accel_3) {
			audio.PlayOneShot(Complete_Sound);
			if(!Database.Check_Vibration_Mute)
				iPhoneUtils.Vibrate();
			Database.Remove_Trap_Puzzle_4 = true;
			iCam_.animation.Play("Camera_Vibration");
			Debug.Log("Complete");
			return true;
		}
		return false;
	}
	
	
	void Update () {
		if(!Database.Remove_Trap_Puzzle_4) {
			Add_Roatation_Value();
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit = new RaycastHit();
			if(Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit)) {	
				if(hit.collider.tag == "6_6_Puzzle_1") {
					Add_Rotation_1 = true;
					Puzzle_Count_1 ++;
				}
				if(hit.collider.tag == "6_6_Puzzle_2") {
					Add_Rotation_2 = true;
					Puzzle_Count_2 ++;
				}
				if(hit.collider.tag == "6_6_Puzzle_3") {
					Add_Rotation_3 = true;
					Puzzle_Count_3 ++;
				}
			}
		}
	}
}

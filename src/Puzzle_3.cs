/*
 * Runs a three-piece rotation puzzle: each piece starts at a random multiple of 30 degrees, and a
 * tap on a piece's tagged collider adds one 30-degree step that the piece then turns through at
 * one degree per frame. When a turn ends, Check_Complete compares the three angles. If they match,
 * it plays a sound, shakes iCam_ and sets Database.Remove_Trap_Puzzle_3, which stops all further
 * turning and input.
 */
using UnityEngine;

public class Puzzle_3 : MonoBehaviour {
	
	public GameObject iCam_;
	
	public GameObject Puzzle_Piece_1;
	public GameObject Puzzle_Piece_2;
	public GameObject Puzzle_Piece_3;
	
	public float Rolling_Time;
	public int Puzzle_Count_1, Puzzle_Count_2, Puzzle_Count_3;
	public int Puzzle_CountMax;
	public bool Add_Rotation_1, Add_Rotation_2, Add_Rotation_3;
	public int accel_1, accel_2, accel_3;
	
	public AudioClip Rolling_Sound;
	public AudioClip Complete_Sound;
	
	// Use this for initialization
	void Start () {
		
		Rolling_Time = -1.0f;
		
		
		// Twelve steps of 30 degrees make a full turn, and the int Random.Range excludes its upper
		// bound, so pieces start at 0 to 330 degrees.
		Puzzle_CountMax = 12;
		Initialize_Puzzle();
	
	}
	
	private void Initialize_Puzzle(){
		Puzzle_Count_1 = Random.Range(0, Puzzle_CountMax);
		Puzzle_Count_2 = Random.Range(0, Puzzle_CountMax);
		Puzzle_Count_3 = Random.Range(0, Puzzle_CountMax);
		
		// accel_n is the angle a piece shows, and it starts equal to its target, so nothing turns
		// until a tap raises Puzzle_Count_n.
		accel_1 = Puzzle_Count_1*30;
		accel_2 = Puzzle_Count_2*30;
		accel_3 = Puzzle_Count_3*30;
		
		Puzzle_Piece_1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 30 * Puzzle_Count_1));
		Puzzle_Piece_2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 30 * Puzzle_Count_2));
		Puzzle_Piece_3.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 30 * Puzzle_Count_3));
	}
	
	private void Add_Roatation_Value(){
		
		if(Add_Rotation_1 == true){
			
			// From 330 with count 12, it steps 331, 332 … 360, then wraps to angle 0 and count 0,
			// so equal poses compare equal.
			if(accel_1 < Puzzle_Count_1*30){
				accel_1++;
				Puzzle_Piece_1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, accel_1));
				
			}else{
				if(Puzzle_Count_1*30 >= 360){					
					accel_1 %= 360;
					Puzzle_Count_1 %= Puzzle_CountMax;					
					Check_Complete();
					Add_Rotation_1 = false;
				}else{
					
					Check_Complete();
					Add_Rotation_1 = false;
				}
				
			}
		}
		
		
		if(Add_Rotation_2 == true){
			if(accel_2 < Puzzle_Count_2*30){
				accel_2++;
				Puzzle_Piece_2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, accel_2));
			}else{
				if(Puzzle_Count_2*30 >= 360){					
					accel_2 %= 360;
					Puzzle_Count_2 %= Puzzle_CountMax;					
					Check_Complete();
					Add_Rotation_2 = false;
				}else{
					
					Check_Complete();
					Add_Rotation_2 = false;
				}
			}
			
		}
		
		if(Add_Rotation_3 == true){
			if(accel_3 < Puzzle_Count_3*30){
				accel_3++;
				Puzzle_Piece_3.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, accel_3));
			}else{
				if(Puzzle_Count_3*30 >= 360){					
					accel_3 %= 360;
					Puzzle_Count_3 %= Puzzle_CountMax;					
					Check_Complete();
					Add_Rotation_3 = false;
				}else{
					
					Check_Complete();
					Add_Rotation_3 = false;
				}
			}
		}
		
		// While any piece turns, the rolling sound plays at most every 0.6 s; Rolling_Time starts
		// at -1, so the first turn sounds at once.
		if(Add_Rotation_1 == true ||
				Add_Rotation_2 == true ||
				Add_Rotation_3 == true){
			if(Time.time - Rolling_Time > 0.6f){
				Rolling_Time = Time.time;
				audio.PlayOneShot(Rolling_Sound);
			}
		}
		
	}
	
	private bool Check_Complete(){
		// All three shown angles must match exactly, for example 90, 90, 90; this is checked only
		// when a turn ends.
		if(accel_1 == accel_2 &&
				accel_2 == accel_3){
						
			
			audio.PlayOneShot(Complete_Sound);
			Database.Remove_Trap_Puzzle_3 = true;
			iCam_.animation.Play("Camera_Vibration");
			UnityEngine.Debug.Log("Complete");
			
			
			return true;
		}
		
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Once the trap is removed, neither turning nor taps are handled, so a piece still turning
		// stops where it is.
		if(!Database.Remove_Trap_Puzzle_3){
			Add_Roatation_Value();
		
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// A tap on a piece that is still turning raises its target by another 30, so the turn
			// simply goes on further.
			if(Input.GetMouseButtonDown(0)){
					if(Physics.Raycast(ray, out hit)){
						if(hit.collider.tag == "Puzzle_3_1"){
							Add_Rotation_1 = true;
							Puzzle_Count_1 += 1;
						}
						if(hit.collider.tag == "Puzzle_3_2"){	
							Add_Rotation_2 = true;
							Puzzle_Count_2 += 1;
						}
						
						if(hit.collider.tag == "Puzzle_3_3"){
							Add_Rotation_3 = true;
							Puzzle_Count_3 += 1;
						}
						
						
					}
			}
			
		}
		
	}
		
	
}

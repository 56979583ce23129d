/*
 * Runs a nine-slot drag-and-drop puzzle until Database.Remove_Trap_Puzzle_5 is set. A mouse press
 * either picks up a loose piece or lifts one out of a filled slot. The held piece then follows the
 * cursor, and on release it drops into an empty slot or goes back to its home spot.
 * Original_Puzzle maps slot numbers 1 to 9 to the piece each holds, with 0 for empty, and
 * Puzzle_Piece holds the piece objects by number. When every slot holds its own number, the camera
 * shakes and the trap flag is set.
 */
using UnityEngine;

public class Puzzle_5 : MonoBehaviour {

	/// <summary>
	/// Camera_Vibration is played on this object when the puzzle is solved.
	/// </summary>
	public GameObject Main_Camera;
	public AudioClip Button_Sound;
	/// <summary>
	/// This is the material an empty slot shows.
	/// </summary>
	public Material Original_Material;
	/// <summary>
	/// This is true while a piece is held; the drag move and the release check run only then.
	/// </summary>
	public bool Drag_Piece;
	/// <summary>
	/// This holds the tag of the collider the current drag started on, and it is set to empty on
	/// release.
	/// </summary>
	public string Drag_Piece_Code;
	/// <summary>
	/// This is the number of the held piece, 1 to 9, or 0 when none is held.
	/// </summary>
	public int Drag_Piece_Num;
	/// <summary>
	/// The field is static, so any script can set it; Update clears it and hides the pieces that
	/// sit in slots.
	/// </summary>
	public static bool Check_Puzzle_5;
	/// <summary>
	/// The array is indexed by piece number 1 to 9, and element 0 is not used as a piece.
	/// </summary>
	public GameObject[] Puzzle_Piece = new GameObject[10];
	/// <summary>
	/// Original_Puzzle[slot] is the piece number in that slot, or 0 when the slot is empty; for
	/// example, if Original_Puzzle[4] is 7, piece 7 sits in slot 4.
	/// </summary>
	public int[] Original_Puzzle = new int[10];

	// Use this for initialization
	void Start () {	
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Once the puzzle is solved, neither input nor the hide request is processed.
		if(!Database.Remove_Trap_Puzzle_5){
		Puzzle_CameraRay();
		
		// A filled slot shows its piece through the slot's own material, so the piece object
		// itself is hidden; for example, if Original_Puzzle[4] is 7, piece 7 is turned off.
		if(Check_Puzzle_5){
			Check_Puzzle_5 = false;
			for(int count = 1; count <= 9; count++){
				if(Original_Puzzle[count] != 0){
					Puzzle_Piece[Original_Puzzle[count]].active = false;
				}
			}
		}
		}
	}
	
	public void Puzzle_CameraRay(){
		
		// A single ray from the cursor serves both the press test and the release test in this
		// frame.
		Ray mouse = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;	
		
		if(Input.GetMouseButtonDown(0)){
			if(Physics.Raycast(mouse, out hit)){
				// A press on a loose piece starts a drag through its Puzzle_n tag, and the slot
				// checks below then match nothing, because slot tags start with Original_.
				Camera_Drag_Check_Item(hit.collider.tag);
				
				// Pressing a filled slot lifts its piece out: the piece is shown again, the slot
				// gets the plain material back and is marked empty. Pressing an empty slot does
				// nothing.
				if(hit.collider.tag == "Original_Puzzle_1"){
					if(Original_Puzzle[1] !=0){
						Puzzle_Piece[Original_Puzzle[1]].active = true;
						// Layer 2 is Unity's Ignore Raycast layer, so the held piece does not
						// block the ray used on release.
						Puzzle_Piece[Original_Puzzle[1]].layer = 2;
						Drag_Piece = true;
						// The piece number is saved before the slot is cleared a few lines below.
						Drag_Piece_Num = Original_Puzzle[1];
						Drag_Piece_Code = hit.collider.tag;
						hit.collider.renderer.material = Original_Material;
						Original_Puzzle[1] = 0;
						audio.PlayOneShot(Button_Sound);
					}
				}else if(hit.collider.tag == "Original_Puzzle_2"){
					if(Original_Puzzle[2] != 0){
						Puzzle_Piece[Original_Puzzle[2]].active = true;
						Puzzle_Piece[Original_Puzzle[2]].layer = 2;
						Drag_Piece = true;
						Drag_Piece_Num = Original_Puzzle[2];
						Drag_Piece_Code = hit.collider.tag;
						hit.collider.renderer.material = Original_Material;
						Original_Puzzle[2] = 0;
						audio.PlayOneShot(Button_Sound);
					}
				}else if(hit.collider.tag == "Original_Puzzle_3"){
					if(Original_Puzzle[3] != 0){
						Puzzle_Piece[Original_Puzzle[3]].active = true;
						Puzzle_Piece[Original_Puzzle[3]].layer = 2;
						Drag_Piece = true;
						Drag_Piece_Num = Original_Puzzle[3];
						Drag_Piece_Code = hit.collider.tag;
						hit.collider.renderer.material = Original_Material;
						Original_Puzzle[3] = 0;
						audio.PlayOneShot(Button_Sound);
					}
				}else if(hit.collider.tag == "Original_Puzzle_4"){
					if(Original_Puzzle[4] != 0){
						Puzzle_Piece[Original_Puzzle[4]].active = true;
						Puzzle_Piece[Original_Puzzle[4]].layer = 2;
						Drag_Piece = true;
						Drag_Piece_Num = Original_Puzzle[4];
						Drag_Piece_Code = hit.collider.tag;
						hit.collider.renderer.material = Original_Material;
						Original_Puzzle[4] = 0;
						audio.PlayOneShot(Button_Sound);
					}
				}else if(hit.collider.tag == "Original_Puzzle_5"){
					if(Original_Puzzle[5] != 0){
						Puzzle_Piece[Original_Puzzle[5]].active = true;
						Puzzle_Piece[Original_Puzzle[5]].layer = 2;
						Drag_Piece = true;
						Drag_Piece_Num = Original_Puzzle[5];
						Drag_Piece_Code = hit.collider.tag;
						hit.collider.renderer.material = Original_Material;
						Original_Puzzle[5] = 0;
						audio.PlayOneShot(Button_Sound);
					}
				}else if(hit.collider.tag == "Original_Puzzle_6"){
					if(Original_Puzzle[6] != 0){
						Puzzle_Piece[Original_Puzzle[6]].active = true;
						Puzzle_Piece[Original_Puzzle[6]].layer = 2;
						Drag_Piece = true;
						Drag_Piece_Num = Original_Puzzle[6];
						Drag_Piece_Code = hit.collider.tag;
						hit.collider.renderer.material = Original_Material;
						Original_Puzzle[6] = 0;
						audio.PlayOneShot(Button_Sound);
					}
				}else if(hit.collider.tag == "Original_Puzzle_7"){
					if(Original_Puzzle[7] != 0){
						Puzzle_Piece[Original_Puzzle[7]].active = true;
						Puzzle_Piece[Original_Puzzle[7]].layer = 2;
						Drag_Piece = true;
						Drag_Piece_Num = Original_Puzzle[7];
						Drag_Piece_Code = hit.collider.tag;
						hit.collider.renderer.material = Original_Material;
						Original_Puzzle[7] = 0;
						audio.PlayOneShot(Button_Sound);
					}
				}else if(hit.collider.tag == "Original_Puzzle_8"){
					if(Original_Puzzle[8] != 0){
						Puzzle_Piece[Original_Puzzle[8]].active = true;
						Puzzle_Piece[Original_Puzzle[8]].layer = 2;
						Drag_Piece = true;
						Drag_Piece_Num = Original_Puzzle[8];
						Drag_Piece_Code = hit.collider.tag;
						hit.collider.renderer.material = Original_Material;
						Original_Puzzle[8] = 0;
						audio.PlayOneShot(Button_Sound);
					}
				}else if(hit.collider.tag == "Original_Puzzle_9"){
					if(Original_Puzzle[9] != 0){
						Puzzle_Piece[Original_Puzzle[9]].active = true;
						Puzzle_Piece[Original_Puzzle[9]].layer = 2;
						Drag_Piece = true;
						Drag_Piece_Num = Original_Puzzle[9];
						Drag_Piece_Code = hit.collider.tag;
						hit.collider.renderer.material = Original_Material;
						Original_Puzzle[9] = 0;
						audio.PlayOneShot(Button_Sound);
					}
				}
			}
		}			
	
		// This also runs on the press frame, so the piece jumps to the cursor at once.
		if(Drag_Piece){
			Piece_Drag();			
		}
	
	
	
		// Release is checked in the same call, after the drag move; the ray passes through the
		// held piece because it is on layer 2.
		if(Input.GetMouseButtonUp(0) && Drag_Piece){
			if(Physics.Raycast(mouse, out hit)){
				
				// Dropping onto an empty slot fills it: the slot takes the piece's material, the
				// slot records the piece number and the piece object is hidden. Dropping onto a
				// filled slot sends the piece home. For example, piece 3 dropped on empty slot 1
				// sets Original_Puzzle[1] to 3, which does not count as solved.
				if(hit.collider.tag == "Original_Puzzle_1"){
					if(Original_Puzzle[1] != 0){
						Reset_Puzzle_Position(Drag_Piece_Num);
					}else{
						hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
						Original_Puzzle[1] = Drag_Piece_Num;
						Puzzle_Piece[Drag_Piece_Num].active = false;
					}
				}else if(hit.collider.tag == "Original_Puzzle_2"){
					if(Original_Puzzle[2] != 0){
						Reset_Puzzle_Position(Drag_Piece_Num);
					}else{
						hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
						Original_Puzzle[2] = Drag_Piece_Num;
						Puzzle_Piece[Drag_Piece_Num].active = false;
					}
				}else if(hit.collider.tag == "Original_Puzzle_3"){
					if(Original_Puzzle[3] != 0){
						Reset_Puzzle_Position(Drag_Piece_Num);
					}else{
						hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
						Original_Puzzle[3] = Drag_Piece_Num;
						Puzzle_Piece[Drag_Piece_Num].active = false;
					}
				}else if(hit.collider.tag == "Original_Puzzle_4"){
					if(Original_Puzzle[4] != 0){
						Reset_Puzzle_Position(Drag_Piece_Num);
					}else{
						hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
						Original_Puzzle[4] = Drag_Piece_Num;
						Puzzle_Piece[Drag_Piece_Num].active = false;
					}
				}else if(hit.collider.tag == "Original_Puzzle_5"){
					if(Original_Puzzle[5] != 0){
						Reset_Puzzle_Position(Drag_Piece_Num);
					}else{
						hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
						Original_Puzzle[5] = Drag_Piece_Num;
						Puzzle_Piece[Drag_Piece_Num].active = false;
					}
				}else if(hit.collider.tag == "Original_Puzzle_6"){
					if(Original_Puzzle[6] != 0){
						Reset_Puzzle_Position(Drag_Piece_Num);
					}else{
						hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
						Original_Puzzle[6] = Drag_Piece_Num;
						Puzzle_Piece[Drag_Piece_Num].active = false;
					}
				}else if(hit.collider.tag == "Original_Puzzle_7"){
					if(Original_Puzzle[7] != 0){
						Reset_Puzzle_Position(Drag_Piece_Num);
					}else{
						hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
						Original_Puzzle[7] = Drag_Piece_Num;
						Puzzle_Piece[Drag_Piece_Num].active = false;
					}
				}else if(hit.collider.tag == "Original_Puzzle_8"){
					if(Original_Puzzle[8] != 0){
						Reset_Puzzle_Position(Drag_Piece_Num);
					}else{
						hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
						Original_Puzzle[8] = Drag_Piece_Num;
						Puzzle_Piece[Drag_Piece_Num].active = false;
					}
				}else if(hit.collider.tag == "Original_Puzzle_9"){
					if(Original_Puzzle[9] != 0){
						Reset_Puzzle_Position(Drag_Piece_Num);
					}else{
						hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
						Original_Puzzle[9] = Drag_Piece_Num;
						Puzzle_Piece[Drag_Piece_Num].active = false;
					}
				}else{
					// Releasing over anything that is not a slot, including another loose piece,
					// sends the piece home.
					Reset_Puzzle_Position(Drag_Piece_Num);	
				}
				
				// This runs after each release that hits something. The flag stops the camera
				// shake from playing twice and ends input through Update.
				if(!Database.Remove_Trap_Puzzle_5){
					if(Check_Correct_Puzzle()){	
						Main_Camera.animation.Play("Camera_Vibration");
						Database.Remove_Trap_Puzzle_5 = true;
					}
				}
			}else{//Raycast
				// Releasing over empty space also sends the piece home.
				Reset_Puzzle_Position(Drag_Piece_Num);
			}
			
			// Drag state is cleared on every release, whether the drop succeeded or not.
			Drag_Piece = false;
			Drag_Piece_Code = string.Empty;
			// The piece returns to layer 0 so that it can be clicked again; this uses
			// Drag_Piece_Num before the next line sets it to zero.
			Puzzle_Piece[Drag_Piece_Num].layer = 0;
			Drag_Piece_Num = 0;
		
		}
	}
	
	/// <summary>
	/// The puzzle counts as solved only when slot n holds piece n for every n from 1 to 9; the
	/// first mismatch or empty slot (0) returns false.
	/// </summary>
	public bool Check_Correct_Puzzle(){
		
		for(int count = 1; count <= 9; count++){
			if(Original_Puzzle[count] != count){
				return false;
			}	
			
		}
		Debug.Log("Complete");
		return true;
	
	}
	
	/// <summary>
	/// Each piece has a fixed home on a 3 by 3 grid, with x at 50, 90 or 130 and y at 40, 0 or -40,
	/// and it keeps its own z. For example, piece 4 returns to (130, -40) and piece 9 to (50, 0).
	/// </summary>
	public void Reset_Puzzle_Position(int iNum){
		Puzzle_Piece[iNum].active = true;
		if(iNum == 1){
			Puzzle_Piece[iNum].transform.position = new Vector3(50f,40f,Puzzle_Piece[iNum].transform.position.z);
		}else if(iNum == 2){
			Puzzle_Piece[iNum].transform.position = new Vector3(50f,-40f,Puzzle_Piece[iNum].transform.position.z);
		}else if(iNum == 3){
			Puzzle_Piece[iNum].transform.position = new Vector3(90f,0f,Puzzle_Piece[iNum].transform.position.z);
		}else if(iNum == 4){
			Puzzle_Piece[iNum].transform.position = new Vector3(130f,-40f,Puzzle_Piece[iNum].transform.position.z);
		}else if(iNum == 5){
			Puzzle_Piece[iNum].transform.position = new Vector3(90f,40f,Puzzle_Piece[iNum].transform.position.z);
		}else if(iNum == 6){
			Puzzle_Piece[iNum].transform.position = new Vector3(130f,40f,Puzzle_Piece[iNum].transform.position.z);
		}else if(iNum == 7){
			Puzzle_Piece[iNum].transform.position = new Vector3(130f,0f,Puzzle_Piece[iNum].transform.position.z);
		}else if(iNum == 8){
			Puzzle_Piece[iNum].transform.position = new Vector3(90f,-40f,Puzzle_Piece[iNum].transform.position.z);
		}else if(iNum == 9){
			Puzzle_Piece[iNum].transform.position = new Vector3(50f,0f,Puzzle_Piece[iNum].transform.position.z);
		}
	}
	
	/// <summary>
	/// Maps a loose piece's tag, Puzzle_1 to Puzzle_9, to the same piece number and starts a drag.
	/// Other tags leave all state unchanged, and no slot is touched here.
	/// </summary>
	public void Camera_Drag_Check_Item(string collider_tag){
		
		if(collider_tag == "Puzzle_1"){
			Puzzle_Piece[1].layer = 2;
			Drag_Piece = true;
			Drag_Piece_Num = 1;
			Drag_Piece_Code = collider_tag;
			audio.PlayOneShot(Button_Sound);
		}else if(collider_tag == "Puzzle_2"){
			Puzzle_Piece[2].layer = 2;
			Drag_Piece = true;
			Drag_Piece_Num = 2;
			Drag_Piece_Code = collider_tag;
			audio.PlayOneShot(Button_Sound);
		}else if(collider_tag == "Puzzle_3"){
			Puzzle_Piece[3].layer = 2;
			Drag_Piece = true;
			Drag_Piece_Num = 3;
			Drag_Piece_Code = collider_tag;
			audio.PlayOneShot(Button_Sound);
		}else if(collider_tag == "Puzzle_4"){
			Puzzle_Piece[4].layer = 2;
			Drag_Piece = true;
			Drag_Piece_Num = 4;
			Drag_Piece_Code = collider_tag;
			audio.PlayOneShot(Button_Sound);
		}else if(collider_tag == "Puzzle_5"){
			Puzzle_Piece[5].layer = 2;
			Drag_Piece = true;
			Drag_Piece_Num = 5;
			Drag_Piece_Code = collider_tag;
			audio.PlayOneShot(Button_Sound);
		}else if(collider_tag == "Puzzle_6"){
			Puzzle_Piece[6].layer = 2;
			Drag_Piece = true;
			Drag_Piece_Num = 6;
			Drag_Piece_Code = collider_tag;
			audio.PlayOneShot(Button_Sound);
		}else if(collider_tag == "Puzzle_7"){
			Puzzle_Piece[7].layer = 2;
			Drag_Piece = true;
			Drag_Piece_Num = 7;
			Drag_Piece_Code = collider_tag;
			audio.PlayOneShot(Button_Sound);
		}else if(collider_tag == "Puzzle_8"){
			Puzzle_Piece[8].layer = 2;
			Drag_Piece = true;
			Drag_Piece_Num = 8;
			Drag_Piece_Code = collider_tag;
			audio.PlayOneShot(Button_Sound);
		}else if(collider_tag == "Puzzle_9"){
			Puzzle_Piece[9].layer = 2;
			Drag_Piece = true;
			Drag_Piece_Num = 9;
			Drag_Piece_Code = collider_tag;
			audio.PlayOneShot(Button_Sound);
		}
	}
	
	public void Piece_Drag(){
	// ScreenToWorldPoint treats z as the distance from the camera, so the piece follows the cursor
	// on a plane 6 units in front of Camera.main.
	Puzzle_Piece[Drag_Piece_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,6));
	}
}

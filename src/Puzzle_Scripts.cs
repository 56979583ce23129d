/*
 * Runs a nine-piece drag-and-drop puzzle. Pressing on a loose piece or on a filled slot starts a
 * drag, and the piece then follows the mouse each frame. Releasing over an empty slot records the
 * piece number in Original_Puzzle and paints the slot with the piece's material. Update drives all
 * input through Puzzle_CameraRay until Database.Remove_Trap_Puzzle_2 becomes true, which this
 * script sets once every slot i holds piece i. Drag state is set on press, either by
 * Camera_Drag_Check_Item or by the slot branch, and cleared on release; rejected pieces return to
 * fixed home points through Reset_Puzzle_Position.
 */
using UnityEngine;

public class Puzzle_Scripts : MonoBehaviour {

		public GameObject Main_Camera;
	
	public AudioClip Button_Sound;
	
	/// <summary>
	/// Material a slot is given back when its piece is lifted out, so an emptied slot looks blank
	/// again.
	/// </summary>
	public Material Original_Material;
	
	/// <summary>
	/// True from the press that picks up a piece until the next mouse release; while true, the
	/// piece follows the cursor every frame.
	/// </summary>
	public bool Drag_Piece;
	public string Drag_Piece_Code;
	/// <summary>
	/// Number 1 to 9 of the piece being dragged, used to index Puzzle_Piece. It is set back to 0 on
	/// release, and element 0 of both arrays is unused.
	/// </summary>
	public int Drag_Piece_Num;
	
	/// <summary>
	/// Static, so it is shared by every instance. When true, the next Update clears it and hides
	/// every piece currently recorded in a slot.
	/// </summary>
	public static bool Check_Puzzle_2;
	/// <summary>
	/// Pieces are addressed by number 1 to 9; element 0 is never read.
	/// </summary>
	public GameObject[] Puzzle_Piece = new GameObject[10];
	
	/// <summary>
	/// Original_Puzzle[i] is the number of the piece sitting in slot i, or 0 when the slot is
	/// empty. The puzzle counts as solved when Original_Puzzle[i] == i for i = 1..9.
	/// </summary>
	public int[] Original_Puzzle = new int[10];
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Once the trap is removed, this script stops reacting to the mouse entirely.
		if(Database.Remove_Trap_Puzzle_2 == false) {
			Puzzle_CameraRay();
			if(Check_Puzzle_2) {
				Check_Puzzle_2 = false;
				
				// Only pieces recorded in a slot are deactivated here; loose pieces stay as they
				// are.
				for(int i=1; i<=9; i++) {
					if(Original_Puzzle[i] != 0) {
						Puzzle_Piece[Original_Puzzle[i]].active = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Handles a full press, drag and release cycle from the mouse ray. A press picks up a piece,
	/// each frame moves it, and a release either drops the piece into an empty slot or sends it
	/// home. A successful drop can then complete the puzzle.
	/// </summary>
	public void Puzzle_CameraRay() {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Input.GetMouseButtonDown(0)) {
				if (Physics.Raycast(ray, out hit)) {
					// Tags "Puzzle_1" to "Puzzle_9" start a drag inside this call. Slot tags match
					// nothing there and are handled by the chain below instead.
					Camera_Drag_Check_Item(hit.collider.tag);
				
				
					// Lifts a placed piece back out of its slot. For example, if
					// Original_Puzzle[1] is 4, piece 4 is reactivated and dragged, and slot 1
					// becomes empty (0). Clicking an empty slot does nothing.
					if(hit.collider.tag == "Original_Puzzle_1") {
						if(Original_Puzzle[1] != 0) {
							Puzzle_Piece[Original_Puzzle[1]].active = true;
							// Layer 2 is Unity's built-in Ignore Raycast layer, so the release
							// raycast passes through the dragged piece to the slot behind it.
							Puzzle_Piece[Original_Puzzle[1]].layer = 2;
							
							Drag_Piece = true;
							Drag_Piece_Num = Original_Puzzle[1];
							Drag_Piece_Code = hit.collider.tag;
							
							hit.collider.renderer.material = Original_Material;
							Original_Puzzle[1] = 0;
							
							audio.PlayOneShot(Button_Sound);
						}
					
					} else if(hit.collider.tag == "Original_Puzzle_2") {
						if(Original_Puzzle[2] != 0) {
							Puzzle_Piece[Original_Puzzle[2]].active = true;
							Puzzle_Piece[Original_Puzzle[2]].layer = 2;
							
							Drag_Piece = true;
							Drag_Piece_Num = Original_Puzzle[2];
							Drag_Piece_Code = hit.collider.tag;
							
							hit.collider.renderer.material = Original_Material;
							Original_Puzzle[2] = 0;
							
							audio.PlayOneShot(Button_Sound);
						}
					
					} else if(hit.collider.tag == "Original_Puzzle_3") {
						if(Original_Puzzle[3] != 0) {
							Puzzle_Piece[Original_Puzzle[3]].active = true;
							Puzzle_Piece[Original_Puzzle[3]].layer = 2;
							
							Drag_Piece = true;
							Drag_Piece_Num = Original_Puzzle[3];
							Drag_Piece_Code = hit.collider.tag;
							
							hit.collider.renderer.material = Original_Material;
							Original_Puzzle[3] = 0;
							
							audio.PlayOneShot(Button_Sound);
						}
					
					} else if(hit.collider.tag == "Original_Puzzle_4") {
						if(Original_Puzzle[4] != 0) {
							Puzzle_Piece[Original_Puzzle[4]].active = true;
							Puzzle_Piece[Original_Puzzle[4]].layer = 2;
							
							Drag_Piece = true;
							Drag_Piece_Num = Original_Puzzle[4];
							Drag_Piece_Code = hit.collider.tag;
						
							hit.collider.renderer.material = Original_Material;
							Original_Puzzle[4] = 0;
							
							audio.PlayOneShot(Button_Sound);
						}
					
					} else if(hit.collider.tag == "Original_Puzzle_5") {
						if(Original_Puzzle[5] != 0) {
							Puzzle_Piece[Original_Puzzle[5]].active = true;
							Puzzle_Piece[Original_Puzzle[5]].layer = 2;
							
							Drag_Piece = true;
							Drag_Piece_Num = Original_Puzzle[5];
							Drag_Piece_Code = hit.collider.tag;

							hit.collider.renderer.material = Original_Material;
							Original_Puzzle[5] = 0;
							
							audio.PlayOneShot(Button_Sound);
						}
					
					} else if(hit.collider.tag == "Original_Puzzle_6") {
						if(Original_Puzzle[6] != 0) {
							Puzzle_Piece[Original_Puzzle[6]].active = true;
							Puzzle_Piece[Original_Puzzle[6]].layer = 2;
							
							Drag_Piece = true;
							Drag_Piece_Num = Original_Puzzle[6];
							Drag_Piece_Code = hit.collider.tag;
						
							hit.collider.renderer.material = Original_Material;
							Original_Puzzle[6] = 0;
							
							audio.PlayOneShot(Button_Sound);
						}
					
					} else if(hit.collider.tag == "Original_Puzzle_7") {
						if(Original_Puzzle[7] != 0) {
							Puzzle_Piece[Original_Puzzle[7]].active = true;
							Puzzle_Piece[Original_Puzzle[7]].layer = 2;
							
							Drag_Piece = true;
							Drag_Piece_Num = Original_Puzzle[7];
							Drag_Piece_Code = hit.collider.tag;
						
							hit.collider.renderer.material = Original_Material;
							Original_Puzzle[7] = 0;
							
							audio.PlayOneShot(Button_Sound);
						}
					
					} else if(hit.collider.tag == "Original_Puzzle_8") {
						if(Original_Puzzle[8] != 0) {
							Puzzle_Piece[Original_Puzzle[8]].active = true;
							Puzzle_Piece[Original_Puzzle[8]].layer = 2;
							
							Drag_Piece = true;
							Drag_Piece_Num = Original_Puzzle[8];
							Drag_Piece_Code = hit.collider.tag;
						
							hit.collider.renderer.material = Original_Material;
							Original_Puzzle[8] = 0;
							
							audio.PlayOneShot(Button_Sound);
						}
					
					} else if(hit.collider.tag == "Original_Puzzle_9") {
						if(Original_Puzzle[9] != 0) {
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
			
			// This also runs on the same frame as the press, so the piece jumps to the cursor at
			// once.
			if(Drag_Piece == true) {
				Piece_Drag();
			}
			
			if(Input.GetMouseButtonUp(0)) {
				if(Drag_Piece == true) {
					// The ray is built from the mouse position at release, so it hits whatever is
					// under the cursor now.
					if (Physics.Raycast(ray, out hit)) {
						if(hit.collider.tag == "Original_Puzzle_1") {
							// An occupied slot rejects the drop. For example, dropping piece 4 on
							// slot 1 while slot 1 holds 7 sends piece 4 back to (130, -40).
							if(Original_Puzzle[1] != 0) {
								Reset_Puzzle_Position(Drag_Piece_Num);
							} else {
								// Dropping into an empty slot copies the piece's material onto the
								// slot, records the piece number, and hides the piece. For
								// example, piece 4 dropped on empty slot 2 sets Original_Puzzle[2]
								// = 4.
								hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
								Original_Puzzle[1] = Drag_Piece_Num;
								Puzzle_Piece[Drag_Piece_Num].active = false;
							}
							
						} else if(hit.collider.tag == "Original_Puzzle_2") {
							if(Original_Puzzle[2] != 0) {
								Reset_Puzzle_Position(Drag_Piece_Num);
							} else {
								hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
								Original_Puzzle[2] = Drag_Piece_Num;
								Puzzle_Piece[Drag_Piece_Num].active = false;
							}
						
						} else if(hit.collider.tag == "Original_Puzzle_3") {
							if(Original_Puzzle[3] != 0) {
								Reset_Puzzle_Position(Drag_Piece_Num);
							} else {
								hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
								Original_Puzzle[3] = Drag_Piece_Num;
								Puzzle_Piece[Drag_Piece_Num].active = false;
							}
						
						} else if(hit.collider.tag == "Original_Puzzle_4") {
							if(Original_Puzzle[4] != 0) {
								Reset_Puzzle_Position(Drag_Piece_Num);
							} else {
								hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
								Original_Puzzle[4] = Drag_Piece_Num;
								Puzzle_Piece[Drag_Piece_Num].active = false;
							}
						
						} else if(hit.collider.tag == "Original_Puzzle_5") {
							if(Original_Puzzle[5] != 0) {
								Reset_Puzzle_Position(Drag_Piece_Num);
							} else {
								hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
								Original_Puzzle[5] = Drag_Piece_Num;
								Puzzle_Piece[Drag_Piece_Num].active = false;
							}
						
						} else if(hit.collider.tag == "Original_Puzzle_6") {
							if(Original_Puzzle[6] != 0) {
								Reset_Puzzle_Position(Drag_Piece_Num);
							} else {
								hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
								Original_Puzzle[6] = Drag_Piece_Num;
								Puzzle_Piece[Drag_Piece_Num].active = false;
							}
						
						} else if(hit.collider.tag == "Original_Puzzle_7") {
							if(Original_Puzzle[7] != 0) {
								Reset_Puzzle_Position(Drag_Piece_Num);
							} else {
								hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
								Original_Puzzle[7] = Drag_Piece_Num;
								Puzzle_Piece[Drag_Piece_Num].active = false;
							}
						
						} else if(hit.collider.tag == "Original_Puzzle_8") {
							if(Original_Puzzle[8] != 0) {
								Reset_Puzzle_Position(Drag_Piece_Num);
							} else {
								hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
								Original_Puzzle[8] = Drag_Piece_Num;
								Puzzle_Piece[Drag_Piece_Num].active = false;
							}
						
						} else if(hit.collider.tag == "Original_Puzzle_9") {
							if(Original_Puzzle[9] != 0) {
								Reset_Puzzle_Position(Drag_Piece_Num);
							} else {
								hit.collider.renderer.material = Puzzle_Piece[Drag_Piece_Num].renderer.material;
								Original_Puzzle[9] = Drag_Piece_Num;
								Puzzle_Piece[Drag_Piece_Num].active = false;
							}
						
						} else {
							// Any other collider under the cursor, such as another piece or the
							// background, sends the piece home.
							Reset_Puzzle_Position(Drag_Piece_Num);
						}
						
						// The solution is checked after every release that hit a collider. On
						// success, the camera shakes and the trap flag is set, which stops further
						// input in Update.
						if(Database.Remove_Trap_Puzzle_2 == false) {
							if(Check_Correct_Puzzle()) {
								Main_Camera.animation.Play("Camera_Vibration");
								Database.Remove_Trap_Puzzle_2 = true;
							}
						}
					} else {
						// If the ray hits nothing at all, the piece goes back to its home point.
						Reset_Puzzle_Position(Drag_Piece_Num);
					}
					
					Drag_Piece = false;
					Drag_Piece_Code = string.Empty;
					// The layer is restored to 0 so the piece can be clicked again. This must
					// happen before Drag_Piece_Num is zeroed, because that number selects the
					// piece.
					Puzzle_Piece[Drag_Piece_Num].layer = 0;
					Drag_Piece_Num = 0;
				}
			}
	
	}
	
	/// <summary>
	/// Returns true only when every slot 1 to 9 holds the piece with the same number. Any empty
	/// slot (0) or misplaced piece fails on the first mismatch.
	/// </summary>
	public bool Check_Correct_Puzzle() {
		for(int i=1; i<=9; i++) {
			if(Original_Puzzle[i] != i) {
				return false;
			}
		}
		
		Debug.Log("Complete");
		return true;
	}
	
	/// <summary>
	/// Reactivates the piece and moves it to its fixed home point, keeping its current z. The home
	/// points form a 3 by 3 grid with x in {50, 90, 130} and y in {40, 0, -40}, arranged in a
	/// scrambled order. Any number outside 1 to 9 is only reactivated and not moved.
	/// </summary>
	public void Reset_Puzzle_Position(int iNum) {
		Puzzle_Piece[iNum].active = true;
		if(iNum == 1) {
			Puzzle_Piece[iNum].transform.position = new Vector3(50, 40, Puzzle_Piece[iNum].transform.position.z);
		} else if(iNum == 2) {
			Puzzle_Piece[iNum].transform.position = new Vector3(50, -40, Puzzle_Piece[iNum].transform.position.z);
		} else if(iNum == 3) {
			Puzzle_Piece[iNum].transform.position = new Vector3(90, 0, Puzzle_Piece[iNum].transform.position.z);
		} else if(iNum == 4) {
			Puzzle_Piece[iNum].transform.position = new Vector3(130, -40, Puzzle_Piece[iNum].transform.position.z);
		} else if(iNum == 5) {
			Puzzle_Piece[iNum].transform.position = new Vector3(90, 40, Puzzle_Piece[iNum].transform.position.z);
		} else if(iNum == 6) {
			Puzzle_Piece[iNum].transform.position = new Vector3(130, 40, Puzzle_Piece[iNum].transform.position.z);
		} else if(iNum == 7) {
			Puzzle_Piece[iNum].transform.position = new Vector3(130, 0, Puzzle_Piece[iNum].transform.position.z);
		} else if(iNum == 8) {
			Puzzle_Piece[iNum].transform.position = new Vector3(90, -40, Puzzle_Piece[iNum].transform.position.z);
		} else if(iNum == 9) {
			Puzzle_Piece[iNum].transform.position = new Vector3(50, 0, Puzzle_Piece[iNum].transform.position.z);
		}
	}
	
	/// <summary>
	/// Starts dragging a loose piece when the pressed collider's tag is "Puzzle_1" to "Puzzle_9".
	/// The digit in the tag becomes Drag_Piece_Num, and the piece moves to layer 2 so release
	/// raycasts ignore it. Any other tag leaves all state unchanged.
	/// </summary>
	public void Camera_Drag_Check_Item(string collider_tag) {
			if(collider_tag == "Puzzle_1") {
			Puzzle_Piece[1].layer = 2;

			Drag_Piece = true;
			Drag_Piece_Num = 1;
			Drag_Piece_Code = collider_tag;
			
			audio.PlayOneShot(Button_Sound);
		} else if(collider_tag == "Puzzle_2") {
			Puzzle_Piece[2].layer = 2;

			Drag_Piece = true;
			Drag_Piece_Num = 2;
			Drag_Piece_Code = collider_tag;
			
			audio.PlayOneShot(Button_Sound);
		} else if(collider_tag == "Puzzle_3") {
			Puzzle_Piece[3].layer = 2;

			Drag_Piece = true;
			Drag_Piece_Num = 3;
			Drag_Piece_Code = collider_tag;
			
			audio.PlayOneShot(Button_Sound);
		} else if(collider_tag == "Puzzle_4") {
			Puzzle_Piece[4].layer = 2;

			Drag_Piece = true;
			Drag_Piece_Num = 4;
			Drag_Piece_Code = collider_tag;

			audio.PlayOneShot(Button_Sound);
		} else if(collider_tag == "Puzzle_5") {
			Puzzle_Piece[5].layer = 2;

			Drag_Piece = true;
			Drag_Piece_Num = 5;
			Drag_Piece_Code = collider_tag;

			audio.PlayOneShot(Button_Sound);
		} else if(collider_tag == "Puzzle_6") {
			Puzzle_Piece[6].layer = 2;

			Drag_Piece = true;
			Drag_Piece_Num = 6;
			Drag_Piece_Code = collider_tag;

			audio.PlayOneShot(Button_Sound);
		} else if(collider_tag == "Puzzle_7") {
			Puzzle_Piece[7].layer = 2;

			Drag_Piece = true;
			Drag_Piece_Num = 7;
			Drag_Piece_Code = collider_tag;

			audio.PlayOneShot(Button_Sound);
		} else if(collider_tag == "Puzzle_8") {
			Puzzle_Piece[8].layer = 2;

			Drag_Piece = true;
			Drag_Piece_Num = 8;
			Drag_Piece_Code = collider_tag;

			audio.PlayOneShot(Button_Sound);
		} else if(collider_tag == "Puzzle_9") {
			Puzzle_Piece[9].layer = 2;

			Drag_Piece = true;
			Drag_Piece_Num = 9;
			Drag_Piece_Code = collider_tag;

			audio.PlayOneShot(Button_Sound);
		}
	}
	
	/// <summary>
	/// Places the dragged piece at the world point under the cursor, 6 units in front of the main
	/// camera. The piece's previous position is discarded each frame.
	/// </summary>
	public void Piece_Drag() {
		Puzzle_Piece[Drag_Piece_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 6f));	
	}
}

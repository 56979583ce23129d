/*
 * Runs one village scene. Each frame it casts a ray from the mouse and uses the hit to walk the
 * character with two on-screen arrows, open a bag of five inventory slots, pick up a stone, and
 * drag a slot item onto a rope target. Start copies the five slot flags and names from the static
 * Database into local arrays. It also records each slot's home position and hides scene objects
 * already taken or removed. Every pickup or use writes the same slot index both locally and to
 * Database, so the two stay in step. Scene changes happen only by setting StaticFadeInOut's check
 * flag and target scene name.
 */
using UnityEngine;

public class Village_2_CameraRay : MonoBehaviour {
			public GameObject Character_Object;

			public GameObject Bag_Button;
			public GameObject Bag_Box;

			public GameObject Stone_Object;
			public GameObject Rope_Object;

			public GameObject Balloon_Object;

			public GameObject[] Item = new GameObject[4];

			public GameObject Left_Arrow;
			public GameObject Right_Arrow;

			public Material Left_Arrow_On;
			public Material Left_Arrow_Off;
			public Material Right_Arrow_On;
			public Material Right_Arrow_Off;

			/// <summary>
			/// Arrow_Material_Check is true while an arrow is held and lit, and Arrow_Right_Check
			/// records which arrow is lit. Together they make materials change only when the held
			/// arrow changes, not on every frame.
			/// </summary>
			public bool Arrow_Material_Check;
			public bool Arrow_Right_Check;

			public AudioClip Button_Sound;
			public AudioClip Item_Sound;
			public AudioClip Missing_Sound;
			public AudioClip Cut_Sound;
			public AudioClip Collection_Sound;
			public AudioClip Hat_Sound;
			
			public GameObject Foot_Sound;
			
			public Vector2 Drag_Check;
			/// <summary>
			/// Drag state holds from pressing on a slot until release. Drag_Item_Num is the slot
			/// index (0 to 4) and Drag_Item_Code is that slot's item name at press time.
			/// </summary>
			public bool Drag_Item;
			public string Drag_Item_Code;
			public int Drag_Item_Num;
			
			/// <summary>
			/// Indexed by Material_Change, which uses entries 0 to 9, one per known item name.
			/// </summary>
			public Material[] Game_Item_Material = new Material[10];
			public string[] Game_Item_Name = new string[5];
			
			/// <summary>
			/// Five parallel per-slot arrays. Index i in each refers to the same slot and matches
			/// Database's Inventory_Active_(i+1) and Inventory_Item_(i+1).
			/// </summary>
			public GameObject[] Game_Item = new GameObject[5];
			public Vector3[] Game_Item_Position = new Vector3[5];
			public bool[] Game_Item_Active_Check = new bool[5];

			public string Now_Game_Scene_Name;
			
			public _GameSaveLoad SaveLoad;
			
			// Use this for initialization
			void Start () {
					Debug.Log ("Active5 : " + Database.Inventory_Active_5);
				Database.Present_Scene_Name = "4_Village_2";
				
				// Present_Scene_Name is set before SaveData runs, so the save step sees this
				// scene's name in Database.
				SaveLoad.SaveData ();
				
				// Inventory_Item_Check reads Game_Item renderers, so all five slot objects must be
				// assigned before the scene starts.
				Inventory_Item_Check ();
				Initialize_Item_Positon ();
				
				Initial_Game_Item ();
			}
			
			public void Initial_Game_Item()
			{
					// The stone stays hidden once picked up or used, and the rope stays hidden
					// once removed, so re-entering the scene does not restore them.
					if(Database.Get_Item_Stone == true || Database.Used_Item_Stone == true)
							Stone_Object.active = false;
					
					if(Database.Remove_Trap_Rope == true)
							Rope_Object.active = false;
			}
			
			/// <summary>
			/// Matches each slot object's visibility to its flag. It is called when the bag opens
			/// so that empty slots stay hidden and filled ones appear.
			/// </summary>
			public void Item_Active_Check()
			{
					for(int i=0; i<=4; i++)
					{
							if(Game_Item_Active_Check[i] == false)
							{
									Game_Item[i].active = false;
							}
							else
							{
									Game_Item[i].active = true;
							}
					}
			}
			
			/// <summary>
			/// Clears any drag and sets the five slot home positions. Reset_Item_Position snaps
			/// items back to these after a drop.
			/// </summary>
			public void Initialize_Item_Positon()
			{
					Drag_Item = false;
					Drag_Item_Code = string.Empty;
					Drag_Item_Num = 0;
					
					Game_Item_Position[0] = new Vector3(90f, -40f, -7f);
					Game_Item_Position[1] = new Vector3(115f, -25f, -7f);
					Game_Item_Position[2] = new Vector3(140f, -35f, -7f);
					Game_Item_Position[3] = new Vector3(90f, -70f, -7f);
					Game_Item_Position[4] = new Vector3(115f, -55f, -7f);
			}
			
			/// <summary>
			/// Copies slot flags and names from Database. Only active slots get a material
			/// assigned; empty slots keep the material they already had.
			/// </summary>
			public void Inventory_Item_Check()
			{
					Game_Item_Active_Check[0] = Database.Inventory_Active_1;
					Game_Item_Active_Check[1] = Database.Inventory_Active_2;
					Game_Item_Active_Check[2] = Database.Inventory_Active_3;
					Game_Item_Active_Check[3] = Database.Inventory_Active_4;
					Game_Item_Active_Check[4] = Database.Inventory_Active_5;
				
					Game_Item_Name[0] = Database.Inventory_Item_1;
					Game_Item_Name[1] = Database.Inventory_Item_2;
					Game_Item_Name[2] = Database.Inventory_Item_3;
					Game_Item_Name[3] = Database.Inventory_Item_4;
					Game_Item_Name[4] = Database.Inventory_Item_5;
				
					for(int i=0; i<=4; i++)
					{
							if(Game_Item_Active_Check[i] == true)
							{
									Game_Item[i].renderer.material = Material_Change(Game_Item_Name[i]);
							}
					}
			}
			
			/// <summary>
			/// Matches the name exactly against ten item names. For example, "Game_Item_Sword"
			/// returns entry 5 and "Game_Item_BlindPotion" returns entry 6. Any other name,
			/// including an empty one, falls back to entry 0.
			/// </summary>
			public Material Material_Change (string item_name)
			{
					if(item_name == "Game_Item_Stone")
					{
							Debug.Log ("Change Material 0");
							return Game_Item_Material[0];
					}
					else if(item_name == "Game_Item_Apple")
					{
							Debug.Log ("Change Material 1");
							return Game_Item_Material[1];
					}
					else if(item_name == "Game_Item_Trap")
					{
							Debug.Log ("Change Material 2");
							return Game_Item_Material[2];
					}
					else if(item_name == "Game_Item_Shovel")
					{
							Debug.Log ("Change Material 3");
							return Game_Item_Material[3];
					}
					else if(item_name == "Game_Item_RedBall")
					{
							Debug.Log ("Change Material 4");
							return Game_Item_Material[4];
					}
					else if(item_name == "Game_Item_Sword")
					{
							Debug.Log ("Change Material 5");
							return Game_Item_Material[5];
					}
					else if(item_name == "Game_Item_BlindPotion")
					{
							Debug.Log ("Change Material 5");
							return Game_Item_Material[6];
					}
					else if(item_name == "Game_Item_FirstKey")
					{
							Debug.Log ("Change Material 5");
							return Game_Item_Material[7];
					}
					else if(item_name == "Game_Item_SecondKey")
					{
							Debug.Log ("Change Material 5");
							return Game_Item_Material[8];
					}
					else if(item_name == "Game_Item_ThirdKey")
					{
							Debug.Log ("Change Material 5");
							return Game_Item_Material[9];
					}
					else
					{
							return Game_Item_Material[0];
					}
			}
			
			/// <summary>
			/// Layer 2 is Unity's built-in Ignore Raycast layer, set while dragging. Putting every
			/// slot back on layer 0 makes them clickable again.
			/// </summary>
			public void Reset_Item_Position()
			{
					for(int i=0; i<=4; i++)
					{
							Game_Item[i].layer = 0;
							Game_Item[i].transform.position = Game_Item_Position[i];
					}
			}
			
			void Update () {
					Village_Camera_Ray();
					
					// The balloon shows when the rope is still present and the character's x is
					// above -15. It hides when the rope is gone or x drops below -15. At exactly
					// -15 neither branch acts, so the balloon keeps its state. Example: at x = -10
					// with the rope present, it activates and plays its animation once.
					if(Balloon_Object.active == false)
					{
							if(Database.Remove_Trap_Rope == false)
							{
									Vector3 tmpPos = Character_Object.transform.position;
									if(tmpPos.x > -15f)
									{
											Balloon_Object.active = true;
											Balloon_Object.animation.Play("Balloon_Animation");
									}
							}
					}
					else
					{
							if(Database.Remove_Trap_Rope == true || Character_Object.transform.position.x < -15f)
							{
									Balloon_Object.SetActiveRecursively(false);
							}
					}
			}
			
			public void Village_Camera_Ray()
			{
					// The same ray is reused for holding, pressing and releasing, so all three
					// react to the object under the cursor this frame.
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					RaycastHit hit;
					
					// Walking is blocked while an item is dragged. Each held frame on an arrow
					// moves the character one unit.
					if (Input.GetMouseButton (0) && Drag_Item == false) {
							if (Physics.Raycast(ray, out hit)){
									if (hit.collider.tag == "Right_Arrow") 
									{
											if(Arrow_Material_Check == true && Arrow_Right_Check == false)
											{
													Right_Arrow.renderer.material = Right_Arrow_On;
													Left_Arrow.renderer.material = Left_Arrow_Off;
													Arrow_Right_Check = true;
											}
											else if(Arrow_Material_Check == false)
											{
													Right_Arrow.renderer.material = Right_Arrow_On;
													Arrow_Material_Check = true;
													Arrow_Right_Check = true;
											}
											// Right movement is free up to x = 0. Past that it
											// needs the rope removed, and then continues up to x =
											// 80. Beyond 80 a fade to "4_2_Village_2" starts.
											// Example: at x = 0.5 with the rope present, the
											// character does not move.
											if(Character_Object.transform.position.x <= 0)
											{
													Character_Object.transform.position += new Vector3(1f, 0f, 0f);
											}
											else if(Database.Remove_Trap_Rope == true)
											{
													if(Character_Object.transform.position.x <= 80)
													{
															Character_Object.transform.position += new Vector3(1f, 0f, 0f);
													}
													else
													{
															// The fade flag guard stops later held frames from
															// overwriting the spawn position and target scene
															// once a fade has begun.
															if(StaticFadeInOut.Static_FadeInOut_Check == false)
															{
																	Database.Character_Position = new Vector3(-140f, -15f, 0f);
																	Database.Lusca_Sight_Left = false;
																	StaticFadeInOut.Static_FadeInOut_Check = true;
																	StaticFadeInOut.Load_Scene_Name = "4_2_Village_2";
															}
													}
											}
				
											// The input time is stamped on every held frame. The
											// walk animation and footstep sound start only when
											// the direction changes, so they do not restart each
											// frame.
											Character.Check_Input_ArrowTime = Time.time;
											if(Character.Animation_Right == false)
											{
													Character.Animation_Right = true;
													Character_Object.animation.Play("Right");
													
													Foot_Sound.active = true;
											}
											
											if(Character.Not_Input_Arrow == true)
											{
													Character.Not_Input_Arrow = false;
											}
											
											if(Character.Animation_Left == true)
											{
													Character.Animation_Left = false;
											}
									}
									else if(hit.collider.tag == "Left_Arrow") 
									{
											if(Arrow_Material_Check == true && Arrow_Right_Check == true)
											{
													Left_Arrow.renderer.material = Left_Arrow_On;
													Right_Arrow.renderer.material = Right_Arrow_Off;
													Arrow_Right_Check = false;
											}
											else if(Arrow_Material_Check == false)
											{
													Left_Arrow.renderer.material = Left_Arrow_On;
													Arrow_Material_Check = true;
													Arrow_Right_Check = false;
											}
											
											// The character moves left while x is at least -140.
											// Below that, a fade to "4_Village" starts with spawn
											// (50, -20, 0) and facing left.
											if(Character_Object.transform.position.x >= -140f)
											{
													Character_Object.transform.position += new Vector3(-1f, 0f, 0f);
											}
											else
											{
													if(StaticFadeInOut.Static_FadeInOut_Check == false)
													{
															Database.Character_Position = new Vector3(50f, -20f, 0f);
															Database.Lusca_Sight_Left = true;
															StaticFadeInOut.Static_FadeInOut_Check = true;
															StaticFadeInOut.Load_Scene_Name = "4_Village";
													}
											}
				
											Character.Check_Input_ArrowTime = Time.time;
											if(Character.Animation_Left == false)
											{
													Character.Animation_Left = true;
													Character_Object.animation.Play("Left");
													
													Foot_Sound.active = true;
											}
											
											if(Character.Not_Input_Arrow == true)
											{
													Character.Not_Input_Arrow = false;
											}
											
											if(Character.Animation_Right == true)
											{
													Character.Animation_Right = false;
											}
									}
							}
					}
					else
					{
							// Releasing or dragging turns both arrows off once and clears their
							// flags, so the next press relights from a clean state.
							if(Arrow_Material_Check == true)
							{
									Arrow_Material_Check = false;
									Arrow_Right_Check = false;
				
									Left_Arrow.renderer.material = Left_Arrow_Off;
									Right_Arrow.renderer.material = Right_Arrow_Off;
							}
					}
					
					// A press tries a pickup first, then bag and slot handling, using the same
					// tag. Pressing a slot starts a drag.
					if(Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit)){
							Get_Item(hit.collider.tag);
							Camera_Drag_Check_Item(hit.collider.tag);
					}
					
					// The dragged item follows the mouse every frame. Because it sits on the
					// Ignore Raycast layer, the release ray hits whatever lies beneath it.
					if(Drag_Item == true)
					{
							Item_Drag();
					}

					// On release, only the stone dropped on the rope target is used. It hides the
					// rope, empties its slot locally and in Database, and sets Remove_Trap_Rope,
					// which opens the right path past x = 0. Any other item on the rope snaps back
					// silently. A miss plays the missing sound and also snaps back.
					if(Input.GetMouseButtonUp(0) && Drag_Item == true)
					{
							if(Physics.Raycast(ray, out hit)){
									if(hit.collider.tag == "4_2_Village_Rope")
									{
											if(Drag_Item_Code == "Game_Item_Stone")
											{
													audio.PlayOneShot(Cut_Sound);
													hit.collider.gameObject.active = false;
													Game_Item[Drag_Item_Num].active = false;
													Game_Item_Active_Check[Drag_Item_Num] = false;
													Game_Item_Name[Drag_Item_Num] = string.Empty;

													Database_Inventory_InActive(Drag_Item_Num);
													Database.Remove_Trap_Rope = true;
											}
											
											Reset_Item_Position();
									}
									else
									{
											audio.PlayOneShot(Missing_Sound);
											Reset_Item_Position();
									}
									
									Debug.Log(Drag_Item_Code);
							}
							else
							{
									audio.PlayOneShot(Missing_Sound);
									Reset_Item_Position();
							}
							
							// Drag_Item_Num is left unchanged here. It matters only while
							// Drag_Item is true, and the next slot press overwrites it.
							Drag_Item = false;
							Drag_Item_Code = string.Empty;
					}
			}
			
			/// <summary>
			/// The pickup sound plays even when the inventory is full, but the stone then stays in
			/// the scene. Example: with slots 0 and 1 filled, the stone goes into slot 2.
			/// </summary>
			public void Get_Item(string collider_tag)
			{
					if(collider_tag == "Game_Item_Stone")
					{
							audio.PlayOneShot(Item_Sound);
							Debug.Log("Game_Item_Stone");
							int tmpInvenNum = Blank_Inventory_Num();
							if(tmpInvenNum > -1)
							{
									Bag_Button.animation.Play("Hat_Get");
									Stone_Object.active = false;
									Game_Item_Active_Check[tmpInvenNum] = true;
									Game_Item_Name[tmpInvenNum] = "Game_Item_Stone";
									Game_Item[tmpInvenNum].renderer.material = Material_Change("Game_Item_Stone");

									Get_Item_Box_Active_Check(tmpInvenNum);
									
									Database.Get_Item_Stone = true;
									Database_Inventory_Active(tmpInvenNum, Game_Item_Name[tmpInvenNum]);
							}
					}
			}
			
			/// <summary>
			/// A new item appears at once only if the bag is open. Otherwise Item_Active_Check
			/// shows it when the bag is next opened.
			/// </summary>
			public void Get_Item_Box_Active_Check(int iNum)
			{
					if(Bag_Box.active == true)
					{
							Game_Item[iNum].active = true;
					}
			}
			
			/// <summary>
			/// Maps slot index 0 to 4 onto Database fields 1 to 5. Any other index changes nothing.
			/// Database_Inventory_InActive uses the same mapping to clear a slot.
			/// </summary>
			public void Database_Inventory_Active(int iNum, string iName)
			{
					if(iNum == 0)
					{
							Database.Inventory_Active_1 = true;
							Database.Inventory_Item_1 = iName;
					}
					else if(iNum == 1)
					{
							Database.Inventory_Active_2 = true;
							Database.Inventory_Item_2 = iName;
					}
					else if(iNum == 2)
					{
							Database.Inventory_Active_3 = true;
							Database.Inventory_Item_3 = iName;
					}
					else if(iNum == 3)
					{
							Database.Inventory_Active_4 = true;
							Database.Inventory_Item_4 = iName;
					}
					else if(iNum == 4)
					{
							Database.Inventory_Active_5 = true;
							Database.Inventory_Item_5 = iName;
					}
			}
			
			public void Database_Inventory_InActive(int iNum)
			{
					if(iNum == 0)
					{
							Database.Inventory_Active_1 = false;
							Database.Inventory_Item_1 = string.Empty;
					}
					else if(iNum == 1)
					{
							Database.Inventory_Active_2 = false;
							Database.Inventory_Item_2 = string.Empty;
					}
					else if(iNum == 2)
					{
							Database.Inventory_Active_3 = false;
							Database.Inventory_Item_3 = string.Empty;
					}
					else if(iNum == 3)
					{
							Database.Inventory_Active_4 = false;
							Database.Inventory_Item_4 = string.Empty;
					}
					else if(iNum == 4)
					{
							Database.Inventory_Active_5 = false;
							Database.Inventory_Item_5 = string.Empty;
					}
			}
			
			/// <summary>
			/// Returns the lowest empty slot index, or -1 when all five slots are filled.
			/// </summary>
			public int Blank_Inventory_Num()
			{
					for(int i=0; i<=4; i++)
					{
							if(Game_Item_Active_Check[i] == false)
							{
									return i;
							}
					}
					
					Debug.Log("Full Inventory");
					return -1;
			}
			
			public void Camera_Drag_Check_Item(string collider_tag)
			{
					Debug.Log(collider_tag);
					// The bag button toggles the bag. Opening it also refreshes slot visibility
					// from the flags.
					if(collider_tag == "Game_Bag_Button" )
					{
							if(Bag_Box.active == false)
							{
									audio.PlayOneShot(Hat_Sound);
									Bag_Button.animation.Play("Hat_Spin");
									Bag_Box.SetActiveRecursively(true);
									
									Item_Active_Check();
							}
							else if(Bag_Box.active == true)
							{
									audio.PlayOneShot(Hat_Sound);
									Bag_Button.animation.Play("Hat_Spin_Back");
									Bag_Box.SetActiveRecursively(false);
							}
					}
					
					
					// Tags "Game_Item_0" to "Game_Item_4" start a drag of that slot. The item
					// moves to the Ignore Raycast layer so it does not block the release ray.
					if(collider_tag == "Game_Item_0")
					{
							Game_Item[0].layer = 2;
							Drag_Item = true;
							Drag_Item_Num = 0;
							Drag_Item_Code = Game_Item_Name[0];
					}
					if(collider_tag == "Game_Item_1")
					{
							Game_Item[1].layer = 2;
							Drag_Item = true;
							Drag_Item_Num = 1;
							Drag_Item_Code = Game_Item_Name[1];
					}
					if(collider_tag == "Game_Item_2")
					{
							Game_Item[2].layer = 2;
							Drag_Item = true;
							Drag_Item_Num = 2;
							Drag_Item_Code = Game_Item_Name[2];
					}
					if(collider_tag == "Game_Item_3")
					{
							Game_Item[3].layer = 2;
							Drag_Item = true;
							Drag_Item_Num = 3;
							Drag_Item_Code = Game_Item_Name[3];
					}
					if(collider_tag == "Game_Item_4")
					{
							Game_Item[4].layer = 2;
							Drag_Item = true;
							Drag_Item_Num = 4;
							Drag_Item_Code = Game_Item_Name[4];
					}
			}
			
			public void Item_Drag()
			{
					// Depth 3 places the item three units in front of the main camera, under the
					// cursor.
					Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 3));
			}
}

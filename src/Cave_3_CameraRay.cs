/*
 * Runs the third cave scene. On start it clears the shared game-over flag and saves. It then
 * copies the five inventory slots from Database and restores outcomes from earlier visits. Each
 * frame it casts one ray from the mouse: holding an arrow walks the character, a click opens the
 * bag or starts dragging a slot's item, a dragged sword cuts missiles it crosses, and dropping the
 * second key on the door opens it. Scene changes go through StaticFadeInOut's static fields, and a
 * game over set elsewhere fades to the GameOver scene two seconds later.
 */
using UnityEngine;
using System.Security.Cryptography;

public class Cave_3_CameraRay : MonoBehaviour {
	
	public GameObject _iCam; // Alert vibration and camera shake
	public GameObject Character_Object; // Character Animation
	
	public GameObject Bag_Button; // Bag Button
	public GameObject Bag_Box; // Bag Box
	public GameObject Missile_Cut;
	public GameObject Mudy;
	public GameObject Mudy_Die;
	public GameObject Left_Arrow; // Move Character
	public GameObject Right_Arrow; // Move Character
	public GameObject Door_Object; // Door to the next cave
	
	/* Game Item */
	public Material Door_Open;
	public Material Left_Arrow_On;
    public Material Left_Arrow_Off;
    public Material Right_Arrow_On;
    public Material Right_Arrow_Off;
	
	/// <summary>
	/// Arrow_Material_Check is true while an arrow is held and lit; Arrow_Right_Check says which
	/// arrow that is (true means right).
	/// </summary>
	public bool Arrow_Material_Check;
	public bool Arrow_Right_Check;
	
	/* Game_Item */
	public Material[] Game_Item_Material = new Material[10];
	/* Game_Item */
	public string[] Game_Item_Name = new string[5];
	/// <summary>
	/// These parallel arrays describe inventory slots 0 to 4. They mirror
	/// Database.Inventory_Active_1..5 and Inventory_Item_1..5, and slot i answers to the collider
	/// tag "Game_Item_i".
	/// </summary>
	public GameObject[] Game_Item = new GameObject[5];
	public Vector3[] Game_Item_Position = new Vector3[5];
	public bool[] Game_Item_Active_Check = new bool[5];
	
	public Vector2 Drag_Check;
	/// <summary>
	/// Set when a slot is clicked. Drag_Item_Num is the slot, and Drag_Item_Code is its item name,
	/// which the drop checks compare against.
	/// </summary>
	public bool Drag_Item;
	public string Drag_Item_Code;
	public int Drag_Item_Num;
	/* Item Sound */
	public AudioClip Button_On_Sound;
	public AudioClip Button_Off_Sound;
	public AudioClip Slash_Sound;
	public AudioClip Door_Sound;
	public AudioClip Item_Sound;
	public AudioClip Missing_Sound;
	public AudioClip Collection_Sound;
	public AudioClip Hat_Sound;
	
	public GameObject Foot_Sound;

	public _GameSaveLoad SaveLoad;
	
	void Start ()
	{
		// Clears the flag shared through Cave_1_CameraRay so that a value left set before entering
		// doesn't send this scene to GameOver.
		Cave_1_CameraRay.GameOver_Check = false;
		Debug.Log("Active5 : " + Database.Inventory_Active_5);
		Database.Present_Scene_Name = "6_Cave_3";
		SaveLoad.SaveData();
		
		// The slot flags and names must be loaded first, because both the bag and the drag code
		// read these local copies.
		Inventory_Item_Check();
		Initialize_Item_Positon();
		Initial_Game_Item();
	}
	
	public void Initial_Game_Item()
	{
		// The defeated creature is swapped for its dead version. The used second key shows the
		// door open, which also makes a plain click on the door lead to the next cave.
		if(Database.Remove_Trap_Mudy == true)
		{
			Mudy.SetActiveRecursively(false);
			Mudy_Die.SetActiveRecursively(true);
		}
		
		if(Database.Used_Item_SecondKey == true)
		{
			Door_Object.renderer.material = Door_Open;
		}
	}
	
	public void Item_Active_Check()
	{
		// Runs when the bag opens, after SetActiveRecursively has switched on every child, so that
		// empty slots are hidden again.
		for(int i = 0; i <= 4; i ++ )
		{
			if(!Game_Item_Active_Check[i] )
				Game_Item[i].active = false;
			else
				Game_Item[i].active = true;
		}
	}
	
	public void Initialize_Item_Positon()
	{
		
		Drag_Item = false;
		Drag_Item_Code = string.Empty;
		Drag_Item_Num = 0;
		
		
		// These are the home positions of the slots; Reset_Item_Position returns dragged items
		// here.
		Game_Item_Position[0] = new Vector3(90, -40, -6);
		Game_Item_Position[1] = new Vector3(115, -25, -6);
		Game_Item_Position[2] = new Vector3(140, -35, -6);
		Game_Item_Position[3] = new Vector3(90, -70, -6);
		Game_Item_Position[4] = new Vector3(115, -55, -6);
	}
	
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
		
		// Only occupied slots get a material; empty ones keep whatever the scene gave them.
		for( int i = 0; i <= 4; i++)
		{
			if(Game_Item_Active_Check[i] == true)
			{
				Game_Item[i].renderer.material = Material_Change( Game_Item_Name[i]) ;
			}
		}
	}
	
	/// <summary>
	/// Maps an item name to its material. For example, "Game_Item_Shovel" gives index 3, while an
	/// empty or unknown name falls through to index 0.
	/// </summary>
	public Material Material_Change( string item_name )
	{
		if( item_name == "Game_Item_Stone")
		{
			Debug.Log("Change Material 0");
			return Game_Item_Material[0];
		}
		else if( item_name == "Game_Item_Apple")
		{
			Debug.Log("Change Material 1");
			return Game_Item_Material[1];
		}
		else if( item_name == "Game_Item_Trap")
		{
			Debug.Log("Change Material 2");
			return Game_Item_Material[2];
		}
		else if( item_name == "Game_Item_Shovel")
		{
			Debug.Log("Change Material 3");
			return Game_Item_Material[3];
		}
		else if( item_name == "Game_Item_RedBall")
		{
			Debug.Log("Change Material 4");
			return Game_Item_Material[4];
		}
		else if( item_name == "Game_Item_Sword")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[5];
		}
		else if( item_name == "Game_Item_BlindPotion")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[6];
		}
		else if( item_name == "Game_Item_FirstKey")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[7];
		}
		else if( item_name == "Game_Item_SecondKey")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[8];
		}
		else if( item_name == "Game_Item_ThirdKey")
		{
			Debug.Log("Change Material 5");
			return Game_Item_Material[9];
		}
		return Game_Item_Material[0];
	}
	
	public void Reset_Item_Position()
	{
		for(int i = 0; i <= 4; i++)
		{
			// Layer 0 undoes the layer 2 (Unity's Ignore Raycast layer) that was set when the drag
			// began.
			Game_Item[i].layer = 0;
			Game_Item[i].transform.position = Game_Item_Position[i];
		}
	}
	
	void Update ()
	{
		Village_Camera_Ray();
		
		if( Cave_1_CameraRay.GameOver_Check == true )
		{
			// GameOver_Time is stamped by other code. The fade request is repeated every frame
			// once two seconds have passed.
			if( Time.time - Cave_1_CameraRay.GameOver_Time > 2)
			{
				StaticFadeInOut.Static_FadeInOut_Check = true;
				StaticFadeInOut.Load_Scene_Name = "GameOver";
			}
		}
	}
	
	public void Village_Camera_Ray()
	{
		// One ray is built per frame and reused by every raycast below.
		Ray ray = Camera.main.ScreenPointToRay ( Input.mousePosition);
	    RaycastHit hit;
		GameObject Pong;
		
		// GetMouseButton stays true while held, so the character moves one unit per frame. Walking
		// is blocked while an item is being dragged.
		if( Input.GetMouseButton ( 0 ) && !Drag_Item)
		{
			if( Physics.Raycast ( ray, out hit) )
			{
				
				if( hit.collider.tag == "Right_Arrow" && Character_Object.active == true)
				{
					// On the first held frame the pressed arrow lights up. Switching arrows
					// mid-hold swaps both materials, and further frames change nothing.
					if( Arrow_Material_Check == true && Arrow_Right_Check == false )
					{
						Right_Arrow.renderer.material = Right_Arrow_On;
						Left_Arrow.renderer.material = Left_Arrow_Off;	
						Arrow_Right_Check = true;
					}
					else if( Arrow_Material_Check == false)
					{
						Right_Arrow.renderer.material = Right_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = true;
					}
					
					// The check happens before the step, so x can reach 141: x=140 passes and
					// becomes 141, then stops. The right side has no exit here.
					if( Character_Object.transform.position.x <= 140f)
					{
						Character_Object.transform.position += new Vector3 ( 1f, 0, 0);
					}
					// Records the arrow input time and flags in Character's shared static state.
					Character.Check_Input_ArrowTime = Time.time;
					
					// The clip starts only when this direction's flag was false, so holding
					// doesn't restart it each frame. Clearing the opposite flag lets a direction
					// switch replay its clip.
					if( Character.Animation_Right == false)
					{
						Character.Animation_Right = true;
						Character_Object.animation.Play("Right");
						Foot_Sound.active = true;
					}
					
					if( Character.Not_Input_Arrow == true)
					{
						Character.Not_Input_Arrow = false;
					}
					
					if( Character.Animation_Left == true)
					{
						Character.Animation_Left = false;
					}
				}
				
			    else if(hit.collider.tag == "Left_Arrow" && Character_Object.active == true)
				{
					if( Arrow_Material_Check == true && Arrow_Right_Check == true )
					{
						Left_Arrow.renderer.material = Left_Arrow_On;
						Right_Arrow.renderer.material = Right_Arrow_Off;	
						Arrow_Right_Check = false;	
					}
			    	else if( Arrow_Material_Check == false)
			    	{
						Left_Arrow.renderer.material = Left_Arrow_On;
						Arrow_Material_Check = true;
						Arrow_Right_Check = false;	
			    	}
	
			    	// Stepping stops once x drops below -140 (for example, -140 becomes -141). The
			    	// next held frame then leaves for 6_Cave_2 with the character placed at x=140.
			    	// The fade check stops the request from repeating while the arrow stays held.
			    	if( Character_Object.transform.position.x >= -140)
			    	{
						Character_Object.transform.position += new Vector3 ( -1, 0, 0);
			    	}
					
					else if( StaticFadeInOut.Static_FadeInOut_Check == false )				      
					{
						
						Database.Character_Position = new Vector3(140f, -15f, 0f);
						Database.Lusca_Sight_Left = true;
						StaticFadeInOut.Static_FadeInOut_Check = true;
						StaticFadeInOut.Load_Scene_Name = "6_Cave_2";
					}
					Character.Check_Input_ArrowTime = Time.time;
					
			    	if( Character.Animation_Left == false)
			    	{
						Character.Animation_Left = true ;
						Character_Object.animation.Play("Left");
						Foot_Sound.active = true;
			    	}
					
					if( Character.Not_Input_Arrow == true)
					{
						Character.Not_Input_Arrow = false;
					}
					
					if( Character.Animation_Right == true)
					{
						Character.Animation_Right = false;
					}
				}

			}
		}
		
		else if( Arrow_Material_Check == true)
		{
			Arrow_Material_Check = false;
			Arrow_Right_Check = false;
			Left_Arrow.renderer.material = Left_Arrow_Off;
			Right_Arrow.renderer.material = Right_Arrow_Off;	
		}
		
		
		// Only the press frame can open the bag, start a drag or use the door.
		if( Input.GetMouseButtonDown( 0 ) )
		{
			if( Physics.Raycast ( ray, out hit) )
			{
				Get_Item ( hit.collider.tag );
				Camera_Drag_Check_Item ( hit.collider.tag );
				
				// The door works by click only after the key has been used. It leads to 6_Cave_4
				// with the character at the left edge and that scene's background positions
				// preset.
				if( hit.collider.tag == "6_4_Door" && Database.Used_Item_SecondKey == true)
				{
					this.audio.PlayOneShot(Button_On_Sound);
					Database.Character_Position = new Vector3(-140f, -15f, 0f);
					Cave_4_CameraRay.BackGround_Position = new Vector3(220f, 1.0f, -3.0f);
					Cave_4_CameraRay.BackGround_Position_2 = new Vector3(220f, 1f, 2.0f);
					Database.Lusca_Sight_Left = false;
					StaticFadeInOut.Static_FadeInOut_Check = true;
					StaticFadeInOut.Load_Scene_Name = "6_Cave_4";
				}
			}
		}
		
		// While dragging, the item follows the cursor. Because the item ignores raycasts, the ray
		// reaches whatever lies under it.
		if( Drag_Item == true)
		{
			Item_Drag();
			if( Physics.Raycast ( ray, out hit ) )
			{
				if( hit.collider.tag == "6_2_4_Missile" && Drag_Item_Code == "Game_Item_Sword")
				{
					this.audio.PlayOneShot( Slash_Sound); 
					// The Missile_Cut prefab is moved first so that the copy spawns at the
					// missile. The copy is removed after 0.4 seconds.
					Missile_Cut.transform.position = hit.collider.transform.position;
					Pong = Instantiate (Missile_Cut) as GameObject;
					Destroy (Pong, 0.4f);
					
					Destroy ( hit.collider.gameObject);
				
				}
			}
		}
		
		// On release, only the second key dropped on the door opens it, and only after the
		// creature is removed. Any other drop plays the miss sound. Every outcome returns the
		// items home and clears the drag.
		if ( Input.GetMouseButtonUp ( 0 ) && Drag_Item == true)
		{
			if( Physics.Raycast ( ray, out hit ) )
			{
				if( hit.collider.tag == "6_4_Door")
				{
					if( Drag_Item_Code == "Game_Item_SecondKey" && Database.Remove_Trap_Mudy == true)
					{
						this.audio.PlayOneShot( Door_Sound);
						if( Database.Check_Vibration_Mute == false )
						{
							iPhoneUtils.Vibrate();
						}
						hit.collider.renderer.material = Door_Open;
						// Consuming the key clears the slot in the scene, the local arrays and
						// Database. Used_Item_SecondKey makes Initial_Game_Item show the door open
						// on later visits.
						Game_Item[Drag_Item_Num].active = false;
						Game_Item_Active_Check[Drag_Item_Num] = false;
						Game_Item_Name[Drag_Item_Num] = string.Empty;
						Database_Inventory_InActive(Drag_Item_Num);
						Database.Used_Item_SecondKey = true;
						_iCam.animation.Play("Camera_Vibration");
					}
					else
					{
						this.audio.PlayOneShot( Missing_Sound); 
					}
				}
				else
				{
					this.audio.PlayOneShot( Missing_Sound); 
				}
				
				Reset_Item_Position();
			}
			else
			{
				this.audio.PlayOneShot( Missing_Sound); 
				
				Reset_Item_Position();
			}
			
			Drag_Item = false;
			Drag_Item_Code = string.Empty;
		}
	}	

	
	public void Get_Item( string collider_tag)
	{
		
	}

	/// <summary>
	/// Shows a slot's object only while the bag is open.
	/// </summary>
	public void Get_Item_Box_Active_Check( int iNum)
	{
		if( Bag_Box.active == true)
		{
			Game_Item[iNum].active = true;
		}
	}
	
	/// <summary>
	/// Writes slot iNum into its Database pair. Values outside 0 to 4 change nothing, and the same
	/// holds for Database_Inventory_InActive.
	/// </summary>
	public void Database_Inventory_Active( int iNum, string iName)
	{
		if( iNum == 0)
		{
			Database.Inventory_Active_1 = true;
			Database.Inventory_Item_1 = iName;
		}
		else if( iNum == 1)
		{
			Database.Inventory_Active_2 = true;
			Database.Inventory_Item_2 = iName;
		}
		else if( iNum == 2)
		{
			Database.Inventory_Active_3 = true;
			Database.Inventory_Item_3 = iName;
		}
		else if( iNum == 3)
		{
			Database.Inventory_Active_4 = true;
			Database.Inventory_Item_4 = iName;
		}
		else if( iNum == 4)
		{
			Database.Inventory_Active_5 = true;
			Database.Inventory_Item_5 = iName;
		}
	}
	
	public void Database_Inventory_InActive( int iNum)
	{
		if( iNum == 0)
		{
			Database.Inventory_Active_1 = false;
			Database.Inventory_Item_1 = string.Empty;
		}
		else if( iNum == 1)
		{
			Database.Inventory_Active_2 = false;
			Database.Inventory_Item_2 = string.Empty;
		}
		else if( iNum == 2)
		{
			Database.Inventory_Active_3 = false;
			Database.Inventory_Item_3 = string.Empty;
		}
		else if( iNum == 3)
		{
			Database.Inventory_Active_4 = false;
			Database.Inventory_Item_4 = string.Empty;
		}
		else if( iNum == 4)
		{
			Database.Inventory_Active_5 = false;
			Database.Inventory_Item_5 = string.Empty;
		}
	}
	
	/// <summary>
	/// Returns the lowest empty slot, or -1 when all five are full. For example, with slots 0 and 1
	/// full it returns 2.
	/// </summary>
	public int Blank_Inventory_Num()
	{
		for( int i = 0; i <= 4; i++)
		{
			if(Game_Item_Active_Check[i] == false)
			{
				return i;
			}
		}
		
		Debug.Log("Full Inventory");
		return -1;
	}
	
	public void Camera_Drag_Check_Item(string collider_tag )
	{
		Debug.Log(collider_tag);
		// The bag button toggles the bag according to whether Bag_Box is currently active.
		if( collider_tag == "Game_Bag_Button" )
		{
			this.audio.PlayOneShot(Hat_Sound);
			
			if(Bag_Box.active == false)
			{
				Bag_Button.animation.Play("Hat_Spin");
				Bag_Box.SetActiveRecursively(true);
				
				Item_Active_Check();
			}
			
			else if(Bag_Box.active == true)
			{
				Bag_Button.animation.Play("Hat_Spin_Back");
				Bag_Box.SetActiveRecursively(false);
			}
		}
		
		if( collider_tag == "Game_Item_0" )
		{
			// Layer 2 lets rays pass through the held item, so drop targets and missiles beneath
			// it can be hit.
			Game_Item[0].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 0;
			Drag_Item_Code = Game_Item_Name[0];

		}
		if( collider_tag == "Game_Item_1" )
		{
			Game_Item[1].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 1;
			Drag_Item_Code = Game_Item_Name[1];
		}
		if( collider_tag == "Game_Item_2" )
		{
			Game_Item[2].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 2;
			Drag_Item_Code = Game_Item_Name[2];
		}
		if( collider_tag == "Game_Item_3" )
		{
			Game_Item[3].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 3;
			Drag_Item_Code = Game_Item_Name[3];
		}
		if( collider_tag == "Game_Item_4" )
		{
			Game_Item[4].layer = 2;
			Drag_Item = true;
			Drag_Item_Num = 4;
			Drag_Item_Code = Game_Item_Name[4];
		}

	}

	public void Item_Drag()
	{
		// The z of 3 is the distance from the camera, so the item stays three units in front of
		// it.
		Game_Item[Drag_Item_Num].transform.position = Camera.main.ScreenToWorldPoint(new Vector3(
			Input.mousePosition.x, Input.mousePosition.y, 3));
	}
}

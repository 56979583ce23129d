/*
 * Purchase screen. Buy calls the Java method purchaseTest on Unity's current Android activity.
 * Close returns to 2_Main once.
 */
using UnityEngine;

public class Purchase_Scripts : MonoBehaviour 
{
	
	
	public _GameSaveLoad SaveLoad;
	public AudioClip Button_Sound;
	
	/// <summary>
	/// Once set, both Buy and Close are ignored, so the scene change is not requested twice.
	/// </summary>
	public bool First_Check;
	void Start ()
	{
		First_Check =false;
	}
	
	void Update () 
	{
	
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if(Input.GetMouseButtonDown(0))
		{
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.collider.tag == "Button_Buy")
				{
					
					if(First_Check == false)
					{
						AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
						AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
						jo.Call("purchaseTest", "Purchase Item");
					}
				}
				else if(hit.collider.tag == "Button_Close")
				{
					if(First_Check == false)
					{
						First_Check = true;
						audio.PlayOneShot(Button_Sound);
						StaticFadeInOut.Static_FadeInOut_Check = true;
						StaticFadeInOut.Load_Scene_Name = "2_Main";
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Marks the game as purchased and ads as off, saves, and loads 6_Cave_2. After this,
	/// Cave_1_CameraRay's right exit goes straight to that scene.
	/// </summary>
	public void Purchase_Full_Version(string log)
	{
		Debug.Log(log);
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("callTest", "InActive AD");
		
		Database.Check_Purchase = true;
		Database.InActiveAD = true;
		First_Check = true;
		audio.PlayOneShot(Button_Sound);
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "6_Cave_2";
		Database.Check_Purchase = true;
		SaveLoad.SaveData();
	}
	
}

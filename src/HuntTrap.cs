using UnityEngine;

public class HuntTrap : MonoBehaviour {

		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
	
		}
		
		/// <summary>
		/// Ends the game by fading to the game-over scene.
		/// </summary>
		void Next_Scene()
		{
				StaticFadeInOut.Static_FadeInOut_Check = true;
				StaticFadeInOut.Load_Scene_Name = "GameOver";
		}
}

/*
 * Each frame while Character is active, compares this object's x with that of the object found by
 * the name Character. Once the difference is under 60 (a negative one counts too), it hides that
 * object with its children, activates Eat_Poy_Object and deactivates itself.
 */
using UnityEngine;

public class Poy_Object : MonoBehaviour {
	
	public GameObject Eat_Poy_Object;
	public GameObject Character;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Character.active){
			if(gameObject.transform.position.x - GameObject.Find("Character").transform.position.x < 60.0f){
				GameObject.Find("Character").SetActiveRecursively(false);
				Eat_Poy_Object.active = true;
				
				gameObject.active = false;
				
				
			}
		}
	}
	
	void GameOver(){
		StaticFadeInOut.Static_FadeInOut_Check = true;
		StaticFadeInOut.Load_Scene_Name = "GameOver";
	}
	
}

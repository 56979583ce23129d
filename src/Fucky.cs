/*
 * Plays a waiting animation, then once the Character object passes x -100 it plays Fucky_Money and
 * sets the shared Apple_Active flag; past x -50 it clears the flag and starts walking. When its x
 * minus the character's x drops below 20, it may vibrate, shows Fucky_Kill in its place and
 * deactivates itself and the character.
 */
using UnityEngine;

public class Fucky : MonoBehaviour {

	public bool Please_Money;
	public bool You_Die_Man;
	public static bool Apple_Active;
	
	public GameObject Fucky_Kill;
	
	// Use this for initialization
	void Start () {
		animation.Play("Fucky_Wait");
		Apple_Active = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!Please_Money){
			if(GameObject.Find("Character").transform.position.x > -100f){
				Please_Money = true;
				Apple_Active = true;
				animation.Play("Fucky_Money");
			}
		}else if(Please_Money){
			if(GameObject.Find("Character").transform.position.x > -50f){
				if(!You_Die_Man){
					You_Die_Man = true;
					Apple_Active = false;
					animation.Play("Fucky_Walk");
				}
			}
		}
		
		
		if(gameObject.transform.position.x - GameObject.Find("Character").transform.position.x < 20f){
			if(!Database.Check_Vibration_Mute){
				iPhoneUtils.Vibrate();
			}
			Fucky_Kill.transform.position = gameObject.transform.position;
			Fucky_Kill.active = true;
			GameObject.Find("Character").SetActiveRecursively(false);
			this.gameObject.active = false;
		}
	}
}

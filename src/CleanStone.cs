/*
 * Lets the player strike with a stone that re-arms every 10 seconds. In 6_Cave_6, each armed click
 * on the stone while Boss_Life is above 0 lowers Boss_Life by one and restarts the 10-second wait.
 * In 6_Cave_6_1, the first armed hit only starts a fade to 6_Cave_6.
 */
using UnityEngine;

public class CleanStone : MonoBehaviour {
	public GameObject Character;
	public GameObject Clean_Attack;
	public float Clean_Time;
	
	public bool Attack_Check = false;
	public bool First_Start = false;
	public AudioClip Stone_Sound;
	// Use this for initialization
	void Start () {
		Clean_Time = Time.time;	
	}
	void Update() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// The timer also restarts on a successful hit, so each attack needs a full 10 seconds to
		// re-arm.
		if(Time.time - Clean_Time > 10.0f) {
			Clean_Time = Time.time;
			Clean_Attack.active = true;
			Attack_Check = true;
		}
		
		if(Input.GetMouseButtonDown(0) && Character.active) {
			RaycastHit hit = new RaycastHit();
			if((Attack_Check && Boss_Stand.Boss_Life > 0 && Database.Present_Scene_Name =="6_Cave_6") && Physics.Raycast(ray, out hit)) {	
				if(hit.collider.tag == "6_6_CleanStone") {
					Clean_Attack.animation.Play("Clean_Attack");
					Boss_Stand.Boss_Life--;
					Debug.Log("Boss Life : " + Boss_Stand.Boss_Life);
					Attack_Check = false;
					Clean_Time = Time.time;
					audio.PlayOneShot(Stone_Sound);
				}
			}
			
			// First_Start allows only one scene change here; Attack_Check is left set in this
			// branch.
			if((Attack_Check && Database.Present_Scene_Name =="6_Cave_6_1" && First_Start == false) && Physics.Raycast(ray, out hit)) {	
				if(hit.collider.tag == "6_6_CleanStone") {
					Clean_Attack.animation.Play("Clean_Attack");
					First_Start = true;
					audio.PlayOneShot(Stone_Sound);
					// next scene Code
					StaticFadeInOut.Static_FadeInOut_Check = true;
					StaticFadeInOut.Load_Scene_Name = "6_Cave_6";
				}
			}

		}
	}
}

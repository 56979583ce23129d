/*
 * Chooses the boss's next attack. Every Speed seconds it turns on one random pattern object and
 * turns itself off. Once the shared Boss_Life reaches zero, it turns on the portal and pattern 3
 * instead.
 */
using UnityEngine;

public class Boss_Stand : MonoBehaviour {
	
	public float Speed;
	public float Start_Time;
	public static int Boss_Life;
	public static bool Remove_Boss;
	public static bool Boss_Die;
	public GameObject[] Partern = new GameObject[4];
	public GameObject Portal;

	// Use this for initialization
	void Start () {
		// The statics are reset here because static fields keep their values beyond the life of
		// this object.
		Boss_Die = false;
		Boss_Life = 7;
		Speed = 5;
		Start_Time = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!Boss_Die){
		if(Boss_Life <= 0){
			Boss_Die = true;
			Portal.active = true;
			Partern[3].active = true;
			Partern_Animation(3);
			gameObject.active = false;
		}else if(Time.time - Start_Time > Speed){
			Start_Time = Time.time;
			// Random.Range(0,3) gives 0 to 2, so pattern 3 is shown only on death.
			int rand = Random.Range(0,3);
		
			Partern[rand].active = true;
			Partern_Animation(rand);
			gameObject.active = false;
			}
		}
	}
	
	private void Partern_Animation(int count){
		if(count == 0){
			Partern[count].animation.Play("Boss_Quake");
		}else if(count == 1){
			Partern[count].animation.Play("Boss_Mudy");
		}else if(count == 2){
			Partern[count].animation.Play("Boss_Bim");
		}else if(count == 3){
			
			
		}
	}
	
}

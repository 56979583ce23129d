/*
 * Keeps the wolf idle until the object named "Character" passes x -100, then walks it left one
 * unit per frame. When the wolf's x minus the character's x drops below 70, it places Wolf_Kill 35
 * units to its left, shows it, and hides both itself and the character. If it reaches x -140
 * first, it plays its wait animation once.
 */
using UnityEngine;

public class Cave_Wolf : MonoBehaviour 
{
	public bool Wolf_Move;
	public bool Wolf_Stop;
	
	public GameObject Wolf_Kill;
	public GameObject Character;
	
	// Use this for initialization
	void Start () 
	{
		Wolf_Move = false;
		Wolf_Stop = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Wolf Move	
		if(!Wolf_Move)
		{
			Vector3 character_position = GameObject.Find("Character").transform.position;
			if(character_position.x > -100)
			{
				Wolf_Move = true;
				this.gameObject.animation.Play("Wolf_Walk");
			}
		}
		
		else
		{
			if(Character.active)
			{
				// 멈추기
				if(this.gameObject.transform.position.x - this.Character.transform.position.x < 70)
				{
					// 위치 조정
					this.Wolf_Kill.transform.position = new Vector3(gameObject.transform.position.x - 35, 3, gameObject.transform.position.z);
					this.Wolf_Kill.SetActiveRecursively(true);
				
					Character.SetActiveRecursively(false);
					this.gameObject.SetActiveRecursively(false);
				}
		
				else if(this.gameObject.transform.position.x > -140 && Character.active)
				{
					this.gameObject.transform.position += new Vector3(-1, 0, 0);
				}
			
				else
				{
					if(!Wolf_Stop)
					{
						Wolf_Stop = true;
						this.gameObject.animation.Play("Wolf_Wait");
					}
				}
			}
		}
	}
}

using UnityEngine;

// in character
public class Trap_Kill : MonoBehaviour 
{
	public GameObject WolfDie;
	public GameObject Character;
	public GameObject Wolf;
	
	public bool HuntTrap_InActive;
	
	public GameObject Trap_Sound;

	// Use this for initialization
	void Start () 
	{
		HuntTrap_InActive = false;	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!HuntTrap_InActive)
		{
			if(Wolf.active)
			{
				// 늑대 잡기 wolf in camera에서 짬
				if(this.gameObject.transform.position.x - this.Wolf.transform.position.x < 60)
				{
					if(this.gameObject.transform.position.x - this.Wolf.transform.position.x > -60)
					{
						// wolf die + trap change material
						Trap_Sound.active = true;
						Database.Remove_Trap_Wolf = true;
						WolfDie.SetActiveRecursively(true);
						WolfDie.animation.Play("Wolf_Death");

						Wolf.SetActiveRecursively(false);
					
						this.gameObject.SetActiveRecursively(false);
					}
				}
			}
		
			if(Character.active)
			{
				// If the hero walks more than 40 units past the trap to the right, the trap snaps
				// on him. HuntTrap_InActive then stops all further checks.
				if(this.gameObject.transform.position.x - this.Character.transform.position.x < -40)
				{
					Trap_Sound.active = true;
				
					HuntTrap_InActive = true;
					this.Character.active = false;
					this.gameObject.animation.Play("HuntTrap_Animation");
				}
			}
		}
	}
}

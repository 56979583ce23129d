using UnityEngine;

/// <summary>
/// Destroys its object 5 seconds after Start.
/// </summary>
public class Bim_Shoot : MonoBehaviour {
	
	public float First_Missile;

	// Use this for initialization
	void Start () {
		First_Missile = Time.time;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Time.time - First_Missile > 5f){
			Destroy(gameObject);
		}
	}
}

using UnityEngine;

public class Portal : MonoBehaviour {
	public GameObject Portal_In;
	public GameObject Character;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Character.active) {
			// A negative difference also passes this check. So the portal fires when it is under
			// 20 units right of the character, or anywhere to its left.
			if(gameObject.transform.position.x - Character.transform.position.x < 20.0f) {
				Portal_In.active = true;
				Character.SetActiveRecursively(false);
				gameObject.active = false;
			}
		}
	}
}

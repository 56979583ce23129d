using UnityEngine;

public class Clean_Attack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Hides the effect and restores the (7, 1, 7) scale for the next time it is shown.
	/// </summary>
	private void InActive() {
		gameObject.active = false;
		gameObject.transform.localScale = new Vector3(7.0f, 1.0f, 7.0f);
	}
}

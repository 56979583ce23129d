using UnityEngine;

public class Fucky_Apple : MonoBehaviour {

	public float Apple_Speed;
	
	// Use this for initialization
	void Start () {
		// Moves 0.2 units per frame, so speed depends on frame rate; disabled once x reaches 250.
		Apple_Speed = 0.2f;
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.transform.position.x < 250f){
			gameObject.transform.position = gameObject.transform.position + new Vector3(Apple_Speed,0,0);
		}else{
			this.gameObject.active = false;
		}
	}
}

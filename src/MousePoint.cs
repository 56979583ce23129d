/*
 * While the left button is held, moves this object to the pointer's world position, one unit in
 * front of the main camera.
 */
using UnityEngine;

public class MousePoint : MonoBehaviour {

    void Start () {
        // This fixed starting position holds until the first press.
        this.gameObject.transform.position = new Vector3 (800f, 480f, -9f); 
    }
		
	void Update () {
       Mouse_Point();
	}

    void Mouse_Point() {
        if (Input.GetMouseButton(0)) {

            this.gameObject.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 1f));
        }
    }
}

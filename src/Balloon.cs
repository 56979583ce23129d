/*
 * Shows balloons one after another through three methods not called here: each hides the previous
 * balloon and activates the next.
 */
using UnityEngine;

public class Balloon : MonoBehaviour {

    public GameObject Balloon_Object;

    public GameObject Balloon_1;
    public GameObject Balloon_2;
    public GameObject Balloon_3;
    

	void Start ()
    {
	}
	
	void Update () {
	}

    void Balloon_1_Active() {
        Balloon_1.active = true;
    }

    void Balloon_2_Active() {
        Balloon_1.active = false;
        Balloon_2.active = true;
    }

    void Ballon_3_Active() {
        Balloon_2.active = false;
        // Recursive activation also turns on balloon three's children.
        Balloon_3.SetActiveRecursively(true);
    }
    
}

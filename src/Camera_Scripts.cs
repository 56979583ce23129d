/*
 * Three methods each activate one meteor object; Start and Update are empty, so the meteors appear
 * only when those methods are invoked from elsewhere.
 */
using UnityEngine;

public class Camera_Scripts : MonoBehaviour {

    public GameObject Meteor_1;
    public GameObject Meteor_2;
    public GameObject Meteor_3;

    void Start()
    {
    }

    void Update()
    {
    }

    void Active_Meteor_1() {
        Meteor_1.active = true;
    }

    void Active_Meteor_2() {
        Meteor_2.active = true;
    }

    void Active_Meteor_3() {
        Meteor_3.active = true;
    }
}

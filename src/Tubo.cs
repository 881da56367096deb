/*
 * Sends JinanGekitotu to the object named Manager, found at Start, whenever JinanBase collides
 * with this object.
 */
using UnityEngine;

public class Tubo : MonoBehaviour {
	private GameObject Manager;

//------------
	void Start () {
		Manager = GameObject.Find("Manager");
	}

	void OnCollisionEnter ( Collision collision ) {
		if (collision.transform.name == "JinanBase" ) {
			Manager.SendMessage("JinanGekitotu");
		}
	}
}

/*
 * Destroys whatever object collides with it.
 */
using UnityEngine;

public class Wall : MonoBehaviour {

	void OnCollisionEnter(Collision collision) {

			Destroy(collision.gameObject);
        
	}
}

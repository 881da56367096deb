/*
 * Passes itself to MyException.Disable when it hits Wall or an object whose name starts with
 * Enemy.
 */
using UnityEngine;

public class Shoot : MonoBehaviour {

	void OnCollisionEnter(Collision collision) {
		if(collision.transform.name == "Wall" || collision.transform.name.Substring(0,5) == "Enemy"){
				
				MyException.Disable(this.gameObject);
            
        }
	}
		
}

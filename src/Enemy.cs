/*
 * When hit by an object named Shoot, sends the number after its name's first five characters to
 * Manager's EnemyDestroy.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	GameObject Manager;

	void Start () {
			Manager = GameObject.Find("Manager");
	}
	
	void OnCollisionEnter(Collision collision) {
		if (collision.transform.name == "Shoot") {
				int EnemyNum = int.Parse(this.transform.name.Substring(5));
				Manager.SendMessage("EnemyDestroy", EnemyNum);
		}
	}

}

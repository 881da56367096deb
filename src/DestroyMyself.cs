/*
 * Removes this component, not its GameObject, 0.2 seconds after start.
 */
using UnityEngine;

public class DestroyMyself : MonoBehaviour {
	public TitleEfect	TE;

	void Start () {
		Destroy(this, 0.2f);
	}
	
	void Update () {
	}
}

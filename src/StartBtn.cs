using UnityEngine;
using System.Collections;

public class StartBtn : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Waits one second before loading scene "1st", e.g. so a button sound can finish.
	/// </summary>
	IEnumerator StartGame(){
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("1st");
	}
}

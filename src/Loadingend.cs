/*
 * Waits 0.35 seconds after Start, then loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections;

public class Loadingend : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (delayload ());


	}
	
	IEnumerator delayload(){
		yield return new WaitForSeconds (0.35f);
		Application.LoadLevel(1);	
	}
	void Update () {
			
	}
}

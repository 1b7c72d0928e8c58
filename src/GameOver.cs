/*
 * Switches both button objects back on every time this object is enabled.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	public GameObject mp500btn;
	public GameObject mp5000btn;

	void OnEnable () {
		
		mp5000btn.SetActive(true);
		mp500btn.SetActive(true);
	}

}

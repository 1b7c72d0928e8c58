/*
 * Hides its own object now or 1.3 seconds later, resetting time scale to 1.
 */
using UnityEngine;
using System.Collections;

public class PopupDelayFalse : MonoBehaviour {

	void OnEnable () {
	
	}
	
	public IEnumerator hidepaneldelay () {
		// This wait uses scaled time, so it stalls while Time.timeScale is 0.
		yield return new WaitForSeconds (1.3f);
		hidepanel ();
	}
	public void hidepanel(){
		
		if(gameObject.name=="TrialPopupOver"){
			TrialPanelManager.instance.showgameover();
		}
		Time.timeScale = 1;
		gameObject.SetActive(false);
	}
}

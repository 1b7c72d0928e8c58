/*
 * On enable, offers a trial ball once per "Firstgame" flag after the ad cooldown passes, outside
 * SinglePlayer, MultiPlayer and Bonus modes.
 */
using UnityEngine;
using System.Collections;

public class GameGui : MonoBehaviour {
	void OnEnable () {
		if (PlayerPrefs.GetInt("Firstgame",0)==1&&AdController.instance.getcdtime()>AdController.instance.TrialCD*60f) {
			StartCoroutine (ShowTrialPanel ());
		    // The flag is cleared at once, so an offer skipped by the later checks is not retried.
		    PlayerPrefs.SetInt("Firstgame", 0);
		}
	}
	
	public IEnumerator ShowTrialPanel(){
		yield return new WaitForSeconds (0.4f);
		int id = TrialPanelManager.instance.GetRecommendBallId ();
		Debug.LogError ("Trial:" + id);
		if(id!=-1 && Setting.currentMode != GameModes.SinglePlayer && Setting.currentMode != GameModes.MultiPlayer && Setting.currentMode != GameModes.Bonus){
			TrialPanelManager.instance.ShowStartpanel (id);
			AdController.instance.Setcdtime();
		}
	}
}

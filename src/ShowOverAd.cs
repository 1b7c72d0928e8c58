/*
 * On each enable, shows the TableScreenAd03 ad after AdController's OverDelayTime.
 */
using UnityEngine;

public class ShowOverAd : MonoBehaviour {

	void OnEnable () {
		StartCoroutine (AdTool.ShowAdAndVideoDelay(AdTool.AdShowType.TableScreenAd03, AdController.instance.OverDelayTime, null, null));
	}

}

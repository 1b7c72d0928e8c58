// Stands in for the AdMob plugin: an interstitial is ready once requested in this engine run.
using UnityEngine;

public static class AdMob {
	const string Asked = "AdMob requestInterstital ";

	public static bool isInterstitalReady() {
		return Engine.log.Exists(l => l.Contains(Asked));
	}

	public static void requestInterstital(string androidId, string iosId) {
		Debug.Log(Asked + androidId + " " + iosId);
	}
}

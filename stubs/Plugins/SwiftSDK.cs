// Stands in for the SwiftSDK native ad and billing SDK: calls are logged; its answers come as native messages on a later frame.
using UnityEngine;

public static class SwiftSDK {
	// Only tests set this, before their own doCharge: that one charge then answers paid.
	public static bool chargePaid;

	public static void initSdk() {
		Debug.Log("SwiftSDK initSdk");
	}

	public static void ShowAd(int position) {
		Debug.Log("SwiftSDK ShowAd " + position);
		if (position >= 21 && position <= 28) Answer("AdVedioCallBack", "1");
	}

	public static void doCharge(string payId) {
		Debug.Log("SwiftSDK doCharge " + payId);
		Answer("PayCallback", (chargePaid ? "1_" : "0_") + payId + "_" + payId);
		chargePaid = false;
	}

	static void Answer(string target, string result) {
		Engine.Later(() => GameObject.Find(target).SendMessage("handleResult", result));
	}
}

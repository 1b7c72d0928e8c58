// Scene 0: the splash, and the objects that last across scenes, with their inspector values.
using UnityEngine;

public static class LoadingScene
{
	public static void Build()
	{
		SceneKit.Add<Loadingend>("Loading");
		// BillingManager, AdController, ControllerTool and PaymentConfig are made as children of
		// the DontDestoryObject object.
		GameObject keep = SceneKit.Add<DontDestoryObject>("DontDestoryObject").gameObject;
		// Sixty-four ids, "pay0" to "pay63".
		string[] payIds = new string[64];
		for (int i = 0; i < payIds.Length; i++)
			payIds[i] = "pay" + i;
		SceneKit.Add<BillingManager>("BillingManager", keep).payStringId = payIds;
		AdController ads = SceneKit.Add<AdController>("AdController", keep);
		ads.MenuDelayTime = 2f;
		ads.PauseDelayTime = 1f;
		ads.OverDelayTime = 1f;
		ads.TrialCD = 2f;
		// The four Pro values add up to 1 (0.7 + 0.2 + 0.05 + 0.05).
		ads.ProCoin = 0.7f;
		ads.ProTicket = 0.2f;
		ads.ProCrampon = 0.05f;
		ads.ProJersey = 0.05f;
		ads.RandomCoin = new int[] { 1000, 2000, 3000 };
		ads.RandomTicket = new int[] { 1, 2 };
		ads.RandomCrampon = new string[] { "Crampon4", "Crampon5", "Crampon6" };
		ads.RandomJersey = new string[] { "Jersey3", "Jersey4", "Jersey5" };
		SceneKit.Add<ControllerTool>("ControllerTool", keep);
		// PaymentConfig starts with an empty list.
		SceneKit.Add<PaymentConfig>("PaymentConfig", keep).PaymentDataList = new System.Collections.Generic.List<PaymentData>();
	}
}

// Start-up, ads and the menu's motion, through the scenes as the host builds them.
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartUpLoadsTheMenuAndKeepsTheSdkObjects()
	{
		// With only 0.3 seconds run, the Loading level is still current; 0.1 more seconds reach
		// the Menu with the SDK set up and its callback objects and singletons present.
		TestGame.Start("Android", 0.3f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Engine.Wait(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Contains("SwiftSDK initSdk", Engine.log);
		Assert.NotNull(GameObject.Find("AdVedioCallBack").GetComponent<AdVedioCallBack>());
		Assert.NotNull(GameObject.Find("PayCallback").GetComponent<AdPayCallback>());
		Assert.NotNull(AdController.instance);
		Assert.NotNull(BillingManager.instance);
	}

	[Fact]
	public void MenuInterstitialIsAskedAfterItsDelayUnlessNoAds()
	{
		TestGame.Start();
		// The menu interstitial is not asked for before MenuDelayTime but is once that time has
		// passed.
		Assert.DoesNotContain("SwiftSDK ShowAd 10", Engine.log);
		Engine.Wait(AdController.instance.MenuDelayTime);
		Assert.Contains("SwiftSDK ShowAd 10", Engine.log);
		// no_ads is kept across the restart because the prefs folder stays the same, and then the
		// ad is not asked for.
		UserPrefs.SetInt("no_ads", 1);
		TestGame.Restart();
		Engine.Wait(AdController.instance.MenuDelayTime);
		Assert.DoesNotContain("SwiftSDK ShowAd 10", Engine.log);
	}

	[Fact]
	public void VideoRewardRunsOnceAfterTheSdkAnswers()
	{
		TestGame.Start();
		int paid = 0;
		// The reward does not run inside the call; it runs once the SDK answers within 0.1
		// seconds, and a later handleResult does not run it a second time.
		AdTool.ShowAdAndVideo(AdTool.AdShowType.VideoAd01, () => paid++);
		Assert.Equal(0, paid);
		Engine.Wait(0.1f);
		Assert.Equal(1, paid);
		TestGame.Run("send AdVedioCallBack handleResult 1");
		Assert.Equal(1, paid);
	}

	[Fact]
	public void PayAnswerRunsFailureOrSuccessOnWP8()
	{
		TestGame.Start("WP8Player");
		// With chargePaid unset, only the failure callback runs; failed is reset before the second
		// call so that check covers only the paid call.
		bool ok = false, failed = false;
		PaymentTool.PurchaseProduct(3, "", () => ok = true, () => failed = true);
		Engine.Wait(0.1f);
		Assert.True(failed);
		Assert.False(ok);
		failed = false;
		SwiftSDK.chargePaid = true;
		PaymentTool.PurchaseProduct(3, "", () => ok = true, () => failed = true);
		Engine.Wait(0.1f);
		Assert.True(ok);
		Assert.False(failed);
	}

	[Fact]
	public void RandomRewardsSkipOwnedItems()
	{
		TestGame.Start();
		AdController ads = AdController.instance;
		// With only the crampon weight left and crampons 4 and 5 owned, every draw picks Crampon6.
		Setting.storeCrampon[4].opened = (int)BUTTON_STATE.PURCHASED;
		Setting.storeCrampon[5].opened = (int)BUTTON_STATE.PURCHASED;
		ads.ProCoin = ads.ProTicket = 0;
		ads.ProCrampon = 1;
		for (int i = 0; i < 10; i++)
			Assert.Equal("Crampon6", ads.GetRandomReward());
		// With jerseys 3 to 5 owned and the crampon weight at 0, every draw is expected to be "1"
		// or "2".
		for (int n = 3; n <= 5; n++)
			Setting.storeJersey[n].opened = (int)BUTTON_STATE.PURCHASED;
		ads.ProCrampon = 0;
		for (int i = 0; i < 10; i++)
			Assert.Contains(ads.GetRandomReward(), new[] { "1", "2" });
	}

	[Fact]
	public void MenuMotion()
	{
		TestGame.Start();
		AnimationState kick = Engine.Find("MenuPlayer").animation["SP Menu Sut Edited"];
		MenuPlayer player = Engine.Find("MenuPlayer").GetComponent<MenuPlayer>();
		// Within 0.5 seconds the kick animation's speed drops by at least 0.3 without reaching
		// zero, and 1.2 seconds later animState is false.
		float early = kick.speed;
		Engine.Wait(0.5f);
		Assert.InRange(kick.speed, 0.01f, early - 0.3f);
		Engine.Wait(1.2f);
		Assert.False(player.animState);

		// Kicking places the ball within 0.2 seconds and logs the shot sound.
		TestGame.Run("send MenuPlayer KickBall");
		Engine.Wait(0.2f);
		Assert.Equal(new Vector3(-0.25f, 0.6f, -2.5f), player.ball.transform.localPosition);
		Assert.Contains(Engine.log, l => l.StartsWith("sound shotSound"));

		// Opening the store leaves Item0 at full scale and Item1 at 0.875.
		TestGame.Run("send Menu BtnGameModes @GameModes/Arcade");
		Assert.Equal(0.875f, Engine.Find("Store/Scroll View/Item1").transform.localScale.x, 3);
		Assert.Equal(1f, Engine.Find("Store/Scroll View/Item0").transform.localScale.x, 3);

		RewardPopupManager reward = RewardPopupManager.instance;
		// The reward popup grows to full size within 0.4 seconds; hiding it and showing it again
		// starts it small.
		reward.ShowPopupReward(1, "500");
		Engine.Wait(0.4f);
		Assert.Equal(Vector3.one, reward.popuppanel.transform.localScale);
		reward.hidepanel();
		reward.ShowPopupReward(1, "500");
		Assert.True(reward.popuppanel.transform.localScale.x < 0.5f);

		// The video-failed notice appears after 1.1 seconds and is hidden 0.2 seconds after that.
		reward.showVideoFailed();
		Engine.Wait(1.1f);
		Assert.True(reward.VideoFailed.activeSelf);
		Engine.Wait(0.2f);
		Assert.False(reward.VideoFailed.activeSelf);
	}
}

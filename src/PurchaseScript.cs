/*
 * Runs the coin-shop dialog and turns purchase buttons into product ids. Handlers build an id
 * string, and ProductPurchase resolves it through ProductNameID (built in Start) to its index in
 * productnames. It then shows a wait box and calls PaymentTool. Both outcomes land in
 * CompletePurchase, which grants by id prefix and dismisses the box. GoogleIABManager events are
 * subscribed only while the component is enabled, and their successes feed the same path.
 * OnApplicationPause grants a coin reward on resume when onAction is set and more than 10 seconds
 * have passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchaseScript : MonoBehaviour {
	public GameObject buyList;
	public GameObject freeList;
	public UILabel title;
	public AudioClip beepSound;
	public MenuScript menuScript;
	public StoreScript storeScript;
	
	[System.NonSerialized]
	public string[] IAPids = {"dribbling_subscription", "practice_subscription", "ball7", "ball8", "ball9", "ball10", "ball11", "ball12", "ball13", "ball14", "ball15", "ball16", "ball17", "ball18", "ball19", "ball20", "ball21",
			"ball22", "ball23", "ball24", "ball25", "ball26", "jersey8", "jersey9", "jersey10", "jersey11", "jersey12", "jersey13", "jersey14",
			"jersey15", "jersey16", "jersey17", "jersey18", "jersey19", "crampon2", "crampon3", "crampon4", "crampon5", "crampon6",
			"dribbling_mode", "practice_mode", "ticket5", "ticket20", "ticket50", "ticket100", "mp100000", "mp250000", "mp500000", "mp1000000", "mp5000000", "mpcheap", "starterpack", "ticketcheap", "fakepack", "ballcheap"};

	/// <summary>
	/// Order matters: each name's array position becomes its numeric id in ProductNameID and is the
	/// pid passed to PaymentTool.PurchaseProduct. For example, "ball7" is 2. Inserting or removing
	/// an entry shifts every later id. Because the field is public and serialized, the Inspector
	/// value can replace this list.
	/// </summary>
	public string[] productnames = { "dribbling_subscription", "practice_subscription", "ball7", "ball8", "ball9", "ball10", "ball11", 
		"ball12", "ball13", "ball14", "ball15", "ball16", "ball17", "ball18", "ball19", "ball20", "ball21",
		"ball22", "ball23", "ball24", "ball25", "ball26", "jersey9", "jersey10", "jersey11", "jersey12", "jersey13", "jersey14",
		"jersey15", "jersey16", "jersey17", "jersey18", "jersey19", "crampon2", "crampon3", "crampon4", "crampon5", "crampon6",
		"ticket5", "ticket20", "ticket50", "ticket100", "mp100000", "mp250000", "mp500000", "mp1000000", "mp5000000", "mpcheap", "starterpack", "ticketcheap", "ballcheap"
	};
	
	[HideInInspector]
	public bool dialogState;
	
	[HideInInspector]
	public string currentProduct;
	
	bool onAction;
	/// <summary>
	/// When onAction is set, actionTime holds a Time.realtimeSinceStartup reading.
	/// OnApplicationPause turns it into elapsed seconds.
	/// </summary>
	float actionTime;
	
	string gameUrl = "market://details?id=net.solnozo.mushboom";
	string gameUrl2 = "market://details?id=net.solnozo.realbasketball";

	public Dictionary<string, int> ProductNameID = new Dictionary<string, int>();

	// Use this for initialization
	void Start () {
		if (menuScript == null)
		{
		}

		// Clearing first makes the count check always true, so the map is rebuilt from
		// productnames on each Start. A duplicate name would make Add throw.
		ProductNameID.Clear();
		if (ProductNameID.Count == 0) {
			for (int i = 0; i < productnames.Length; i++) {
				ProductNameID.Add(productnames[i], i);
			}
		}
		
	}
	
	void OnEnable()
	{	
		
		// Listen to all purchase events
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
	
		// Listen to all consume events
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	void OnDisable()
	{
		// Remove all event handlers
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	
		// Remove all event handlers
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	/// <summary>
	/// Library successes are granted through the same CompletePurchase path as PaymentTool
	/// callbacks. fromStart is false, so the wait box is dismissed.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase.productId);
		CompletePurchase(true, purchase.productId, false);

		if( !purchase.productId.StartsWith( "ticket" ) && purchase.productId.StartsWith( "mp" ) ) {
		}
	}
	
	
	void purchaseFailedEvent( string error, int i)
	{
		MessageBox.Dismiss();
		Debug.Log( "purchaseFailedEvent: " + error);
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase.productId);
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error);
	}

	public void RestorePurchases () {
		
	}
	
	public void RestoreBuyOnclick () {
	}
	
	public void RestoreBuy(string name, bool fromStart) {
	}
	
	/// <summary>
	/// Only the video's success callback adds the 5000 coins, refreshes the menu when one is
	/// assigned, and shows the reward popup.
	/// </summary>
	public void ButtonFree () {
		int reward = 5000;
		AdTool.ShowAdAndVideo(AdTool.AdShowType.VideoAd01, () => {
			Setting.lastCoins += reward;
			if (menuScript != null) {
				menuScript.RefreshUserInfo(false);
			}
			RewardPopupManager.instance.ShowPopupReward(1, reward.ToString());
		},() => {
			RewardPopupManager.instance.showVideoFailed();
		});
	}
	
	public void ButtonCoin () {
		title.text = Localization.Get("BUY COIN");
		buyList.SetActive(true);
		freeList.SetActive(false);
	}
	
	public void DialogClose () {
		animation.Play("popup_close");
		dialogState = false;
		StopAllCoroutines ();
	}
	
	public void DialogOpen () {
		ButtonCoin();
		dialogState = true;
		animation.Play("popup_open");
 	}

 	public void BtnLike () {
	}
	 
	public void BtnRate () {
	}
	
	public void BtnFacebookLogin () {
	}
	
	public void BtnGoogleLogin () {
	}
	
	public void DownloadGame () {
	}
	
	public void DownloadGame2 () {
	}
	
	public void BuyPack(GameObject go) {
		// The lowercased GameObject name is the product id, so these buttons must be named after
		// entries in productnames.
		string product = go.name.ToLower();
		ProductPurchase(product.ToLower());
	}
	
	public void BuyTicket(GameObject go) {
		string product = go.name.ToLower();
		ProductPurchase(product.ToLower());
	}
	
	public void BtnBall(int no) {
		ProductPurchase("ball" + no);
	}
		
	public void BtnJersey(int no) {
		ProductPurchase("jersey" + no);
	}
	
	public void BtnCrampon(int no) {
		ProductPurchase("crampon" + no);
	}
	
	/// <summary>
	/// An unknown id (pid -1) returns silently with no wait box. On success the callback grants
	/// productnames[pid], the canonical name. On failure CompletePurchase only closes the box.
	/// </summary>
	void ProductPurchase(string productID) {
		int pid = GetPurchaseId(productID);
		if (pid != -1)
		{
			MessageBox.Show(Localization.Get("pleasewait"), MessageBoxType.Wait, AlertType.Warning);
			PaymentTool.PurchaseProduct(pid, string.Empty, () => {
				CompletePurchase(true, productnames[pid], false);
			}, () => {
				CompletePurchase(false, string.Empty, false);
			});
		}
	}

	/// <summary>
	/// TryGetValue sets retVal to 0 on a miss, so it is reset to -1 to mark an unknown product.
	/// </summary>
	public int GetPurchaseId(string product) {
		int retVal = -1;
		if (!ProductNameID.TryGetValue(product, out retVal)) {
			retVal = -1;
		}
		return retVal;
	}
	
	public void BtnStarterPack() {
		ProductPurchase("starterpack");
	}
	
	public void BtnCoinPack() {
		ProductPurchase("mpcheap");
	}
	
	public void BtnTicketPack() {
		ProductPurchase("ticketcheap");
	}

	public void BtnCheapBall() {
		ProductPurchase("ballcheap");
	}
	
	
	
	/// <summary>
	/// Dispatches on the id prefix, and exact names pick the amounts. With fromStart true, the wait
	/// box stays open and the menu does not navigate.
	/// </summary>
	public void CompletePurchase(bool didSucceed, string productID, bool fromStart) {
		Debug.Log("purchasing product " + productID + " result: " + didSucceed);
		
		if (didSucceed) {
			if (productID.StartsWith("crampon")) {
				// The digits after the prefix give the item number: "crampon3" yields 3, because
				// the prefix is 7 characters long. A non-numeric suffix makes int.Parse throw.
				int cr = int.Parse(productID.Substring(7));
				storeScript.CramponBuy (cr, fromStart);
			} else if (productID.StartsWith("ball")) {
				// Checked before parsing, because "cheap" is not a number. Ball 26 is unlocked in
				// prefs and Setting and equipped directly, without storeScript.
				if (productID == "ballcheap") {
					UserPrefs.SetInt("Ball" + 26 + "_Open", 1);
					Setting.storeBall[26].opened = 1;
					Setting.currentBall = 26;
				} else {
					int bl = int.Parse(productID.Substring(4));
					storeScript.BallBuy(bl, fromStart);
				}
			} else if (productID.StartsWith("jersey")) {
				int jr = int.Parse(productID.Substring(6));
				storeScript.JerseyBuy(jr, fromStart);
			} else if ((productID == "practiceMode") || (productID == "practice_mode") || (productID == "practice_subscription")){
				UserPrefs.SetInt("practice_mode", 1); UserPrefs.SetInt("no_ads", 1);
				if (menuScript != null && !fromStart) {
					menuScript.BtnBack();
					menuScript.ChangePage(MenuPages.GameModes);
				}
			} else if ((productID == "dribblingMode") || (productID == "dribbling_mode") || (productID == "dribbling_subscription")) {
				UserPrefs.SetInt("dribbling_mode", 1); UserPrefs.SetInt("no_ads", 1);
				if (menuScript != null && !fromStart) {
					menuScript.BtnBack(); 
					menuScript.ChangePage(MenuPages.GameModes);
				}
			} else if (productID.StartsWith("mp")) {
				// Each coin pack adds its amount. Every pack except mp100000 also sets no_ads, and
				// mpcheap (250000 coins) ends the running sale.
				if (productID == "mp100000") {
					Setting.lastCoins += 100000;
				} else if (productID == "mp250000") {
					Setting.lastCoins += 250000; UserPrefs.SetInt("no_ads", 1);
				} else if (productID == "mp500000") {
					Setting.lastCoins += 500000; UserPrefs.SetInt("no_ads", 1);
				} else if (productID == "mp1000000") {
					Setting.lastCoins += 1000000; UserPrefs.SetInt("no_ads", 1);
				} else if (productID == "mp5000000") {
					Setting.lastCoins += 5000000; UserPrefs.SetInt("no_ads", 1);
				} else if (productID == "mpcheap") {
					Setting.lastCoins += 250000; UserPrefs.SetInt("no_ads", 1); EndSalePackage();
				}
				if (menuScript != null) {
					menuScript.RefreshUserInfo(false);
				}
			} else if (productID.StartsWith("ticket")) {
				// ticketcheap gives 20 tickets plus no_ads and ends the sale. The ticket popup is
				// refreshed for any id starting with "ticket".
				if (productID == "ticket5") {
					Setting.playerTicket += 5;
				} else if (productID == "ticket20") {
					Setting.playerTicket += 20;
				} else if (productID == "ticket50") {
					Setting.playerTicket += 50;
				} else if (productID == "ticket100") {
					Setting.playerTicket += 100;
				} else if (productID == "ticketcheap") {
					Setting.playerTicket += 20; UserPrefs.SetInt("no_ads", 1); EndSalePackage();
				}
				if (menuScript != null) {
					menuScript.RefreshUserInfo(false);
				}
				TicketPopupManager.instance.refresh();
			} else if (productID == "starterpack") {
				UserPrefs.SetInt("no_ads", 1);
				Setting.playerTicket += 10;
				Setting.lastCoins += 100000;
				storeScript.BallBuy(11, true);
				EndSalePackage();
			}
		}
		
		// Failures also reach this point, so the wait box closes in either case unless fromStart
		// is true.
		if (!fromStart) {
			MessageBox.Dismiss();
		}
	}
	
	/// <summary>
	/// Closes the sales window, clears the sale in both Setting and prefs, and resets the sale
	/// button. It needs scene objects named "SalesWindow" and "ButtonSale".
	/// </summary>
	void EndSalePackage() {
		GameObject.Find("SalesWindow").GetComponent<SalesWindow>().BtnCloseTicket();
		Setting.currentSalePackage = SalePackage.None;
		Setting.salePackageEndTime = 0;
		UserPrefs.SetInt("currentSalePackage", (int)Setting.currentSalePackage);
		UserPrefs.SetInt("salePackageEndTime", Setting.salePackageEndTime);
		GameObject.Find("ButtonSale").GetComponent<Sales>().SetPackage(SalePackage.None);
		if (menuScript != null) {
			menuScript.RefreshUserInfo(false);
		}
	}
	
	public void BuyPracticeMode () {
		ProductPurchase("practice_subscription");
	}
	
	public void BuyDribblingMode () {
		ProductPurchase("dribbling_subscription");
	}

	
	/// <summary>
	/// On resume, actionTime becomes the seconds elapsed since the action began, and only gaps over
	/// 10 seconds pay out. Example: started at 100 s and resumed at 115 s gives 15, which pays the
	/// reward.
	/// </summary>
	public void OnApplicationPause(bool paused) {
		if (!paused && onAction) {
			
			actionTime = Time.realtimeSinceStartup - actionTime;
			onAction = false;
			if (actionTime > 10) {
				switch(currentProduct) {
				case "rate":
					// The rate reward is paid once, guarded by store_rating. A repeat only hides
					// the gift and returns before the refresh and ButtonFree below.
					if (UserPrefs.GetInt("store_rating", 0) != 1) {
						UserPrefs.SetInt("store_rating", 1);
						UserPrefs.SetInt("Rated", 1);
						Setting.lastCoins += 5000;
						if (menuScript != null) {
							menuScript.menuFooter.HideRateGift();
						}
					} else {
						if (menuScript != null) {
							menuScript.menuFooter.HideRateGift();
						}
						return;
					}
					break;
				case "download":
					UserPrefs.SetInt("game_download", 1);
					Setting.lastCoins += 5000;
					break;
				case "download2":
					UserPrefs.SetInt("game_download2", 1);
					Setting.lastCoins += 5000;
					break;
				case "fb_like":
					UserPrefs.SetInt("fb_like", 1);
					Setting.lastCoins += 5000;
					break;
				}
				
				if (menuScript != null) {
					menuScript.RefreshUserInfo(false);
				}
				
				// Reached after any matched reward and also for an unmatched currentProduct; a
				// rewarded video is then offered as well.
				ButtonFree();
			}
		}
	}
}

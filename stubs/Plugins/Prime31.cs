// Stands in for Prime31's plugins (Google IAB billing, Google Cloud Messaging, IAP; P31Error in Prime31, the rest global as in older releases): messages to the manager objects raise the static events, as the native side does.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
	public class P31Error {}
}

public class GooglePurchase {
	/// <summary>
	/// Only productId is kept; Prime31's GooglePurchase also carries the order id, purchase state,
	/// token, signature and more.
	/// </summary>
	public string productId;
	public GooglePurchase(Dictionary<string, object> d) { productId = d["productId"] as string; }
}

public class GoogleSkuInfo {
	/// <summary>
	/// Only productId is kept; Prime31's GoogleSkuInfo also carries the title, price, description
	/// and type.
	/// </summary>
	public string productId;
	public GoogleSkuInfo(Dictionary<string, object> d) { productId = d["productId"] as string; }
}

// On the object "GoogleIABManager"; the message names are the native plugin's.
public class GoogleIABManager : MonoBehaviour {
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, consumePurchaseFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;

	static Dictionary<string, object> Dict(string json) { return (Dictionary<string, object>)MiniJSON.Json.Deserialize(json); }

	public void billingSupported(string empty) { if (billingSupportedEvent != null) billingSupportedEvent(); }
	public void billingNotSupported(string error) { if (billingNotSupportedEvent != null) billingNotSupportedEvent(error); }
	public void queryInventoryFailed(string error) { if (queryInventoryFailedEvent != null) queryInventoryFailedEvent(error); }
	public void consumePurchaseFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
	public void purchaseSucceeded(string json) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase(Dict(json))); }
	public void consumePurchaseSucceeded(string json) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(new GooglePurchase(Dict(json))); }

	// json: {"result": error, "response": code}
	public void purchaseFailed(string json) {
		Dictionary<string, object> d = Dict(json);
		if (purchaseFailedEvent != null) purchaseFailedEvent(d["result"].ToString(), Convert.ToInt32(d["response"]));
	}

	// json: {"purchases": [purchase...], "skus": [sku...]}
	public void queryInventorySucceeded(string json) {
		if (queryInventorySucceededEvent == null) return;
		Dictionary<string, object> d = Dict(json);
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> skus = new List<GoogleSkuInfo>();
		foreach (object o in (List<object>)d["purchases"]) purchases.Add(new GooglePurchase((Dictionary<string, object>)o));
		foreach (object o in (List<object>)d["skus"]) skus.Add(new GoogleSkuInfo((Dictionary<string, object>)o));
		queryInventorySucceededEvent(purchases, skus);
	}
}

// On the object "GoogleCloudMessagingManager".
public class GoogleCloudMessagingManager : MonoBehaviour {
	public static event Action<string> registrationSucceededEvent, notificationReceivedEvent;

	public void registrationSucceeded(string regId) { if (registrationSucceededEvent != null) registrationSucceededEvent(regId); }
	public void notificationReceived(string data) { if (notificationReceivedEvent != null) notificationReceivedEvent(data); }
}

public class IAPProduct {
	public string productId, title, price;
}

public static class IAP {
	// The store's price table: exact ids, else by family (subscriptions, modes, then single items).
	static readonly Dictionary<string, string> prices = new Dictionary<string, string> {
		{ "ticket5", "$0.99" }, { "ticket20", "$2.99" }, { "ticket50", "$5.99" }, { "ticket100", "$9.99" }, { "ticketcheap", "$0.99" },
		{ "mp100000", "$0.99" }, { "mp250000", "$1.99" }, { "mp500000", "$3.99" }, { "mp1000000", "$6.99" }, { "mp5000000", "$19.99" },
		{ "mpcheap", "$0.99" }, { "starterpack", "$1.99" }, { "fakepack", "$0.99" }, { "ballcheap", "$0.49" }
	};

	static string Price(string id) {
		string p;
		return prices.TryGetValue(id, out p) ? p : id.EndsWith("_subscription") ? "$1.99" : id.EndsWith("_mode") ? "$2.99" : "$0.99";
	}

	/// <summary>
	/// Answers through completion from the fixed price table, with each title set to its id, rather
	/// than from the App Store's or Google Play's product list as the real plugin does.
	/// </summary>
	public static void requestProductData(string[] iosProductIds, string[] androidSkus, Action<List<IAPProduct>> completion) {
		Debug.Log("IAP requestProductData " + androidSkus.Length);
		Engine.Later(() => {
			List<IAPProduct> list = new List<IAPProduct>();
			foreach (string id in Application.platform == RuntimePlatform.IPhonePlayer ? iosProductIds : androidSkus)
				list.Add(new IAPProduct { productId = id, title = id, price = Price(id) });
			completion(list);
		});
	}
}

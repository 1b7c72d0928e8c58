/*
 * Routes a purchase by platform: iPhone does nothing, Android calls the success callback at once
 * without charging, and WP8 charges the id's pay string and hands both callbacks to AdPayCallback.
 * Other platforms call neither callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 支付相关.
/// </summary>
public sealed class PaymentTool
{
	/// <summary>
	/// 支付.
	/// </summary>
	public static void PurchaseProduct(int payId,string position,Action sucessCallback, Action failCallback = null)
	{
		//根据对应的枚举PayId来支付对应的钻石或者灵魂数量.

		Debug.Log ("+++ PurchaseProduct :" + payId);
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {

		} else if (Application.platform == RuntimePlatform.Android) {
			if (sucessCallback != null) {
				sucessCallback ();		
			}

		} else if (Application.platform == RuntimePlatform.WP8Player) {
			// An out-of-range payId charges nothing and registers no callbacks.
			if (payId >= 0 && payId < BillingManager.instance.payStringId.Length) {
				SwiftSDK.doCharge(BillingManager.instance.payStringId [payId]);
				AdPayCallback.Instance.SetCallback(sucessCallback,failCallback);
			}

		}

	}
    /// <summary>
    /// 恢复购买.
    /// </summary>
    public static void RestoreCompletedTransactions(Action<string> completeAction)
    {
    }

}

/*
 * Keeps the store's billing entries in an inspector list; the static Instance is set by the latest
 * Awake and is null before any Awake.
 */
using UnityEngine;
using System.Collections.Generic;



public class PaymentConfig : MonoBehaviour {
	[Header("商店的计费点")]
	public List<PaymentData> PaymentDataList;
	
	private static PaymentConfig mInstance;
	
	public static PaymentConfig Instance
	{
		get{return mInstance;}
	}
	
	void Awake()
	{
		mInstance = this;
	}

	public enum PropType
	{
		None = 0,
		Diamond = 1,
		Soul = 2,
	}
}

[System.Serializable]
public class PaymentData {
    public PaymentConfig.PropType PropType;
	public int PurchaseNum;
	public string CurrencySymbol;
}

/*
 * Receives payment results as text and runs the success or failure action registered through
 * SetCallback, each at most once. Adunion4Unity.Pay records the requested id in _id.
 * Adunion4Unity's Init creates this component on an object and passes that object's name to the
 * Java pay class.
 */
using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour
{
    public static int _id = 0;
    public static string _sku = String.Empty;

    private System.Action successCallback;
    private System.Action failCallback;

    private static AdPayCallback mInstance;
    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }

    }

    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        // The last component to wake becomes Instance, and its object survives scene loads.
        mInstance = this;
        GameObject.DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            // The expected form is status_payid_payStr. A status of "1" needs at least three
            // parts, since parts 1 and 2 are logged.
            string[] results = result.Split('_');

            if (results[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + results[1]);
                Debug.Log("+++AdPayCallback payStr : " + results[2]);

                if (successCallback != null)
                {
                    successCallback();
                    // The action is cleared after running so a repeated result cannot fire it
                    // twice. IsPrice is written only when a callback was pending.
                    successCallback = null;

                    PlayerPrefs.SetString("IsPrice", "true");
                }
                
            }
            else
            {
				if (failCallback != null)
				{
					failCallback();
					failCallback = null;
				}
            }
        }
    }

    public void SetCallback(System.Action sucessAction, System.Action failAction)
    {
        // Replaces both pending actions, so only one pair is held at a time.
        successCallback = sucessAction;
        failCallback = failAction;
    }
}

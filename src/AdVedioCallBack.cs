/*
 * Holds one pending action and runs it when a result of 1 arrives. Adunion4Unity.Init adds this
 * component and registers its object's name with the Java ad class.
 */
using UnityEngine;
using System;

public class AdVedioCallBack : MonoBehaviour
{
    private System.Action callback;

    private static AdVedioCallBack mInstance;
    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }

    }

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        // The last component to wake becomes Instance and persists across scenes.
        mInstance = this;
        GameObject.DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        if (!string.IsNullOrEmpty(result))
        {
            // Non-numeric text throws here. Codes other than 1 leave the action pending.
            int code = int.Parse(result);
            if (code == 1)
            {
                Debug.Log("+++AdVedioCallBack");

                if (callback != null)
                {
                    callback();
                    // Cleared so the action runs only once per registration.
                    callback = null;
                }
            }
        }
    }

    public void SetCallback(System.Action action)
    {
        callback = action;
    }
}

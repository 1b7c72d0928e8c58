/*
 * Keeps the first instance, starts the SDK, and touches Adunion4Unity.Instance so that its lazy
 * Init runs.
 */
using UnityEngine;

public class BillingManager : MonoBehaviour
{
    public static BillingManager instance;
    public string[] payStringId;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        SwiftSDK.initSdk();
        // MoreGame is empty, so this call only creates Adunion4Unity and its callback objects.
        Adunion4Unity.Instance.MoreGame();
    }
}

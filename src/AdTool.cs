/*
 * Routes ad requests by platform. On Android the ad is shown through SwiftSDK.ShowAd with the enum
 * value as its id, and the success action waits on AdVedioCallBack.Instance for a result. In the
 * Windows editor the success action runs at once, and on iOS nothing happens.
 * AdVedioCallBack.Instance exists only after Adunion4Unity.Instance has run its Init, which
 * BillingManager.Awake triggers.
 */
using System.Collections;
using UnityEngine;

public sealed class AdTool
{
    //ad位置，(1-2)，(1-8)方块，//全屏广告
    public enum AdShowType
    {
        VideoAd01 = 21, //视频
        VideoAd02 = 22,
        VideoAd03 = 23,
        VideoAd04 = 24,
        VideoAd05 = 25,
        VideoAd06 = 26,
        VideoAd07 = 27,
        VideoAd08 = 28,
        TableScreenAd01 = 10,
        TableScreenAd02 = 11,
        TableScreenAd03 = 12,
        TableScreenAd04 = 13,
        TableScreenAd05 = 14,
        TableScreenAd06 = 15,
    }

    public static IEnumerator ShowAdAndVideoDelay(AdTool.AdShowType position, float delayTime, System.Action sucessCallback = null, System.Action failCallback = null)
    {
        // The wait uses scaled time. After it, any no_ads value other than 0 suppresses every ad
        // type.
        yield return new WaitForSeconds(delayTime);
        if (UserPrefs.GetInt("no_ads", 0) == 0)
        {
            Debug.Log("+++ShowAdAndVideoDelay:" + position + " " + delayTime);
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                yield break;
            }
            else if(Application.platform == RuntimePlatform.WindowsEditor)
            {
                if (sucessCallback != null)
                {
                    sucessCallback();
                }
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                SwiftSDK.ShowAd((int)position);
                // The action is registered after the show call, and a later SetCallback replaces
                // it if it has not yet run.
                AdVedioCallBack.Instance.SetCallback(sucessCallback);
            }
        }

    }

    public static void ShowAdAndVideo(AdTool.AdShowType position, System.Action sucessCallback = null, System.Action failCallback = null)
    {

        // Here only TableScreenAd02 is suppressed, and only when no_ads is exactly 1; other types
        // still show.
        if (position == AdTool.AdShowType.TableScreenAd02 && UserPrefs.GetInt("no_ads", 0) == 1)
            return;

        Debug.Log("+++ShowAdAndVideo: " + position);
        // Platforms other than iOS, the Windows editor and Android fall through with no ad and no
        // callback.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return;
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (sucessCallback != null)
            {
                sucessCallback();
            }
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            SwiftSDK.ShowAd((int)position);
            AdVedioCallBack.Instance.SetCallback(sucessCallback);
        }

    }
}

/*
 * Wraps the Java ad and pay classes for Android and is created lazily on the first use of
 * Instance. Init resolves the Java classes and the current activity and initializes both classes.
 * It then creates the two callback objects whose names the Java side is given, so their
 * handleResult methods can be addressed. The remaining methods forward ad, payment, level and
 * goods events as static Java calls, most passing the stored activity.
 */
using UnityEngine;

public class Adunion4Unity
{
    private static Adunion4Unity mInstance;

    private AndroidJavaClass mAndroidAdClass;
    private AndroidJavaClass mAndroidLogClass;
    private AndroidJavaClass mAndroidPayClass;
    private AndroidJavaObject mAdnroidGameObj;
    private AndroidJavaObject mActivity;

    /// <summary>
    /// The ad class and the log class use the same Java class name.
    /// </summary>
    private readonly string AdndroidAdPackageName = "com.sdkcalloct.UnityCallOctOnline";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName = "paycom.payoctnew.PayCallOctOnline";
    private readonly string AndroidLogClassName = "com.sdkcalloct.UnityCallOctOnline";

    public static Adunion4Unity Instance
    {
        get
        {
            // Init runs once, on the first access.
            if (mInstance == null)
            {
                mInstance = new Adunion4Unity();
                mInstance.Init();
            }
            return mInstance;
        }
    }

    private void Init()
    {
        if (mAndroidAdClass == null)
        {
            mAndroidAdClass = new AndroidJavaClass(AdndroidAdPackageName);
        }

        if (mAndroidPayClass == null)
        {
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }

        if (mAndroidLogClass == null)
        {
            mAndroidLogClass = new AndroidJavaClass(AndroidLogClassName);
        }

        if (mActivity == null)
        {
            // The activity is read from UnityPlayer's static currentActivity field, and the using
            // block disposes the temporary class handle.
            using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName))
            {
                mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        // Both init calls need the activity, so they run only after it is resolved.
        if (mAndroidAdClass != null && mActivity != null)
        {
            mAndroidAdClass.CallStatic("init", mActivity);
        }

        if (mAndroidPayClass != null && mActivity != null)
        {
            mAndroidPayClass.CallStatic("onCreate", mActivity);
        }

        // The name is registered before the component is added. AddComponent on this active object
        // runs Awake at once, which sets AdVedioCallBack.Instance and keeps the object across
        // scene loads.
        GameObject obj = new GameObject();
        obj.name = "AdVedioCallBack";
        SetHandleName(obj.name);
        obj.AddComponent<AdVedioCallBack>();

        GameObject payobj = new GameObject();
        payobj.name = "PayCallback";
        // Unlike SetHandleName, this passes the pay class only the object name, without the
        // activity.
        if (mAndroidPayClass != null)
            mAndroidPayClass.CallStatic("setHandleName", payobj.name);

        // Sets AdPayCallback.Instance the same way.
        payobj.AddComponent<AdPayCallback>();
    }

    private void SetHandleName(string name)
    {
        mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    public void ShowBanner(string position)
    {
        Debug.Log("+++ ShowBanner: " + position);
        mAndroidAdClass.CallStatic("showBanner", mActivity, position);
    }

    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner");
        mAndroidAdClass.CallStatic("closeBannerAd", mActivity);
    }

    public void ShowFullScreenAd(string type)
    {
        Debug.Log("+++ ShowFullScreenAd: " + type);
        mAndroidAdClass.CallStatic("showFullAd", mActivity, type);
    }

    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideo", mActivity, type);
    }

    public void MoreGame()
    {
    }

    public void ExitGame()
    {
        if (mAndroidAdClass != null)
        {
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog", mActivity,"Are you sure exit game?");
        }
    }

    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        mAndroidAdClass.CallStatic("toast", msg);
    }


    public void Pay(int id)
    {
        Debug.Log("+++ pay id: " + id);
        if (mAndroidPayClass != null)
        {
            // The id is recorded on AdPayCallback before the charge starts.
            AdPayCallback._id = id;
            mAndroidPayClass.CallStatic("doCharge", id);
        }
    }

    public void Pay(int id,string position)
    {
        Debug.Log("+++ pay id: " + id);
        if (mAndroidPayClass != null)
        {
            AdPayCallback._id = id;
            // This overload passes an empty string as the second Java argument and the position
            // third.
            mAndroidPayClass.CallStatic("doCharge", id,string.Empty,position);
        }
    }

    public void StartGameLevelLog(int levelId,int gameLevel)
    {
        Debug.Log("+++ StartGameLevelLog : " + levelId);
        if (mAndroidAdClass != null)
        {
            // The logging calls are skipped when the ad class was not resolved.
            mAndroidAdClass.CallStatic("startGameLevels", levelId, gameLevel);
        }
    }

    public void EndGameLevelLog(int levelId)
    {
        Debug.Log("+++ EndGameLevelLog : " + levelId);
        if (mAndroidAdClass != null)
        {
            mAndroidAdClass.CallStatic("endGameLevels", levelId);
        }
    }

    public void ConsumeGoodLog(string goodsName,int amount,string position)
    {
        Debug.Log(string.Format("+++ ConsumeGoodLog : {0},{1},{2}", goodsName,amount,position));
        if (mAndroidAdClass != null)
        {
            mAndroidAdClass.CallStatic("consumeGoods", goodsName, amount,position);
        }
    }

    public void BuyGoodLog(string goodsName, int amount, string position)
    {
        Debug.Log(string.Format("+++ BuyGoodLog : {0},{1},{2}", goodsName, amount, position));
        if (mAndroidAdClass != null)
        {
            mAndroidAdClass.CallStatic("buyGoods", goodsName, amount, position);
        }
    }

    public void HomePageLog()
    {
        Debug.Log("+++ HomePageLog ");
        if (mAndroidAdClass != null)
        {
            mAndroidAdClass.CallStatic("homePage");
        }
    }
}

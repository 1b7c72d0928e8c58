/*
 * Runs the main menu scene. On load it starts a delayed ad, fixes frame rate and orientation, and
 * runs one-time setup guarded by Setting.isInit. It then opens a first page and asks a web service
 * for the player's profile, gifts and ad settings. ChangePage is the hub that hides shared panels,
 * sets audio levels and opens the requested page, and BtnBack walks back through the same state
 * using currentPage and gotoModes. Mission rewards, skips and rank-ups change the static Setting
 * values and then redraw the mission list. Multiplayer entry creates or reuses a MultiPlayer
 * object, links it to this menu, and retries the connection every 10 seconds until Login runs or
 * the player cancels.
 */
using UnityEngine;
using System.Collections;
using Prime31;
using System.Security.Cryptography;
using System.Collections.Generic;
using System;

public class MenuScript : MonoBehaviour
{
    //MENU OBJECT
    public GameObject ball;
    public GameObject stadium;
    public GameObject player;
    public GameObject container;

    /// <summary>
    /// Turned off in LoadLevel, so the menu stops taking input while the next scene loads.
    /// </summary>
    public UICamera menuCamera;

    public UILabel playerName, playerRankNo;
    public UISprite playerRank, playerRankBar;
    public Material playerPhoto;
    public UITexture playerPhotoTexture;

    /// <summary>
    /// Stays empty until LoadLevel runs. Update treats a non-empty value as the sign that `loaded`
    /// holds a running async load whose progress it can show.
    /// </summary>
    private string loadLevel = "";

    public GameObject infoWaiting;
    public GameObject rateGift;

    public UILabel coinsLabel;
    public UILabel ticketsLabel;

    public StoreScript storeScript;
    public Achievement achievementScript;
    public TopListScript toplistScript;
    public UILabel gameModeLabel;
    public UILabel multiStatus;
    public UILabel roomListLabel;
    public UILabel friendListLabel;

    public PurchaseScript purchaseScript;
    public TicketWidow ticketScript;
    public SalesWindow salesWindowScript;

    public QuitScreen quitScreen;
    public UITexture quitImage;

    public UILabel bonusTickeLabel;

    /// <summary>
    /// BtnBack branches on this value. ChangePage records it last, so the checks inside ChangePage
    /// still see the page being left.
    /// </summary>
    [HideInInspector]
    public MenuPages currentPage;

    public GameObject backButton;
    public GameObject background;

    //PAGES
    public GameObject playerMenu;
    public GameObject homePage;
    public GameObject gameModes;
    public GameObject multiPage;
    public GameObject missions;
    public GameObject toplistPage;
    public GameObject settingPage;
    public GameObject storePage;
    public GameObject storeButtons;
    public GameObject roomList;
    public GameObject roomItem;
    public GameObject roomPanel;
    public GameObject roomArena;
    public GameObject roomCam;
    public GameObject friendList;
    public GameObject friendItem;
    public GameObject friendPanel;
    public GameObject friendArena;
    public GameObject friendCam;
    public GameObject loading;
    public GameObject storeNew;
    public GameObject cupsNew;
    public GameObject blockLock;
    public UILabel blockLabel;
    public GameObject allstarLock;
    public UILabel allstarLabel;

    public UILabel fbConnect;
    public UILabel tournamentLevel;
    public UIPopupList languageList;

    //BUTTONS
    public GameObject musicButton;
    public GameObject soundButton;
    public MenuFooter menuFooter;
    public GameObject login;
    /// <summary>
    /// Records which page led into the Store/GameModes pair. It is true when the Store was opened
    /// from Home: back from the Store then returns Home, and picking a mode starts play at once. It
    /// is false when the modes page was opened from Home: picking a mode goes to the Store first,
    /// and back from the Store returns to the modes page.
    /// </summary>
    private bool gotoModes;
    public MultiPlayer multiPlayer;
    public SoundManager soundManager;
    public MultiPlayerMenu multiMenu;
    public GameObject header;

    /// <summary>
    /// The async scene load started by LoadLevel. Update reads its progress each frame.
    /// </summary>
    AsyncOperation loaded;
    /// <summary>
    /// singleButtonPressed blocks BtnBack and BtnSetting during the 0.1 s wait inside SinglePlayer.
    /// connectForTournament decides whether BtnPlay and BtnBack treat the multiplayer session as a
    /// tournament or as the room list.
    /// </summary>
    bool fromTopList, fromAchievements, singleButtonPressed, connectForTournament;

    /// <summary>
    /// Plays the close animation only when the popup's scale is not zero, that is when it is
    /// showing, so a closed popup is not animated again.
    /// </summary>
    public void CloseLogin()
    {
        if (login.transform.Find("Popup").localScale != Vector3.zero)
        {
            login.animation.Play("popup_close");
        }
    }

    void Awake()
    {
		// The ad runs as a coroutine, so the delay taken from AdController does not hold up the
		// rest of Awake.
		StartCoroutine(AdTool.ShowAdAndVideoDelay(AdTool.AdShowType.TableScreenAd01, AdController.instance.MenuDelayTime));
        // Puts the time scale back to normal so scaled waits, such as the WaitForSeconds in
        // SinglePlayer, and animations run at normal speed.
        Time.timeScale = 1;
        Application.targetFrameRate = 60;

        Screen.orientation = ScreenOrientation.Portrait;
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        soundManager.PlayMusic(0.7f);
        languageList.value = UserPrefs.GetString("Language", "English");
        // This setup runs once per session. WaitForReset clears isInit before reloading the scene,
        // so a data reset runs it again.
        if (!Setting.isInit)
        {
            Setting.Init();
            registerForPushNotifications();

            // An interstitial is requested only when the no_ads preference is 0 and none is
            // already loaded.
            if ((UserPrefs.GetInt("no_ads", 0) == 0) && !AdMob.isInterstitalReady())
                AdMob.requestInterstital(Setting.admob_android_inter_ad, Setting.admob_ios_inter_ad);
            RateControl();
        }
        Setting.HideAdMob();
        // Init chooses the first page, applies the player's look and fills the missions, so it
        // needs the sound manager found above.
        Init();
    }

    void Start()
    {
        fbConnect.text = Localization.Get("btnLogin");
        // Marks the player as logged out at every menu start. GoogleLogin and FacebookLogin set
        // the flag back to 1.
        UserPrefs.SetInt("Loged", 0);
        GameObject.Find("PriceUpdater").GetComponent<PriceUpdater>().updatePrice();
    }

    void Update()
    {
        // On Android, Unity reports the hardware back key as Escape, so this key and the on-screen
        // back button share one path.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BtnBack();
        }

        // The loading sprite's fill follows the async load progress, a value from 0 to 1.
        if (loadLevel != "")
        {
            loading.transform.Find("Foreground").GetComponent<UISprite>().fillAmount = loaded.progress;
        }
    }

    /// <summary>
    /// Kept static so the handler outlives a scene reload. registerForPushNotifications can then
    /// unsubscribe the old delegate before making a new one, which leaves one subscription.
    /// </summary>
    static System.Action<string> pushRegistered;

    private void registerForPushNotifications()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Removes the earlier handler before replacing it, so a registration event does not
            // post the token twice.
            GoogleCloudMessagingManager.registrationSucceededEvent -= pushRegistered;
            pushRegistered = delegate(string regId)
            {
                // The registration token is posted together with the player id, language and
                // platform, so the server can match the device to the player.
                WWWForm form = new WWWForm();
                form.AddField("player_id", Setting.playerId);
                form.AddField("token", regId);
                form.AddField("package_name", "net.solnozo.flickshootusa");
                form.AddField("version", 100);
                form.AddField("lang", UserPrefs.GetString("Language"));
                form.AddField("os", Application.platform.ToString());

                WWW www = new WWW("http://fs2.solnozo.example/push.php", form);
                // PushRegister only waits for the request to finish. The reply is not read.
                StartCoroutine(PushRegister(www));
            };
            GoogleCloudMessagingManager.registrationSucceededEvent += pushRegistered;


        }
    }

    IEnumerator PushRegister(WWW www)
    {
        yield return www;
    }

    public void pushNotificationReceived(string jsonData)
    {

    }

    /// <summary>
    /// Picks the opening page. When a MultiPlayer object still exists, the player has come back
    /// from a multiplayer game, so the menu goes Home and drops the connection. When
    /// Setting.menuFromMission is set, the mission list opens once and the flag is cleared.
    /// Otherwise the page saved in Setting.currentPage is shown again.
    /// </summary>
    void Init()
    {
        OnSoundChange();
        OnMusicChange();

        GameObject go = GameObject.Find("MultiPlayer");

        if (go != null)
        {
            Setting.currentPage = MenuPages.Home;
            ChangePage(Setting.currentPage);
            go.GetComponent<MultiPlayer>().Disconnect();
        }
        else if (Setting.menuFromMission)
        {
            ChangePage(MenuPages.Achievement);
            Setting.menuFromMission = false;
        }
        else
        {
            ChangePage(Setting.currentPage);
        }

        // A login bonus that has already been claimed has its marker sprite hidden, for both the
        // Facebook and the Google button.
        if (Setting.loginBonusFacebook == 1)
        {
            login.transform.Find("Popup/facebook-button/Sprite").gameObject.SetActive(false);
        }

        if (Setting.loginBonusGoogle == 1)
        {
            login.transform.Find("Popup/google-button/Sprite").gameObject.SetActive(false);
        }

        if (UserPrefs.GetInt("store_rating", 0) == 1)
        {
            menuFooter.HideRateGift();
        }

        // GetUserInfo only starts the request. RefreshUserInfo(false) fills the labels right away
        // from local values with the default skin photo, and a successful reply calls
        // RefreshUserInfo(true) again.
        GetUserInfo();
        RefreshUserInfo(false);

        // Uses the first skinned mesh under the player. Material slots 0 to 3 are expected to be
        // boots, shorts, jersey and skin, in that order, so a model with another material order
        // would show the wrong textures.
        SkinnedMeshRenderer renderer = player.GetComponentsInChildren<SkinnedMeshRenderer>()[0];

        renderer.renderer.materials[0].SetTexture("_MainTex", Resources.Load(Setting.storeCrampon[Setting.currentCrampon].texture) as Texture);
        renderer.renderer.materials[1].SetTexture("_MainTex", Resources.Load("Texture/jerseys/short_" + Setting.currentJersey) as Texture);
        renderer.renderer.materials[2].SetTexture("_MainTex", Resources.Load(Setting.storeJersey[Setting.currentJersey].texture) as Texture);
        renderer.renderer.materials[3].SetTexture("_MainTex", Resources.Load(Setting.storeSkin[Setting.currentSkin].texture) as Texture);

        FillMissions();
    }

    /// <summary>
    /// Counts the five active missions whose reward has not been given. If all five are rewarded,
    /// Setting.GetNewForCompleteds brings in new ones and the count is set to 5, so the badge never
    /// shows zero after this call.
    /// </summary>
    void FillMissions()
    {
        int missionCount = 0;
        for (int i = 0; i < 5; i++)
        {
            missionCount = Setting.activeMissions[i].hasRewardGiven != 0 ? missionCount : missionCount + 1;
        }

        if (missionCount == 0)
        {
            Setting.GetNewForCompleteds();
            missionCount = 5;
        }
        // Integer division makes the reward rise by 1000 every five missions. For example,
        // missionIndex 7 in levelCycle 1 gives (7/5 + 1) * 1000 = 2000. With a 50-entry
        // MissionList, missionIndex 0 in cycle 2 gives (50/5 + 1) * 1000 = 11000.
        int coinsOfMission = ((Setting.missionIndex + (Setting.levelCycle - 1) * Mission.MissionList.Length) / 5 + 1) * 1000;
        for (int i = 0; i < 5; i++)
        {
            // The items are named Item-1 to Item-5. SkipOrReward and GoToMission read the number
            // after '-' to find the slot.
            Transform t = missions.transform.Find("Scroll View/UIGrid/Item-" + (i + 1));
            // The title number counts missions across all cycles: missionIndex + slot + 1 plus one
            // full MissionList for each earlier cycle.
            t.Find("title").GetComponent<UILabel>().text = Localization.Get("btnMissons") + " " + (Setting.missionIndex + i + 1 + (Setting.levelCycle - 1) * Mission.MissionList.Length);
            t.Find("text").GetComponent<UILabel>().text = Setting.GetMissionText(i);

            t.gameObject.SetActive(true);
            // A slot has one of three states. Done and rewarded is hidden. Done but not yet
            // rewarded shows only the reward button. Not done shows play and skip.
            if (Setting.activeMissions[i].hasDone == 1)
            {
                t.Find("cup").GetComponent<UISprite>().color = Color.yellow;
                if (Setting.activeMissions[i].hasRewardGiven == 1)
                {
                    t.gameObject.SetActive(false);
                }
                else
                {
                    t.Find("button-play").gameObject.SetActive(false);
                    t.Find("button-skip").gameObject.SetActive(false);
                    t.Find("button-reward").gameObject.SetActive(true);
                }
            }
            else
            {
                t.Find("cup").GetComponent<UISprite>().color = Color.white;
                t.Find("button-play").gameObject.SetActive(true);
                t.Find("button-skip").gameObject.SetActive(true);
                t.Find("button-reward").gameObject.SetActive(false);
            }

            t.Find("xp").GetComponent<UILabel>().text = "+ 200 XP";
            t.Find("mp").GetComponent<UILabel>().text = coinsOfMission + " MP";
        }
        // Repositioning after some items are turned off closes the gaps in the grid.
        missions.transform.Find("Scroll View/UIGrid").GetComponent<UIGrid>().Reposition();

        // The badge shows the count of unrewarded missions, or 5 after a refill.
        cupsNew.transform.Find("Label").GetComponent<UILabel>().text = missionCount.ToString();
        cupsNew.SetActive(true);
    }

    private void displayRatingPopup()
    {
    }

    /// <summary>
    /// The button's object name carries the slot, so "Item-3" gives index 2. A finished mission
    /// pays its reward here. An unfinished one offers a coin-paid skip.
    /// </summary>
    public void SkipOrReward(UnityEngine.Object o)
    {
        int mIndex = int.Parse(o.name.Split(new char[] { '-' })[1]) - 1;
        // Uses the same formula as coinsOfMission in FillMissions, so the charge matches the
        // amount the list shows.
        int missionCost = ((Setting.missionIndex + (Setting.levelCycle - 1) * Mission.MissionList.Length) / 5 + 1) * 1000;
        if (Setting.activeMissions[mIndex].hasDone == 1)
        {
            // Setting hasRewardGiven makes the FillMissions call at the end hide this slot, so the
            // reward button cannot be pressed again.
            Setting.activeMissions[mIndex].hasRewardGiven = 1;
            Setting.SaveData();

            int coinFactor = 1;
            // Ball ids 16, 17, 24 and 26 double the coins, and 18, 19, 24 and 26 double the XP
            // below, so balls 24 and 26 double both.
            if (Setting.currentBall == 16 || Setting.currentBall == 17 || Setting.currentBall == 24 || Setting.currentBall == 26)
            {
                coinFactor = 2;
            }

            Setting.lastCoins += missionCost * coinFactor;
            missions.transform.Find("Scroll View/particle").particleSystem.Play();
            // Counts the label up from the old total to the new one over about a second.
            StartCoroutine(CountCoins(Setting.lastCoins - missionCost * coinFactor, Setting.lastCoins, 1));
            soundManager.PlayCoinSound(1);

            if (Setting.currentBall == 18 || Setting.currentBall == 19 || Setting.currentBall == 24 || Setting.currentBall == 26)
            {
                Setting.playerXP += 400;
            }
            else
            {
                Setting.playerXP += 200;
            }

            // Rank r is left when the XP total reaches r * 1000. For example, rank 3 with 2900 XP
            // plus 200 gives 3100 >= 3000, so the rank becomes 4 and the bar fills to 1 and then
            // resets. Rank 3 with 2400 XP instead shows (2400 - 2000) / 1000 = 0.4.
            int totalXP = Setting.playerRank * 1000;
            if (Setting.playerXP >= totalXP)
            {
                Setting.playerRank++;
                playerRankNo.text = Setting.playerRank.ToString("0");
                playerRank.gameObject.particleSystem.Play();
                soundManager.PlayOneShot(soundManager.levelUpSound, 1f);
                StartCoroutine(FillTheBar(playerRankBar, playerRankBar.fillAmount, 1f, 0.5f));
            }
            else
            {
                int remainXP = Setting.playerXP - ((Setting.playerRank - 1) * 1000);
                float amount = remainXP * 1f / 1000f;
                StartCoroutine(FillTheBar(playerRankBar, playerRankBar.fillAmount, amount, 0.5f));
            }

            FillMissions();
        }
        else
        {
            // With too few coins, only a notice naming the price is shown and nothing changes.
            if (Setting.lastCoins < missionCost)
            {
                MessageBox.Show(Localization.Get("skipNotEnough").Replace("[X]", "[00FF00]" + missionCost.ToString() + "[-]"), MessageBoxType.OnlyOk, AlertType.Coin);
                return;
            }
            else
            {
                // Nothing is charged until the player confirms. The skip then completes the
                // mission, takes missionCost, marks it rewarded and adds a fixed 200 XP, with no
                // coin reward and no ball bonus.
                MessageBox.Show(Localization.Get("skipMission").Replace("[X]", "[00FF00]" + missionCost.ToString() + "[-]"), MessageBoxType.YesNo, AlertType.Coin);

                MessageBox.messageOk += () =>
                {
                    Setting.CompleteMission(mIndex);
                    Setting.lastCoins -= missionCost;
                    coinsLabel.text = string.Format("{0:n0}", Setting.lastCoins);
                    Setting.activeMissions[mIndex].hasRewardGiven = 1;
                    Setting.SaveData();

                    Setting.playerXP += 200;
                    int totalXP = Setting.playerRank * 1000;
                    if (Setting.playerXP >= totalXP)
                    {
                        Setting.playerRank++;
                        soundManager.PlayOneShot(soundManager.levelUpSound, 1f);
                        playerRankNo.text = Setting.playerRank.ToString("0");
                        playerRank.gameObject.particleSystem.Play();
                        StartCoroutine(FillTheBar(playerRankBar, playerRankBar.fillAmount, 1f, 0.5f));
                    }
                    else
                    {
                        int remainXP = Setting.playerXP - ((Setting.playerRank - 1) * 1000);
                        float amount = remainXP * 1f / 1000f;
                        StartCoroutine(FillTheBar(playerRankBar, playerRankBar.fillAmount, amount, 0.5f));
                    }

                    FillMissions();
                };
            }
        }
    }

    /// <summary>
    /// Steps the label once per frame, assuming 60 frames per second. For 2000 coins over 1 s, dif
    /// = 2000 / 60 = 33, and after 61 steps the count reaches 2013, past the total. That is why the
    /// exact total is written after the loop.
    /// </summary>
    IEnumerator CountCoins(int from, int to, float time)
    {
        // The label grows to 1.5 times its size while counting and shrinks back when done.
        TweenScale.Begin(coinsLabel.gameObject, 0.5f, Vector3.one * 1.5f);
        int i = from;
        int dif = (int)((to - from) / (time * 60));
        while (i < to)
        {
            i += dif;
            coinsLabel.text = i.ToString();
            yield return new WaitForEndOfFrame();
        }
        coinsLabel.text = to.ToString();
        TweenScale.Begin(coinsLabel.gameObject, 0.5f, Vector3.one);
    }

    /// <summary>
    /// Runs a fixed number of frames, 60 * time. For example, 0.5 s gives 30 steps, and 0.2 to 1
    /// moves 0.0267 per frame. When the target is a full bar, it waits one more frame and then
    /// empties the bar, so the new rank starts at zero.
    /// </summary>
    public IEnumerator FillTheBar(UISprite bar, float from, float to, float time)
    {
        int step = (int)(60 * time);
        bar.fillAmount = from;
        float inc = ((to - from) / step) * 1f;
        for (var i = 0; i < step; i++)
        {
            bar.fillAmount = from + inc * (i + 1);
            yield return new WaitForEndOfFrame();
        }
        if (to == 1)
        {
            yield return new WaitForEndOfFrame();
            bar.fillAmount = 0;
        }
    }

    /// <summary>
    /// Bonus mode needs at least one ticket. Without one, the ticket panel opens, and confirming
    /// the message opens the ticket window. No ticket is taken here.
    /// </summary>
    public void btnBonus()
    {
        if (Setting.playerTicket < 1)
        {
            TicketPopupManager.instance.showTicketPanel();

            MessageBox.messageOk += () =>
            {
                GameObject.Find("Ticket").GetComponent<TicketWidow>().BtnOpenTicket();
            };
        }
        else
        {
            // Leaves replay and multiplayer mode, applies the chosen stadium, jersey and ball, and
            // clears any direct mission before loading the game scene.
            Setting.replayMode = false;
            Setting.multiMode = false;
            storeScript.ChangeStadium(true);
            storeScript.ChangeJersey(true);
            storeScript.ChangeBall(true);
            Setting.directMission = false;
            Setting.directMissionID = -1;

            Setting.currentMode = GameModes.Bonus;
            LoadLevel("Game");
        }
    }

    /// <summary>
    /// The mode comes from the mission in the clicked slot. directMission and directMissionID tell
    /// the game scene which mission slot is being played.
    /// </summary>
    public void GoToMission(UnityEngine.Object o)
    {
        int mIndex = int.Parse(o.name.Split(new char[] { '-' })[1]) - 1;
        Setting.currentMode = Setting.activeMissions[mIndex].mode;
        Setting.replayMode = false;
        Setting.multiMode = false;
        storeScript.ChangeStadium(true);
        storeScript.ChangeJersey(true);
        storeScript.ChangeBall(true);
        Setting.directMission = true;
        Setting.directMissionID = mIndex;
        LoadLevel("Game");
    }

    public void PlayerNameChanged()
    {
        // Removes '|' because the name is sent to the server and comes back inside the reply,
        // which WaitForUserInfo splits on that character.
        Setting.playerName = playerName.text.Replace("|", "");
        UserPrefs.SetString("PlayerName", Setting.playerName);

        GetUserInfo();
    }

    /// <summary>
    /// Until the player has rated, each first-time setup raises a counter. The rating popup is
    /// offered at counts 3, 7, 10, 20, 35 and 50. Above 75 the counter wraps, so 76 is stored as 1.
    /// </summary>
    private void RateControl()
    {
        if (UserPrefs.GetInt("Rated", 0) == 0)
        {
            int rateQuest = UserPrefs.GetInt("RateQuest", 0);
            if (rateQuest == 3 || rateQuest == 7 || rateQuest == 10 || rateQuest == 20 || rateQuest == 35 || rateQuest == 50)
                displayRatingPopup();
            else if (rateQuest > 75)
                rateQuest = 0;

            UserPrefs.SetInt("RateQuest", rateQuest + 1);
        }

    }

    public void btnGoogleLogin()
    {
        fromTopList = false;
        fromAchievements = false;
    }

    /// <summary>
    /// The first Google login pays a one-time 10000-coin bonus and hides the bonus marker. Every
    /// successful login also takes the returned name and refreshes the profile.
    /// </summary>
    void GoogleLogin(string param)
    {
        Debug.Log("Google Login success " + param);
        UserPrefs.SetInt("Loged", 1);
        fbConnect.text = Localization.Get("logout");

        if (Setting.loginBonusGoogle == 0)
        {
            Setting.lastCoins += 10000;
            Setting.loginBonusGoogle = 1;
            login.transform.Find("Popup/google-button/Sprite").gameObject.SetActive(false);
            purchaseScript.ButtonFree();
        }

        Setting.playerName = param;
        GetUserInfo();
        CloseLogin();

        fromAchievements = false;
        fromTopList = false;

        // Logging in during local hour 2 unlocks achievement 3.
        int currentHour = System.DateTime.Now.Hour;

        if (currentHour == 2)
        {
            Setting.UnlockAchievement(3);
        }
    }

    void GoogleLoginFailed(string error)
    {
        Debug.Log("Google Login fail " + error);
        CloseLogin();
    }

    /// <summary>
    /// Each subscription here is removed in OnDisable, so store and push events stop reaching this
    /// menu once it is disabled or the scene changes.
    /// </summary>
    void OnEnable()
    {
        // Listen for events that can be generated from this component
	GoogleIABManager.billingSupportedEvent += billingSupported;
	GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
	GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
	GoogleCloudMessagingManager.notificationReceivedEvent += OpenFromNotification;
    }

    void OnDisable()
    {
	GoogleIABManager.billingSupportedEvent -= billingSupported;
	GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
	GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
	GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
	GoogleCloudMessagingManager.notificationReceivedEvent -= OpenFromNotification;	
    }

    void billingNotSupportedEvent(string error)
    {
	Debug.Log("billingNotSupportedEvent: " + error);	
    }

    /// <summary>
    /// Restores owned items from the store inventory. Products whose ids start with "ticket" or
    /// "mp" are set aside and not restored. Every other product except "starterpack" goes through
    /// CompletePurchase again.
    /// </summary>
    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
	Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));

	List<string> consumable = new List<string>();
	int i;

        for (i = 0; i < purchases.Count; i++)
        {
            if (purchases[i].productId.StartsWith("ticket") || purchases[i].productId.StartsWith("mp"))
            {
                consumable.Add(purchases[i].productId);
                continue;
            }
            if (purchases[i].productId != "starterpack")
            {
                purchaseScript.CompletePurchase(true, purchases[i].productId, true);

                continue;
            }
        }
    }

    void queryInventoryFailedEvent(string error)
    {
	Debug.Log("queryInventoryFailedEvent: " + error);
    }

    /// <summary>
    /// Once billing is available, prices are fetched for all product ids and stored in
    /// Setting.iapPrices by product id. Setting.IAPReady is then set and the visible prices are
    /// refreshed.
    /// </summary>
    void billingSupported()
    {
	Debug.Log("billing supported");
	IAP.requestProductData(purchaseScript.IAPids, purchaseScript.IAPids, delegate(List<IAPProduct> productList)
        {
            Setting.IAPReady = true;

            foreach (var product in productList)
            {
                Setting.iapPrices[product.productId] = product.price;
            }

            GameObject.Find("PriceUpdater").GetComponent<PriceUpdater>().updatePrice();
        });
    }

    void OpenFromNotification(string extraData)
    {
	Debug.Log("Will log notification click");
    }

    private void LikeControl()
    {
    }

    public void BtnFBLogin()
    {
        soundManager.PlayOneShot(soundManager.beepSound);
    }

    public void btnLogin()
    {
    }

    public void FacebookLogin()
    {
        CloseLogin();
        Debug.Log("facebook login success");
        UserPrefs.SetInt("Loged", 1);
    }

    void FacebookLoginFailed(P31Error obj)
    {
    }

    /// <summary>
    /// Posts the local profile (name, level, coins, avatar) together with a code that
    /// Security.Md5Sum builds from a fixed prefix and the player id. WaitForUserInfo handles the
    /// reply.
    /// </summary>
    public void GetUserInfo()
    {
        WWWForm form = new WWWForm();
        form.AddField("secure_code", Security.Md5Sum("SECURE_CODE_SALT" + Setting.playerId));
        form.AddField("player_id", Setting.playerId);
        form.AddField("version", 100);
        form.AddField("lang", UserPrefs.GetString("Language"));
        form.AddField("platform", Application.platform.ToString());
        form.AddField("cmd", "info");
        form.AddField("avatar_url", Setting.avatar_url);
        form.AddField("name", Setting.playerName);
        form.AddField("level", Setting.playerRank);
        form.AddField("coin", Setting.lastCoins);

        WWW www = new WWW("http://fs2.solnozo.example/userNew.php", form);
        StartCoroutine(WaitForUserInfo(www));
    }

    /// <summary>
    /// Shows the waiting indicator and the default skin photo while the request runs. The reply is
    /// expected as three JSON parts split by '|': user info, update info and settings.
    /// </summary>
    IEnumerator WaitForUserInfo(WWW www)
    {
        this.infoWaiting.SetActive(true);
        Setting.playerPhoto = Resources.Load("Texture/siyah/" + (Setting.currentSkin + 1) + "s") as Texture;
        playerPhoto.mainTexture = Setting.playerPhoto;
        playerPhotoTexture.mainTexture = Setting.playerPhoto;

        yield return www;

        if (www.error == null)
        {
            if (www.text != string.Empty)
            {
                char[] seperator = { '|' };
                string[] results = www.text.Split(seperator);


                object user_info = OldPrime31.Json.jsonDecode(results[0]);
                object updateInfo = OldPrime31.Json.jsonDecode(results[1]);
                object settings = OldPrime31.Json.jsonDecode(results[2]);
                
                if (user_info is Hashtable)
                {
                    // An "error" key in the user info only shows an error text in the coin label.
                    // Local data stays as it is.
                    if (((Hashtable)user_info).ContainsKey("error"))
                    {
                        coinsLabel.text = Localization.Get("Error");
                    }
                    else
                    {                        
                        // The server's id, name, avatar and country replace the local ones, and
                        // the id and name are saved to preferences for the next start.
                        Setting.playerId = (string)((Hashtable)user_info)["playerId"];
                        Setting.playerFB = (string)((Hashtable)user_info)["facebook_id"];
                        Setting.playerName = (string)((Hashtable)user_info)["name"];
                        Setting.avatar_url = (string)((Hashtable)user_info)["avatar_url"];
                        Setting.country = (string)((Hashtable)user_info)["country"];
                        UserPrefs.SetString("PlayerId", Setting.playerId);
                        UserPrefs.SetFloat("PlayerRank", Setting.playerRank);
                        UserPrefs.SetString("PlayerName", Setting.playerName);
                        // An open multiplayer connection gets the new name at once.
                        if (multiPlayer != null)
                        {
                            if (multiPlayer.Connection.isConnected())
                            {
                                multiPlayer.SetName(Setting.playerName);
                            }
                        }

                        bool resetData = false;
                        Hashtable ui = (Hashtable)updateInfo;

                        // The update notice is shown at most once per session through
                        // Setting.updateMessageShown. In the reply where it shows, gifts and ad
                        // settings are skipped.
                        if ((string)ui["update"] == "true" && !Setting.updateMessageShown)
                        {
                            String message = (string)ui["message"];
                            MessageBox.Show(message, MessageBoxType.OkCancel, AlertType.Question);

                            MessageBox.messageOk += () =>
                            {
                                //do nothing
                            };

                            Setting.updateMessageShown = true;
                        }
                        else if (resetData)
                        {
                            LoadLevel("Menu");
                        }
                        else
                        {
                            int dailyGift = 0;
                            int freeGift = 0;

                            // The gift counts come as strings. When both gifts are present, the
                            // free-gift message opens only after the daily-gift box is confirmed,
                            // so the two boxes do not overlap.
                            if (((Hashtable)user_info).ContainsKey("daily"))
                            {
                                dailyGift = int.Parse((string)((Hashtable)user_info)["daily"]);                                
                            }

                            if (((Hashtable)user_info).ContainsKey("free"))
                            {
                                freeGift = int.Parse((string)((Hashtable)user_info)["free"]);                            
                            }

                            if (dailyGift > 0)
                            {
                                Setting.playerTicket += dailyGift;

                                MessageBox.Show(Localization.Get("DailyGift").Replace("[X]", dailyGift.ToString()), MessageBoxType.OnlyOk, AlertType.Question);
                                MessageBox.messageOk += () =>
                                {
                                    if (freeGift > 0)
                                    {
                                        MessageBox.Show(Localization.Get("FreeGift").Replace("[X]", freeGift.ToString()), MessageBoxType.OnlyOk, AlertType.Question);
                                        Setting.playerTicket += freeGift;
                                    }
                                };
                            }
                            else if (freeGift > 0)
                            {
                                MessageBox.Show(Localization.Get("FreeGift").Replace("[X]", freeGift.ToString()), MessageBoxType.OnlyOk, AlertType.Question);
                                Setting.playerTicket += freeGift;
                            }
                            // The settings part configures ads, push timing, the end-game ad and
                            // the rate gift. Each value is parsed from its string form.
                            Hashtable ad_settings = (Hashtable)settings;
                            Setting.is_admob_enabled = (int.Parse(ad_settings["is_admob_enabled"].ToString()));
                            Setting.admob_show_frequency = (int.Parse(ad_settings["admob_show_frequency"].ToString()));

                            Setting.firstPushTime = int.Parse(ad_settings["firstPushTime"].ToString());
                            Setting.secondPushTime = int.Parse(ad_settings["secondPushTime"].ToString());

                            Setting.isEndGameAdEnabled = int.Parse(ad_settings["endGameAdEnabled"].ToString()) == 1;
                            Setting.EndGameAdImageUrl = ad_settings["endGameAdImageUrl"].ToString();
                            Setting.EndGameAdTargetUrl = ad_settings["endGameAdTargetUrl"].ToString();
                            if (int.Parse(ad_settings["isRateGiftEnabled"].ToString()) != 1)
                                menuFooter.HideRateGift();

                            if (Setting.isEndGameAdEnabled)
                            {
                                WWW adWWW = new WWW(Setting.EndGameAdImageUrl);
                                StartCoroutine(DownloadEndGameAd(adWWW));
                            }

                            string quitImage = ad_settings["quitGameImage"].ToString();
                            string quitImageUrl = ad_settings["quitGameUrl"].ToString();

                            // An empty quit image leaves quitGameUrl empty. BtnBack on Home then
                            // asks with a plain confirm box instead of opening the quit screen.
                            if (quitImage != string.Empty)
                            {
                                Setting.quitGameUrl = quitImageUrl;
                                WWW quitImagewww = new WWW(quitImage);
                                StartCoroutine(DownloadQuitGameImage(quitImagewww));
                            }
                            else
                            {
                                Setting.quitGameUrl = string.Empty;
                            }
                        }

                        // Called only after a reply without an error key, so the flag and avatar
                        // download run only for a valid profile.
                        RefreshUserInfo(true);
                    }
                }
                else
                {
                    coinsLabel.text = Localization.Get("Error");
                    RefreshUserInfo(false);
                    Debug.Log("User Info Error : " + www.text);
                }
            }
        }
        else
        {
            RefreshUserInfo(false);
            Debug.Log("User Info Error : " + www.error);
        }
        this.infoWaiting.SetActive(false);
    }

    /// <summary>
    /// Copies the Setting values into the menu labels and the multiplayer profile. The XP bar shows
    /// the progress inside the current rank. For example, rank 5 with 4300 XP gives (4300 - 4000) /
    /// 1000 = 0.3.
    /// </summary>
    public void RefreshUserInfo(bool getPhoto)
    {
        coinsLabel.text = string.Format("{0:n0}", Setting.lastCoins);
        ticketsLabel.text = Setting.playerTicket.ToString();
        bonusTickeLabel.text = Setting.playerTicket.ToString();
        playerName.text = UserPrefs.GetString("PlayerName", Setting.playerName);
        playerRankNo.text = Setting.playerRank.ToString();
        multiMenu.searchingMenu.transform.Find("Header/CoinLabel").GetComponent<UILabel>().text = string.Format("{0:n0}", Setting.lastCoins);
        float amount = ((Setting.playerXP - ((Setting.playerRank - 1) * 1000)) * 1f) / 1000f;
        StartCoroutine(FillTheBar(playerRankBar, 0, amount, 0.5f));

        //Info in community page
        multiMenu.playerProfile.transform.Find("PlayerName").GetComponent<UILabel>().text = Setting.playerName;
        multiMenu.playerProfile.transform.Find("LevelStar/LevelNo").GetComponent<UILabel>().text = Setting.playerRank.ToString();
        multiMenu.playerProfile.transform.Find("XpBar").GetComponent<UISprite>().fillAmount = amount;

        if (getPhoto)
        {
            // Flags are loaded from Resources by country name, so the country string must match a
            // texture under "flags/".
            Texture flag = Resources.Load("flags/" + Setting.country) as Texture;
            multiMenu.playerProfile.transform.Find("Flag").GetComponent<UITexture>().mainTexture = flag;
            Setting.playerFlag = flag;

            // With no avatar URL, the skin-based default image is used. Otherwise the avatar
            // downloads in the background.
            if (Setting.avatar_url == string.Empty)
            {
                Setting.playerPhoto = Resources.Load("Texture/siyah/" + (Setting.currentSkin + 1) + "s") as Texture;
                playerPhoto.mainTexture = Setting.playerPhoto;
                playerPhotoTexture.mainTexture = Setting.playerPhoto;
            }
            else
            {
                WWW wwwPhoto = new WWW(Setting.avatar_url);
                StartCoroutine(DownloadProfilePicture(wwwPhoto));
            }
        }
        else
        {
            Setting.playerPhoto = Resources.Load("Texture/siyah/" + (Setting.currentSkin + 1) + "s") as Texture;
            playerPhoto.mainTexture = Setting.playerPhoto;
            playerPhotoTexture.mainTexture = Setting.playerPhoto;
        }
    }

    /// <summary>
    /// Sets the downloaded flag only when the download worked and returned a texture. Otherwise the
    /// current flag stays.
    /// </summary>
    IEnumerator WaitFlag(WWW wwwFlag)
    {
        yield return wwwFlag;

        if (wwwFlag.error == null)
        {
            if (wwwFlag.texture != null)
            {
                multiMenu.playerProfile.transform.Find("Flag").GetComponent<UITexture>().mainTexture = wwwFlag.texture;
                Setting.playerFlag = wwwFlag.texture;
            }
        }
    }

    /// <summary>
    /// A failed avatar download falls back to the same skin-based image, so the photo is never left
    /// empty.
    /// </summary>
    IEnumerator DownloadProfilePicture(WWW www)
    {
        yield return www;

        if (www.error == null)
        {
            Setting.playerPhoto = www.texture;
            playerPhoto.mainTexture = Setting.playerPhoto;
            playerPhotoTexture.mainTexture = Setting.playerPhoto;
        }
        else
        {
            Setting.playerPhoto = Resources.Load("Texture/siyah/" + (Setting.currentSkin + 1) + "s") as Texture;
            playerPhoto.mainTexture = Setting.playerPhoto;
            playerPhotoTexture.mainTexture = Setting.playerPhoto;
        }
    }

    IEnumerator DownloadQuitGameImage(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            quitImage.mainTexture = www.texture;
        }
    }

    /// <summary>
    /// A failed download stores null in Setting.EndGameAdImage, so code that reads it can check
    /// whether the ad image is ready.
    /// </summary>
    IEnumerator DownloadEndGameAd(WWW www)
    {
        yield return www;
        if (www.error == null)
        {
            Setting.EndGameAdImage = www.texture;
        }
        else
        {
            Setting.EndGameAdImage = null;
        }
    }

    /// <summary>
    /// Turns off the menu camera, switches to the loading page and starts the async load. From then
    /// on, Update drives the progress bar from `loaded`.
    /// </summary>
    public void LoadLevel(string newLevel)
    {
        loadLevel = newLevel;
        menuCamera.enabled = false;
        ChangePage(MenuPages.Loading);
        loaded = Application.LoadLevelAsync(loadLevel);
    }

    /// <summary>
    /// Each call first hides the shared panels and sets audio levels: the Store lowers the music
    /// and raises the ambiance, and every other page does the reverse. Then the branch for the
    /// requested page turns its own parts back on.
    /// </summary>
    public void ChangePage(MenuPages newPage)
    {
        homePage.SetActive(false);
        gameModes.SetActive(false);
        storeScript.Reset();
        storePage.SetActive(false);
        storeButtons.SetActive(false);
        loading.SetActive(false);
        backButton.SetActive(false);
        background.SetActive(false);
        infoWaiting.SetActive(false);

        if (newPage == MenuPages.Store)
        {
            soundManager.PlayMusic(0.1f);
            soundManager.PlayAmbiance(0.75f);
        }
        else
        {
            soundManager.PlayMusic(1f);
            soundManager.PlayAmbiance(0.1f);
        }

        if (newPage == MenuPages.Home)
        {
            background.SetActive(true);
            Setting.multiMode = false;
            menuFooter.Show(newPage);
            homePage.SetActive(true);
            gotoModes = false;
        }

        // The modes page is built inside the SinglePlayer coroutine. It is started by name so
        // BtnBack can stop it with StopCoroutine("SinglePlayer").
        if (newPage == MenuPages.GameModes)
        {
            if (currentPage == MenuPages.Home)
            {
                gotoModes = false;
            }

            StartCoroutine("SinglePlayer");
        }

        if (newPage == MenuPages.MultiPlayer)
        {
            background.SetActive(true);
            backButton.SetActive(true);
            multiMenu.OpenRooms();
        }

        // Tournament mode hides the header and joins tournament 0 through the multiplayer object,
        // so it needs a connected multiPlayer.
        if (newPage == MenuPages.Tournament)
        {
            background.SetActive(true);
            backButton.SetActive(true);
            multiPlayer.EnterTournament(0);
            TournamentUI.Show();
            header.SetActive(false);
            menuFooter.Show(MenuPages.Tournament);
        }


        if (newPage == MenuPages.Setting)
        {
            settingPage.animation.Play("popup_open");
            menuFooter.Show(newPage);
        }

        // Opening the Store from Home sets gotoModes, which BtnBack and BtnGameModes use later.
        // All five cosmetics are applied so the preview shows the current choices.
        if (newPage == MenuPages.Store)
        {
            if (currentPage == MenuPages.Home)
            {
                gotoModes = true;
            }

            backButton.SetActive(true);
            storePage.SetActive(true);
            background.SetActive(false);

            if (Setting.currentMode != GameModes.None)
            {
                gameModeLabel.text = Localization.Get(Setting.currentMode.ToString());
            }
            else
            {
                gameModeLabel.text = string.Empty;
            }

            storeScript.ChangeStadium(true);
            storeScript.ChangeBall(true);
            storeScript.ChangeSkin(true);
            storeScript.ChangeJersey(true);
            storeScript.ChangeCrampon(true);

            if (newPage == MenuPages.Store)
            {
                storeButtons.SetActive(true);
                menuFooter.Show(newPage);
                storeScript.ChangeView(StoreViews.Store);
            }
        }

        if (newPage == MenuPages.Achievement)
        {
            menuFooter.Show(newPage);
            missions.animation.Play("popup_open");
        }

        if (newPage == MenuPages.Replays)
        {
            backButton.SetActive(true);

        }

        if (newPage == MenuPages.TopList)
        {
            backButton.SetActive(true);
            toplistPage.SetActive(true);
        }

        if (newPage == MenuPages.Loading)
        {
            playerMenu.SetActive(false);
            loading.SetActive(true);
            menuFooter.Show(newPage);
        }

        // Page changes beep, except for the first page and changes made while in multiplayer mode.
        if (currentPage != MenuPages.None && !Setting.multiMode)
        {
            soundManager.PlayOneShot(soundManager.beepSound);
        }

        if (currentPage == MenuPages.Home && newPage == MenuPages.GameModes)
        {
            return;
        }

        currentPage = newPage;
    }

    public void CloseMissions()
    {
        missions.animation.Play("popup_close");
        ChangePage(MenuPages.Home);
    }

    /// <summary>
    /// Unlocks the purchased modes and shows the page at once. It then blocks back and settings for
    /// 0.1 s, fills the tournament level, and hides the stadium and container while moving the
    /// player and ball to their menu spots.
    /// </summary>
    public IEnumerator SinglePlayer()
    {
        singleButtonPressed = true;

        currentPage = MenuPages.GameModes;
        menuFooter.Show(MenuPages.GameModes);

        // A value of 1 in practice_mode or dribbling_mode means the mode was bought, so its lock
        // icons are removed.
        if (UserPrefs.GetInt("practice_mode", 0) == 1)
        {
            gameModes.transform.Find("Practice/Lock").gameObject.SetActive(false);
            gameModes.transform.Find("Practice/Sprite").gameObject.SetActive(false);
        }
        if (UserPrefs.GetInt("dribbling_mode", 0) == 1)
        {
            gameModes.transform.Find("Dribbling/Lock").gameObject.SetActive(false);
            gameModes.transform.Find("Dribbling/Sprite").gameObject.SetActive(false);
        }

        backButton.SetActive(true);
        gameModes.SetActive(true);
        background.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        singleButtonPressed = false;

        if (UserPrefs.GetInt("TournamentLevel", 0) > 0)
        {
            tournamentLevel.text = UserPrefs.GetInt("TournamentLevel", 0).ToString();
        }
        else
        {
            tournamentLevel.text = string.Empty;
        }

        ball.animation.enabled = false;
        stadium.SetActive(false);
        container.SetActive(false);
        // The same positions are used in Login, so the player and ball stand in the same spots on
        // both pages.
        player.transform.position = new Vector3(1.654424f, 0.0125f, 0.4757463f);
        ball.transform.position = new Vector3(0.8584835f, 0.6570168f, 0.4740155f);
    }

    /// <summary>
    /// Returns true as soon as any stadium, jersey or ball item has opened set to 1, and false when
    /// none has.
    /// </summary>
    bool StoreNews()
    {
        foreach (StoreItem item in Setting.storeStadium)
        {
            if (item.opened == 1)
            {
                return true;
            }
        }
        foreach (StoreItem item in Setting.storeJersey)
        {
            if (item.opened == 1)
            {
                return true;
            }
        }

        foreach (StoreItem item in Setting.storeBall)
        {
            if (item.opened == 1)
            {
                return true;
            }
        }

        return false;
    }

    void RefreshLang()
    {
        Localization.language = UserPrefs.GetString("Language", "English");
        // The mission texts are rebuilt in the newly chosen language 0.25 s later.
        Invoke("FillMissions", 0.25f);
    }

    /// <summary>
    /// Sound is on unless SoundOn is saved as 0. The On/Off icons and the volume are set together
    /// so they always agree.
    /// </summary>
    void OnSoundChange()
    {
        int soundOn = UserPrefs.GetInt("SoundOn", 1);
        if (soundOn == 1)
        {
            soundButton.transform.Find("On").gameObject.SetActive(true);
            soundButton.transform.Find("Off").gameObject.SetActive(false);
            soundManager.soundsVolume = 1f;
        }
        else
        {
            soundButton.transform.Find("Off").gameObject.SetActive(true);
            soundButton.transform.Find("On").gameObject.SetActive(false);
            soundManager.soundsVolume = 0f;
        }
    }

    void OnMusicChange()
    {
        int musicOn = UserPrefs.GetInt("MusicOn", 1);
        if (musicOn == 1)
        {
            musicButton.transform.Find("On").gameObject.SetActive(true);
            musicButton.transform.Find("Off").gameObject.SetActive(false);
            soundManager.musicVolume = 1f;
        }
        else
        {
            musicButton.transform.Find("Off").gameObject.SetActive(true);
            musicButton.transform.Find("On").gameObject.SetActive(false);
            soundManager.musicVolume = 0f;
        }
    }

    public void ToggleSound()
    {
        // Flips the saved flag between 1 and 0, then applies it to the icons and the volume.
        int soundOn = UserPrefs.GetInt("SoundOn", 1) == 1 ? 0 : 1;
        UserPrefs.SetInt("SoundOn", soundOn);
        OnSoundChange();
    }

    public void ToggleMusic()
    {
        int musicOn = UserPrefs.GetInt("MusicOn", 1) == 1 ? 0 : 1;
        UserPrefs.SetInt("MusicOn", musicOn);
        OnMusicChange();
    }

    public void ToggleLang()
    {
        UserPrefs.SetString("Language", UIPopupList.current.value);
        RefreshLang();
    }

    /// <summary>
    /// Nothing is erased until the player confirms.
    /// </summary>
    public void BtnReset()
    {
        MessageBox.Show(Localization.Get("ResetConfirm"), MessageBoxType.YesNo, AlertType.Warning);

        MessageBox.messageOk += WaitForReset;

    }

    /// <summary>
    /// Deletes every saved preference and clears isInit, then reloads the current scene. Awake then
    /// runs the one-time setup again with fresh data.
    /// </summary>
    void WaitForReset()
    {
        MessageBox.Dismiss();

        PlayerPrefs.DeleteAll();
        Setting.isInit = false;
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Asks the server to reset this player. The reply is handled by WaitForUserInfo, as with a
    /// normal profile request.
    /// </summary>
    void ResetAllData()
    {
        WWWForm form = new WWWForm();
        form.AddField("secure_code", Security.Md5Sum("SECURE_CODE_SALT" + Setting.playerId));

        form.AddField("player_id", Setting.playerId);
        form.AddField("cmd", "reset");
        WWW www = new WWW("http://fs2.solnozo.example/userNew.php", form);
        StartCoroutine(WaitForUserInfo(www));


    }

    /// <summary>
    /// Back is ignored while the modes page is being set up and while a scene loads. Otherwise it
    /// handles the first match in this order: an open message box, the quit screen, the sales
    /// window, the ticket window, the purchase dialog, and then page navigation. SinglePlayer is
    /// stopped so an unfinished modes setup does not finish after the player has left.
    /// </summary>
    public void BtnBack()
    {
        if (!singleButtonPressed)
        {
	    if (menuFooter.currentPage == MenuPages.Loading)
		return;

            StopCoroutine("SinglePlayer");

            if (MessageBox.messageType != MessageBoxType.None)
            {
                if (MessageBox.messageType != MessageBoxType.Wait)
                {
                    // A Wait box cannot be closed with back. One-button boxes are answered with
                    // their single button, and two-button boxes are dismissed.
                    if (MessageBox.messageType == MessageBoxType.OnlyOk)
                        MessageBox.Ok();
                    else if (MessageBox.messageType == MessageBoxType.OnlyCancel)
                        MessageBox.Cancel();
                    else
                        MessageBox.Dismiss();
                }
            }
            else if (quitScreen.isWindowOpen)
            {
                Application.Quit();
            }
            else if (salesWindowScript.isWindowOpen)
            {
                salesWindowScript.BtnCloseTicket();
            }
            else if (ticketScript.isWindowOpen)
            {
                ticketScript.BtnCloseTicket();
            }
            else if (purchaseScript.dialogState)          
            {
                purchaseScript.DialogClose();
            }
            else if (currentPage == MenuPages.Home)
            {
                // When a quit image was set up by the server, the quit screen opens. Otherwise a
                // plain yes/no box asks before quitting.
                if (Setting.quitGameUrl != string.Empty)
                {
                    quitScreen.BtnOpen();
                }
                else
                {
                    MessageBox.Show("EConfirm", MessageBoxType.YesNo, AlertType.Question);
                    MessageBox.messageOk += () =>
                    {
                        Application.Quit();
                    };
                }
            }
            else if (currentPage == MenuPages.Store)
            {
                // Inside the Store, back first leaves any sub-view. Only from the main store view
                // does it leave the page, to Home or to the modes page depending on gotoModes.
                if (storeScript.currentView != StoreViews.Store)
                {
                    storeScript.GotoBack();
                }
                else if (gotoModes)
                {
                    ChangePage(MenuPages.Home);
                }
                else
                {
                    ChangePage(MenuPages.GameModes);
                }
            }
            else if (currentPage == MenuPages.Achievement)
            {
                missions.animation.Play("popup_close");
                ChangePage(MenuPages.Home);
            }
            else if (currentPage == MenuPages.TopList)
            {
                toplistScript.StopAllCoroutines();
                ChangePage(MenuPages.Home);
            }
            else if (currentPage == MenuPages.GameModes)
            {
                if (gotoModes)
                {
                    ChangePage(MenuPages.Store);
                }
                else
                {
                    ChangePage(MenuPages.Home);
                }
            }
            else if (currentPage == MenuPages.Setting)
            {
                settingPage.animation.Play("popup_close");
                ChangePage(MenuPages.Home);
            }
            else if (Setting.multiMode)
            {
                // In a tournament, back acts only while the tournament UI is open: it closes the
                // UI, leaves the tournament and returns to the store.
                if (connectForTournament)
                {
                    if (TournamentUI.isTournamentOpen)
                    {
                        TournamentUI.Hide();
                        multiPlayer.ExitTournament();
                        header.SetActive(true);
                        ChangePage(MenuPages.Store);
                    }
                }
                else
                {
                    // From the room-level, friends or history menus, back closes multiplayer and
                    // returns to the store. From search, it goes back to the room list and cancels
                    // the search.
                    if (multiMenu.currentMenu == MultiPlayerMenu.CurrentMenu.none || multiMenu.currentMenu == MultiPlayerMenu.CurrentMenu.friends || multiMenu.currentMenu == MultiPlayerMenu.CurrentMenu.history)
                    {
                        multiMenu.CloseAllMulti();
                        ChangePage(MenuPages.Store);
                    }
                    else if (multiMenu.currentMenu == MultiPlayerMenu.CurrentMenu.search)
                    {
                        multiMenu.OpenRooms();
                        multiPlayer.Escape();
                    }
                }
            }
        }
    }

    /// <summary>
    /// In multiplayer mode, play opens either the tournament or the room list after applying the
    /// chosen cosmetics. In single player, play needs a chosen mode and otherwise opens the modes
    /// page.
    /// </summary>
    public void BtnPlay()
    {
        if (Setting.multiMode)
        {
            if (connectForTournament)
            {
                storeScript.ChangeStadium(true);
                storeScript.ChangeJersey(true);
                storeScript.ChangeBall(true);
                storeScript.ChangeCrampon(true);
                ChangePage(MenuPages.Tournament);
            }
            else
            {
                ChangePage(MenuPages.MultiPlayer);
                storeScript.ChangeStadium(true);
                storeScript.ChangeJersey(true);
                storeScript.ChangeBall(true);
                storeScript.ChangeCrampon(true);
                multiPlayer.GetRoomList();
            }
        }
        else
        {
            if (Setting.currentMode == GameModes.None)
            {
                ChangePage(MenuPages.GameModes);
            }
            else
            {
                Setting.replayMode = false;
                Setting.multiMode = false;
                storeScript.ChangeStadium(true);
                storeScript.ChangeJersey(true);
                storeScript.ChangeBall(true);
                storeScript.ChangeCrampon(true);
                Setting.directMission = false;
                Setting.directMissionID = -1;
                LoadLevel("Game");
            }
        }
    }

    /// <summary>
    /// Starts the game with no mode and Tutorial set to 0.
    /// </summary>
    public void TutorialPlay()
    {
        Setting.replayMode = false;
        Setting.multiMode = false;
        Setting.currentMode = GameModes.None;
        Setting.directMission = false;
        Setting.directMissionID = -1;
        UserPrefs.SetInt("Tutorial", 0);
        soundManager.PlayOneShot(soundManager.beepSound);
        LoadLevel("Game");
    }

    public void BtnSingle()
    {
        // A Tutorial value of 0 means the player has not yet been asked. Declining saves 1, so the
        // prompt does not show again.
        if (UserPrefs.GetInt("Tutorial", 0) == 0) {
			MessageBox.Show("TConfirm", MessageBoxType.YesNo, AlertType.Question);

			MessageBox.messageOk += TutorialPlay;


			MessageBox.messageCancel += () => {
				UserPrefs.SetInt("Tutorial", 1);
				ChangePage(MenuPages.GameModes);
			};

        } else {
            ChangePage(MenuPages.GameModes);
        }
    }

    public void BtnMulti()
    {
        connectForTournament = false;
        // Both multiplayer buttons share Connect. Only connectForTournament differs, and it
        // decides where BtnPlay and BtnBack go afterwards.
        Connect(true);
    }

    public void BtnTournament()
    {
        connectForTournament = true;
        Connect(true);
    }

    public void BtnAchievement()
    {
        ChangePage(MenuPages.Achievement);
    }

    public void BtnTopList()
    {
    }

    void BtnStore()
    {
        ChangePage(MenuPages.Store);
    }

    public void BtnSetting()
    {
        if (!singleButtonPressed)
        {
            ChangePage(MenuPages.Setting);
        }
    }

    void BtnReplay()
    {
        ChangePage(MenuPages.Replays);
    }

    void BtnRate()
    {
        GameObject.Find("Purchase").GetComponent<PurchaseScript>().BtnRate();
    }

    void ReturnRate()
    {
    }

    public void btnShowAchievements()
    {
    }

    void BtnHelp()
    {
        MessageBox.Show("HConfirm", MessageBoxType.YesNo, AlertType.Question);

        MessageBox.messageOk += TutorialPlay;
    }

    public void BtnGetCoins()
    {
        soundManager.PlayOneShot(soundManager.beepSound);
        purchaseScript.DialogOpen();
    }

    /// <summary>
    /// Finds or creates the MultiPlayer object and links it to this menu in both directions,
    /// clearing its list flags. If a connection starts, a cancelable wait box shows and ReConnect
    /// is scheduled for 10 s later. ReConnect disconnects and calls Connect again, so the retry
    /// repeats every 10 s until Login or the cancel button stops it. An already-open connection
    /// goes straight to Login.
    /// </summary>
    void Connect(bool state)
    {
        if (state)
        {
            GameObject go = GameObject.Find("MultiPlayer");
            if (go == null)
            {
                go = Instantiate(Resources.Load("MultiPlayer")) as GameObject;
                go.name = "MultiPlayer";
            }
            multiPlayer = go.GetComponent<MultiPlayer>();
            multiPlayer.menuScript = GetComponent<MenuScript>();
            multiPlayer.roomPanel = roomPanel;
            multiPlayer.roomItem = roomItem;
            multiPlayer.friendPanel = friendPanel;
            multiPlayer.friendItem = friendItem;
            multiPlayer.roomsListed = false;
            multiPlayer.friendsListed = false;

            multiMenu.multiPlayer = multiPlayer;
            multiPlayer.multiMenu = multiMenu;

            if (multiPlayer.Connection == null || (multiPlayer.Connection != null && !multiPlayer.Connection.isConnected()))
            {
                if (multiPlayer.Connect())
                {
                    MessageBox.Show("MPWaitForLogin", MessageBoxType.OnlyCancel, AlertType.Info);

                    MessageBox.messageCancel += () =>
                    {
                        CancelInvoke("ReConnect");
                        multiPlayer.Disconnect();
                    };

                    Invoke("ReConnect", 10);
                }
                else
                {
                    multiPlayer.Disconnect();
                    MessageBox.Show("MPConnError", MessageBoxType.OnlyOk, AlertType.Warning);
                }
            }
            else
            {
                Login();
            }
        }
        else
        {
            Setting.multiMode = false;
            multiPlayer.Disconnect();
        }
    }

    void ReConnect()
    {
        MessageBox.DismissAll();
        multiPlayer.Disconnect();
        Connect(true);
    }

    /// <summary>
    /// Stops the pending retry and closes the wait box. It then opens the Store with multiMode set,
    /// so BtnPlay and BtnBack follow their multiplayer paths.
    /// </summary>
    public void Login()
    {
        CancelInvoke("ReConnect");
        MessageBox.DismissAll();
        ChangePage(MenuPages.Store);
        stadium.SetActive(false);
        container.SetActive(false);
        Setting.multiMode = true;
        ball.animation.enabled = false;
        player.transform.position = new Vector3(1.654424f, 0.0125f, 0.4757463f);
        ball.transform.position = new Vector3(0.8584835f, 0.6570168f, 0.4740155f);
    }

    public void ServerMessage(string message)
    {
        if (message != string.Empty)
        {
            MessageBox.Show(message, MessageBoxType.OnlyOk, AlertType.Info);
        }
    }

    /// <summary>
    /// On a lost connection, the connection is closed, the multiplayer and tournament screens are
    /// hidden, and the menu returns Home before the notice is shown.
    /// </summary>
    public void ConError()
    {
        MessageBox.DismissAll();

        multiPlayer.Disconnect();
        Setting.multiMode = true;
        multiMenu.HideAll();
        TournamentUI.Hide();
        ChangePage(MenuPages.Home);
        MessageBox.Show("MPConnClosed", MessageBoxType.OnlyOk, AlertType.Warning);
    }

    /// <summary>
    /// An empty server message is replaced by the generic MPError text, so the player always sees a
    /// reason.
    /// </summary>
    public void MPError(string message)
    {
        Setting.multiMode = true;
        ChangePage(MenuPages.Home);
        multiMenu.HideAll();
        multiPlayer.Disconnect();
        if (message != string.Empty)
        {
            MessageBox.Show(message, MessageBoxType.OnlyOk, AlertType.Warning);
        }
        else
        {
            MessageBox.Show("MPError", MessageBoxType.OnlyOk, AlertType.Warning);
        }
    }

    /// <summary>
    /// Closes the connection and offers to open the store listing, which happens only on
    /// confirmation.
    /// </summary>
    public void MPUpdate()
    {
        ChangePage(MenuPages.Home);
        multiPlayer.Disconnect();
        MessageBox.Show("MPUpdate", MessageBoxType.YesNo, AlertType.Warning);

        MessageBox.messageOk += () =>
        {
            Application.OpenURL("market://details?id=net.solnozo.flickshootusa");
        };

    }

    /// <summary>
    /// The mode comes from the button name, which must match the GameModes enum name. A name that
    /// matches nothing leaves the current mode unchanged. Dribbling and Practice open their
    /// purchase and stop here while they are still locked.
    /// </summary>
    public void BtnGameModes(GameObject button)
    {

        if (button.name == GameModes.Challange.ToString())
        {
            Setting.currentMode = GameModes.Challange;
        }
        else if (button.name == GameModes.Arcade.ToString())
        {
            Setting.currentMode = GameModes.Arcade;
        }
        else if (button.name == GameModes.TimeAttack.ToString())
        {
            Setting.currentMode = GameModes.TimeAttack;
        }
        else if (button.name == GameModes.NotMiss.ToString())
        {
            Setting.currentMode = GameModes.NotMiss;
        }
        else if (button.name == GameModes.Dribbling.ToString())
        {
            if (UserPrefs.GetInt("dribbling_mode", 0) == 0)
            {
                purchaseScript.BuyDribblingMode();
                return;
            }
            Setting.currentMode = GameModes.Dribbling;
        }
        else if (button.name == GameModes.Practice.ToString())
        {
            if (UserPrefs.GetInt("practice_mode", 0) == 0)
            {
                purchaseScript.BuyPracticeMode();
                return;
            }
            Setting.currentMode = GameModes.Practice;
        }

        // With gotoModes set, the store has already been visited, so play starts at once.
        // Otherwise the Store opens to set up the game, but only if a mode has been chosen.
        if (gotoModes)
        {
            BtnPlay();
        }
        else
        {
            if (Setting.currentMode != GameModes.None)
            {
                ChangePage(MenuPages.Store);
            }
        }
    }

    void OnGUI()
    {
    }

}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved state and the run's shared flags. Counters, flags and the chosen outfit read
/// and write UserPrefs directly, so every change is saved at once. The catalogues and missions are
/// loaded by Init once a launch and written by SaveData.
/// </summary>
public static class Setting
{
	public static bool isInit;

	public static int lastCoins { get { return UserPrefs.GetInt("Coins", 0); } set { UserPrefs.SetInt("Coins", value); } }
	public static int playerTicket { get { return UserPrefs.GetInt("Tickets", 0); } set { UserPrefs.SetInt("Tickets", value); } }
	public static int playerXP { get { return UserPrefs.GetInt("XP", 0); } set { UserPrefs.SetInt("XP", value); } }
	// A float in the prefs, as MenuScript writes it.
	public static int playerRank { get { return (int)UserPrefs.GetFloat("PlayerRank", 1); } set { UserPrefs.SetFloat("PlayerRank", value); } }
	public static int currentBall { get { return UserPrefs.GetInt("Ball", 0); } set { UserPrefs.SetInt("Ball", value); } }
	public static int currentJersey { get { return UserPrefs.GetInt("Jersey", 0); } set { UserPrefs.SetInt("Jersey", value); } }
	public static int currentCrampon { get { return UserPrefs.GetInt("Crampon", 0); } set { UserPrefs.SetInt("Crampon", value); } }
	public static int currentSkin { get { return UserPrefs.GetInt("Skin", 0); } set { UserPrefs.SetInt("Skin", value); } }
	public static int loginBonusFacebook { get { return UserPrefs.GetInt("LoginBonusFacebook", 0); } set { UserPrefs.SetInt("LoginBonusFacebook", value); } }
	public static int loginBonusGoogle { get { return UserPrefs.GetInt("LoginBonusGoogle", 0); } set { UserPrefs.SetInt("LoginBonusGoogle", value); } }
	public static int bonusPlayCount { get { return UserPrefs.GetInt("BonusPlayCount", 0); } set { UserPrefs.SetInt("BonusPlayCount", value); } }
	public static SalePackage currentSalePackage { get { return (SalePackage)UserPrefs.GetInt("currentSalePackage", 0); } set { UserPrefs.SetInt("currentSalePackage", (int)value); } }
	public static int salePackageEndTime { get { return UserPrefs.GetInt("salePackageEndTime", 0); } set { UserPrefs.SetInt("salePackageEndTime", value); } }

	// Loaded by Init; the callers save name and id. A replay sets currentStadium for its playback,
	// so it is not written back.
	public static string playerName, playerId, playerFB, avatar_url, country;
	public static Texture playerPhoto, playerFlag;
	public static int currentStadium;
	public static GameModes currentMode;
	public static MenuPages currentPage;
	public static GameBonus currentBonus;

	public static StoreItem[] storeBall, storeJersey, storeCrampon, storeSkin, storeStadium;

	public static MissionListItem[] activeMissions;
	public static int missionIndex, levelCycle;

	// The run's flags.
	public static bool gameEnded, gamePaused, shootEnded, multiMode, replayMode, directMission, menuFromMission, updateMessageShown;
	public static int replayNo, directMissionID;
	public static bool IAPReady;
	public static Dictionary<string, string> iapPrices = new Dictionary<string, string>();

	// From the game server.
	public static int is_admob_enabled, admob_show_frequency, firstPushTime, secondPushTime;
	public static bool isEndGameAdEnabled;
	public static Texture EndGameAdImage;
	public static string EndGameAdImageUrl, EndGameAdTargetUrl, quitGameUrl, admob_android_inter_ad, admob_ios_inter_ad;

	public static void Init()
	{
		isInit = true;
		playerName = UserPrefs.GetString("PlayerName", "Player");
		playerId = UserPrefs.GetString("PlayerId", "");
		// A launch, or a reset, starts the run's flags and the server's settings afresh.
		playerFB = avatar_url = country = EndGameAdImageUrl = EndGameAdTargetUrl = quitGameUrl = admob_android_inter_ad = admob_ios_inter_ad = "";
		playerPhoto = playerFlag = EndGameAdImage = null;
		currentStadium = UserPrefs.GetInt("Stadium", 0);
		currentMode = GameModes.None;
		currentPage = MenuPages.Home;
		gameEnded = gamePaused = shootEnded = multiMode = replayMode = directMission = menuFromMission = updateMessageShown = isEndGameAdEnabled = false;
		directMissionID = -1;

		storeBall = Load("Ball", "Texture/balls/ball_", 27);
		storeJersey = Load("Jersey", "Texture/jerseys/jersey_", 20);
		storeCrampon = Load("Crampon", "Texture/crampons/crampon_", 7);
		storeSkin = Load("Skin", "Texture/skins/skin_", 4);
		storeStadium = Load("Stadium", "Texture/stadiums/stadium_", 4);

		missionIndex = UserPrefs.GetInt("MissionIndex", 0);
		levelCycle = UserPrefs.GetInt("LevelCycle", 1);
		CopyMissions();
		for (int i = 0; i < 5; i++)
		{
			activeMissions[i].hasDone = UserPrefs.GetInt("Mission" + i + "_Done", 0);
			activeMissions[i].hasRewardGiven = UserPrefs.GetInt("Mission" + i + "_Reward", 0);
		}

		// GameGui offers the trial ball in the first game of a launch and clears this.
		PlayerPrefs.SetInt("Firstgame", 1);
		Debug.Log("Setting.Init: mission " + (missionIndex + 1) + " cycle " + levelCycle);
	}

	// Item 0 of each catalogue is owned from the start.
	static StoreItem[] Load(string name, string texture, int count)
	{
		StoreItem[] items = new StoreItem[count];
		for (int i = 0; i < count; i++)
			items[i] = new StoreItem() { opened = UserPrefs.GetInt(name + i + "_Open", i == 0 ? 1 : 0), texture = texture + i };
		return items;
	}

	static void Save(string name, StoreItem[] items)
	{
		for (int i = 0; i < items.Length; i++)
			UserPrefs.SetInt(name + i + "_Open", items[i].opened);
	}

	public static void SaveData()
	{
		Save("Ball", storeBall);
		Save("Jersey", storeJersey);
		Save("Crampon", storeCrampon);
		Save("Skin", storeSkin);
		Save("Stadium", storeStadium);
		UserPrefs.SetInt("MissionIndex", missionIndex);
		UserPrefs.SetInt("LevelCycle", levelCycle);
		for (int i = 0; i < 5; i++)
		{
			UserPrefs.SetInt("Mission" + i + "_Done", activeMissions[i].hasDone);
			UserPrefs.SetInt("Mission" + i + "_Reward", activeMissions[i].hasRewardGiven);
		}
	}

	// Five copies from missionIndex on, so progress never edits the shared catalogue.
	static void CopyMissions()
	{
		activeMissions = new MissionListItem[5];
		for (int i = 0; i < 5; i++)
		{
			MissionListItem m = Mission.MissionList[(missionIndex + i) % Mission.MissionList.Length];
			activeMissions[i] = new MissionListItem() { mission = m.mission, number1 = m.number1, number2 = m.number2, mode = m.mode };
		}
	}

	public static void GetNewForCompleteds()
	{
		missionIndex += 5;
		if (missionIndex >= Mission.MissionList.Length)
		{
			missionIndex -= Mission.MissionList.Length;
			levelCycle++;
		}
		CopyMissions();
		SaveData();
	}

	public static void CompleteMission(int i)
	{
		activeMissions[i].hasDone = 1;
		SaveData();
		Debug.Log("Mission done: " + GetMissionText(i));
	}

	public static string GetMissionText(int i)
	{
		MissionListItem m = activeMissions[i];
		string n2 = m.number2.ToString();
		return Localization.Get(m.mission.text).Replace("[MODE]", Localization.Get(m.mode.ToString())).Replace("[X]", m.number1.ToString())
			.Replace("[GK]", n2).Replace("[MT]", n2).Replace("[R]", n2);
	}

	public static void UnlockAchievement(int n)
	{
		UserPrefs.SetInt("Achievement" + n, 1);
		Debug.Log("Achievement unlocked: " + n);
	}

	public static void HideAdMob()
	{
		Adunion4Unity.Instance.CloseBanner();
	}
}

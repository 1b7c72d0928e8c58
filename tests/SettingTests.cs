// Saved progress and the missions page: Setting, UserPrefs and Security through the menu.
using UnityEngine;
using Xunit;

public class SettingTests
{
	/// <summary>
	/// The menu is looked up on every call because a restart replaces the scene objects.
	/// </summary>
	static MenuScript Menu()
	{
		return Engine.Find("Menu").GetComponent<MenuScript>();
	}

	/// <summary>
	/// Rows are numbered from 1: Item-n shows activeMissions[n - 1].
	/// </summary>
	static Transform Item(int n)
	{
		return Menu().missions.transform.Find("Scroll View/UIGrid/Item-" + n);
	}

	// The host's tap on a mission's skip or reward button.
	static void Tap(int n)
	{
		// The same button pays the reward for a completed mission and asks to skip an open one.
		TestGame.Run("send Menu SkipOrReward @Missions/Scroll View/UIGrid/Item-" + n);
	}

	[Fact]
	public void ProgressSurvivesRestart()
	{
		TestGame.Start();
		Setting.lastCoins += 900;
		Setting.playerTicket += 3;
		Setting.playerXP += 200;
		Setting.currentBall = 5;
		Setting.storeBall[5].opened = 1;
		Setting.CompleteMission(2);
		TestGame.Restart();
		MenuScript menu = Menu();
		Assert.Equal("900", menu.coinsLabel.text);
		Assert.Equal("3", menu.ticketsLabel.text);
		Assert.Equal(200, Setting.playerXP);
		Assert.Equal(5, Setting.currentBall);
		Assert.Equal(1, Setting.storeBall[5].opened);
		Assert.Equal(1, Setting.activeMissions[2].hasDone);
		// A launch leaves Firstgame set to 1 in the plain PlayerPrefs.
		Assert.Equal(1, PlayerPrefs.GetInt("Firstgame", 0));
	}

	[Fact]
	public void PlainOldEntryIsReadOnceAndMoved()
	{
		TestGame.Start();
		// An entry written only to the plain PlayerPrefs is read at launch, removed from there and
		// kept in UserPrefs.
		PlayerPrefs.SetInt("Tickets", 4);
		TestGame.Restart();
		Assert.Equal("4", Menu().ticketsLabel.text);
		Assert.False(PlayerPrefs.HasKey("Tickets"));
		Assert.True(UserPrefs.HasKey("Tickets"));
	}

	[Fact]
	public void PayingAndSkippingMoveFiguresAndAreSaved()
	{
		TestGame.Start();
		Setting.lastCoins = 1500;
		Setting.CompleteMission(0);
		// Mission 0 is complete, so tapping row 1 pays its reward: coins go from 1500 to 2500 and
		// XP to 200.
		Tap(1);
		Assert.Equal(2500, Setting.lastCoins);
		Assert.Equal(200, Setting.playerXP);
		// Row 2 is open, so the tap asks to skip it; Ok charges 1000, bringing coins back to 1500,
		// and XP rises to 400.
		Tap(2);
		MessageBox.Ok();
		Assert.Equal(1500, Setting.lastCoins);
		Assert.Equal(400, Setting.playerXP);
		// After the restart the skipped mission counts as both done and paid, and its row is
		// hidden.
		TestGame.Restart();
		Assert.Equal(1500, Setting.lastCoins);
		Assert.Equal(1, Setting.activeMissions[1].hasDone);
		Assert.Equal(1, Setting.activeMissions[1].hasRewardGiven);
		Assert.False(Item(2).gameObject.activeSelf);
	}

	[Fact]
	public void NextFiveComeNumberedOnWhenAllArePaid()
	{
		TestGame.Start();
		for (int i = 0; i < 5; i++)
			Setting.CompleteMission(i);
		// Paying all five moves missionIndex to 5 and fills the rows with fresh missions; the
		// first row's title ends in 6 and its skip button shows.
		for (int n = 1; n <= 5; n++)
			Tap(n);
		Assert.Equal(5, Setting.missionIndex);
		Assert.EndsWith(" 6", Item(1).Find("title").GetComponent<UILabel>().text);
		Assert.True(Item(1).Find("button-skip").gameObject.activeSelf);
		Assert.Equal(0, Setting.activeMissions[0].hasDone);
	}

	[Fact]
	public void MissionsWrapToTheNextCycleAsCopies()
	{
		TestGame.Start();
		// Starting five entries from the end, the next set wraps the index to 0 and sets
		// levelCycle to 2.
		Setting.missionIndex = Mission.MissionList.Length - 5;
		Setting.GetNewForCompleteds();
		Assert.Equal(0, Setting.missionIndex);
		Assert.Equal(2, Setting.levelCycle);
		// Completing active mission 0 leaves MissionList[0] untouched, so the active entries are
		// copies that still share the list's numbers.
		Setting.CompleteMission(0);
		Assert.Equal(0, Mission.MissionList[0].hasDone);
		Assert.Equal(Mission.MissionList[0].number1, Setting.activeMissions[0].number1);
	}

	[Fact]
	public void MissionTextFillsModeAndNumbers()
	{
		TestGame.Start();
		// The mode name in the text comes from Localization, so the expected string uses the same
		// lookup.
		Setting.missionIndex = 9;
		Setting.GetNewForCompleteds();
		// Entry 14: the goalkeeper template with number1 2, number2 1, in Time Attack.
		Assert.Equal("Score 2 goals against keeper 1 in " + Localization.Get("TimeAttack") + " mode", Setting.GetMissionText(0));
	}

	[Fact]
	public void DeleteKeyRemovesThePlainEntryToo()
	{
		TestGame.Start();
		UserPrefs.SetInt("Replay0_Level", 3);
		PlayerPrefs.SetInt("Replay0_Level", 2);
		// With the key in both stores, deleting it returns the default -1, so neither the
		// UserPrefs value nor the plain 2 is read back.
		UserPrefs.DeleteKey("Replay0_Level");
		Assert.Equal(-1, UserPrefs.GetInt("Replay0_Level", -1));
	}
}

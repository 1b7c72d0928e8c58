// The menu's jobs through the Menu scene as the host builds it: home and settings, modes, store, shop, tickets, replays.
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Looks the Menu object up again on every access, so it still points at the live component
	/// after TestGame.Restart has rebuilt the scene.
	/// </summary>
	static MenuScript Menu { get { return Engine.Find("Menu").GetComponent<MenuScript>(); } }
	static SoundManager Sound { get { return Engine.Find("SoundManager").GetComponent<SoundManager>(); } }
	static string Run(string c) { return TestGame.Run(c); }
	/// <summary>
	/// Reads the exact label text at a path; it is used where a check must match the whole value
	/// and not just a substring of the screen dump.
	/// </summary>
	static string Text(string path) { return Engine.Find(path).GetComponent<UILabel>().text; }

	[Fact]
	public void HomeSettingsBackAndReset()
	{
		// A fresh prefs folder gives the defaults checked below: name Player, rank 1, and zero
		// coins and tickets.
		TestGame.Start();
		string screen = Commands.Screen();
		Assert.Contains("Player/Name: Player", screen);
		Assert.Contains("Player/RankNo: 1", screen);
		Assert.Contains("Header/Coins: 0", screen);
		Assert.Contains("Header/Tickets: 0", screen);

		// Typing alone is followed by the menu's name-change message; the name Ann is expected
		// back after the restart further down.
		Run("type Player/Name Ann");
		Run("send Menu PlayerNameChanged");
		// Each toggle flips once from its default, so both sound and music end up off; the second
		// AudioSource on the SoundManager is expected to be silent right away.
		Run("send Menu ToggleSound");
		Run("send Menu ToggleMusic");
		Assert.Equal(0f, Sound.GetComponents<AudioSource>()[1].volume);
		Run("send Menu BtnGetCoins");
		Assert.Contains("sound beepSound 0", Engine.log);
		// XP and rank are written straight into Setting, and SaveData runs before the restart so
		// the new launch reads them from the same prefs folder.
		Setting.playerXP = 2500;
		Setting.playerRank = 3;
		Setting.SaveData();
		TestGame.Restart();
		// A second of engine time lets the relaunched menu finish building before the screen is
		// read.
		Run("wait 1");
		Assert.Contains("Player/Name: Ann", Commands.Screen());
		Assert.Contains("xpbar fill 0.50", Commands.Screen());
		Assert.Equal(0f, Sound.soundsVolume);
		Assert.Equal(0f, Sound.musicVolume);

		Run("send Menu BtnSetting");
		Assert.Equal(MenuPages.Setting, Menu.currentPage);
		Assert.Contains("Settings/Sound/Off: Sound off", Commands.Screen());
		// Back is delivered as a key-up followed by one frame; from Settings it returns to Home.
		Engine.KeyUp(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(MenuPages.Home, Menu.currentPage);
		// With the ticket window open, the same back key closes the window.
		Run("send Ticket BtnOpenTicket");
		Engine.KeyUp(KeyCode.Escape);
		Engine.Frame();
		Assert.False(Menu.ticketScript.isWindowOpen);

		// A question closed by back runs neither answer.
		Run("send Menu BtnSingle");
		// BtnSingle raises the tutorial question; back closes it, leaves no box type set and
		// leaves the Tutorial pref at 0.
		Engine.KeyUp(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(MessageBoxType.None, MessageBox.messageType);
		Assert.Equal(0, UserPrefs.GetInt("Tutorial", 0));

		// Coins, one ball and the mission list are moved off their defaults so the reset has
		// something to clear.
		Setting.lastCoins = 700;
		Setting.storeBall[2].opened = 1;
		Setting.GetNewForCompleteds();
		Run("send Menu BtnReset");
		// Reset first asks a YesNo question, and only the Ok answer goes on to clear the data.
		Assert.Equal(MessageBoxType.YesNo, MessageBox.messageType);
		Run("send MessageBox Ok");
		Run("wait 0.5");
		// After half a second the coins label, ball 2, the mission index and the sound volume are
		// all back to their defaults, with sound at 1 even though it was switched off earlier.
		Assert.Equal("0", Text("Header/Coins"));
		Assert.Equal(0, Setting.storeBall[2].opened);
		Assert.Equal(0, Setting.missionIndex);
		Assert.Equal(1f, Sound.soundsVolume);

		// Answering no to the quit screen leaves quitRequested false.
		Run("send QuitScreen QuitNo");
		Assert.False(Engine.quitRequested);
		// Back on Home raises the quit question instead, and Ok on that question sets
		// quitRequested.
		Engine.KeyUp(KeyCode.Escape);
		Engine.Frame();
		Assert.Contains("quit the game", Commands.Screen());
		Run("send MessageBox Ok");
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void MessageBoxAnswerRunsOnceAndMayShowTheNext()
	{
		TestGame.Start();
		int runs = 0;
		// Each handler is added after its own Show, and the second Show and handler are set up
		// from inside the first handler.
		MessageBox.Show("DailyGift", MessageBoxType.OnlyOk, AlertType.Info);
		MessageBox.messageOk += () =>
		{
			runs++;
			MessageBox.Show("FreeGift", MessageBoxType.OnlyOk, AlertType.Info);
			MessageBox.messageOk += () => runs += 10;
		};
		Run("send MessageBox Ok");
		// Only the first handler has run, and the box now shows the second question.
		Assert.Equal(1, runs);
		Assert.Contains("MessageBox/Popup/Label: Free gift", Commands.Screen());
		Run("send MessageBox Ok");
		Run("send MessageBox Ok");
		// 11 is 1 from the first handler plus 10 from the second; the third Ok comes with no box
		// open and runs neither handler again.
		Assert.Equal(11, runs);
		Assert.Equal(MessageBoxType.None, MessageBox.messageType);
		Assert.DoesNotContain("MessageBox/Popup", Commands.Screen());
	}

	[Fact]
	public void ModesTutorialQuestionLockedModesAndPlay()
	{
		TestGame.Start();
		Run("send Menu BtnSingle");
		Assert.Contains("MessageBox/Popup/Label: Would you like to play the tutorial", Commands.Screen());
		// Cancel declines the tutorial, and 0.2 seconds later the page is GameModes.
		Run("send MessageBox Cancel");
		Run("wait 0.2");
		Assert.Equal(MenuPages.GameModes, Menu.currentPage);
		// The @ part names the button object; the Arcade button opens the Store page with Arcade
		// as its mode.
		Run("send Menu BtnGameModes @GameModes/Arcade");
		Assert.Equal(MenuPages.Store, Menu.currentPage);
		Assert.Contains("Store/Mode: Arcade", Commands.Screen());

		Run("send Menu BtnBack");
		// Dribbling is locked, so a tap logs a purchase request and leaves the mode at Arcade,
		// while the dribbling_mode pref is set to 1.
		Run("send Menu BtnGameModes @GameModes/Dribbling");
		Assert.Contains("+++ PurchaseProduct :0", Engine.log);
		Assert.Equal(GameModes.Arcade, Setting.currentMode);
		Assert.Equal(1, UserPrefs.GetInt("dribbling_mode", 0));
		// 0.2 seconds later the lock icon on Dribbling is hidden.
		Run("wait 0.2");
		Assert.False(Engine.Find("GameModes/Dribbling/Lock").activeSelf);
		// A second tap on the now unlocked mode selects it.
		Run("send Menu BtnGameModes @GameModes/Dribbling");
		Assert.Equal(GameModes.Dribbling, Setting.currentMode);
		// Play loads the Game level within one second.
		Run("send Menu BtnPlay");
		Run("wait 1");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void StoreItemsBoughtAreOwnedChosenAndRestoredWithoutChoosing()
	{
		TestGame.Start();
		// Each purchase button takes the item index; after the restart every item is both owned
		// and current.
		Run("send Purchase BtnBall 7");
		Run("send Purchase BtnJersey 9");
		Run("send Purchase BtnCrampon 3");
		TestGame.Restart();
		Assert.Equal(1, Setting.storeBall[7].opened);
		// Jersey ownership is checked through its UserPrefs key rather than through a Setting
		// array.
		Assert.Equal(1, UserPrefs.GetInt("Jersey9_Open", 0));
		Assert.Equal(7, Setting.currentBall);
		Assert.Equal(9, Setting.currentJersey);
		Assert.Equal(3, Setting.currentCrampon);

		int coins = Setting.lastCoins;
		// Restoring ball12 opens ball 12 but keeps ball 7 chosen, mp100000 adds no coins, and
		// practice_subscription sets practice_mode.
		Run("send GoogleIABManager queryInventorySucceeded {\"purchases\":[{\"productId\":\"ball12\"},{\"productId\":\"mp100000\"},{\"productId\":\"practice_subscription\"}],\"skus\":[]}");
		Assert.Equal(1, Setting.storeBall[12].opened);
		Assert.Equal(7, Setting.currentBall);
		Assert.Equal(coins, Setting.lastCoins);
		Assert.Equal(1, UserPrefs.GetInt("practice_mode", 0));
	}

	[Fact]
	public void ShopFamiliesFreeCoinsAndPrices()
	{
		TestGame.Start();
		// Buying jersey 8 does not unlock the dribbling mode.
		Run("send Purchase BtnJersey 8");
		Assert.Equal(0, UserPrefs.GetInt("dribbling_mode", 0));
		Setting.currentSalePackage = SalePackage.StarterPack;
		// With StarterPack as the current sale, the mp250000 pack adds 250000 coins and also sets
		// no_ads.
		Run("send Purchase BuyPack @mp250000");
		Assert.Equal(250000, Setting.lastCoins);
		Assert.Equal(1, UserPrefs.GetInt("no_ads", 0));
		Run("send Purchase BuyTicket @ticket20");
		Assert.Equal(20, Setting.playerTicket);
		Run("send Purchase BtnCheapBall");
		Assert.Equal(26, Setting.currentBall);
		// The starter pack raises tickets from 20 to 30 and coins from 250000 to 350000, opens
		// ball 11, clears the sale package to None and leaves no box open.
		Run("send Purchase BtnStarterPack");
		Assert.Equal(30, Setting.playerTicket);
		Assert.Equal(350000, Setting.lastCoins);
		Assert.Equal(1, Setting.storeBall[11].opened);
		Assert.Equal(SalePackage.None, Setting.currentSalePackage);
		Assert.Equal(MessageBoxType.None, MessageBox.messageType);

		// The free button adds 5000, taking 350000 to 355000, and shows that amount in the reward
		// popup.
		Run("send Purchase ButtonFree");
		Run("wait 0.2");
		Assert.Equal(355000, Setting.lastCoins);
		Assert.Contains("RewardPopup/Panel/Text: +5000", Commands.Screen());

		// After billingSupported, the price labels for the coin pack and the ticket pack are
		// filled in.
		Run("send GoogleIABManager billingSupported");
		Run("wait 0.1");
		Assert.Equal("$1.99", Text("Purchase/BuyList/mp250000"));
		Assert.Equal("$0.99", Text("Ticket/Popup/ticket5"));
	}

	[Fact]
	public void UnpaidChargeOnWP8GrantsNothingAndClosesTheWaitBox()
	{
		TestGame.Start("WP8Player");
		// The wait box is logged while the unpaid charge runs; afterwards no coins have been
		// granted and the box type is back to None.
		Run("send Purchase BuyPack @mp100000");
		Run("wait 0.2");
		Assert.Contains("MessageBox Wait: Please wait...", Engine.log);
		Assert.Equal(0, Setting.lastCoins);
		Assert.Equal(MessageBoxType.None, MessageBox.messageType);
	}

	[Fact]
	public void TicketsPanelFreeTicketAndSaleCountdown()
	{
		TestGame.Start();
		// The bonus button shows TicketPanel; BuyOnclick then opens the ticket window and hides
		// that panel.
		Run("send Menu btnBonus");
		Assert.True(Engine.Find("TicketPanel").activeSelf);
		Run("send TicketPopupManager BuyOnclick");
		Assert.True(Menu.ticketScript.isWindowOpen);
		Assert.False(Engine.Find("TicketPanel").activeSelf);
		// The free ticket shows in the header after 0.2 seconds, and its popup is gone 1.3 seconds
		// after that.
		Run("send TicketPopupManager FreeticketOnclick");
		Run("wait 0.2");
		Assert.Contains("Header/Tickets: 1", Commands.Screen());
		Assert.True(Engine.Find("TicketPopup").activeSelf);
		Run("wait 1.3");
		Assert.False(Engine.Find("TicketPopup").activeSelf);

		Setting.currentSalePackage = SalePackage.CoinPack;
		// The end time is in Unix seconds, two seconds from now on the wall clock.
		Setting.salePackageEndTime = (int)System.DateTime.Now.Subtract(new System.DateTime(1970, 1, 1)).TotalSeconds + 2;
		TestGame.Restart();
		// Either 1 or 2 seconds is accepted because real time passes during the restart.
		Assert.Matches("ButtonSale/CoinPack/time-label: 00:00:0[12]", Commands.Screen());
		Assert.Matches("00:00:0[12]", Text("SalesWindow/CoinPack/time-label"));
		// A real sleep is needed because the end time is set from DateTime.Now, not from engine
		// time; the following 1.1 seconds of frames let the menu hide the sale button.
		System.Threading.Thread.Sleep(2100);
		Run("wait 1.1");
		Assert.False(Engine.Find("ButtonSale/CoinPack").activeSelf);
	}

	[Fact]
	public void ReplaysListAndDelete()
	{
		TestGame.Start();
		Run("send Replays Show");
		// With no ReplayCount saved, the list shows its empty label.
		Assert.Contains("Replays/List/Empty: No replays", Commands.Screen());
		// Replay names are keyed from 0, but the list numbers them from 1.
		UserPrefs.SetInt("ReplayCount", 2);
		UserPrefs.SetString("Replay0_Name", "Arcade 500");
		UserPrefs.SetString("Replay1_Name", "Challenge 80");
		Run("send Replays Show");
		string screen = Commands.Screen();
		Assert.Contains("1) Arcade 500", screen);
		Assert.Contains("2) Challenge 80", screen);
		Assert.DoesNotContain("No replays", screen);
		// Delete asks for confirmation; after Ok the list is empty and the first name key reads as
		// empty.
		Run("send Replays BtnDelete");
		Run("send MessageBox Ok");
		Run("wait 0.1");
		screen = Commands.Screen();
		Assert.Contains("No replays", screen);
		Assert.DoesNotContain("Arcade 500", screen);
		Assert.Equal("", UserPrefs.GetString("Replay0_Name", ""));
	}
}

// The match, tutorial, trial ball, bonus game, replays and a mission played, through the Game
// scene as the host builds it.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test resets through TestGame.Start and drives the scenes with text commands passed to
/// TestGame.Run (send, swipe, wait, collide, trigger), then checks the label dump from
/// Commands.Screen, the Setting statics, stored prefs and lines in Engine.log. Play and Shot bundle
/// the usual command runs, and Game looks up the live GameScript on every use, so it follows scene
/// reloads.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Arguments for the swipe command: Low scores when nothing is hit, Over misses and Corner
	/// scores, as the first test shows.
	/// </summary>
	const string Low = "240 100 240 350", Corner = "240 100 370 400", Over = "240 100 240 450";

	static string Run(string c)
	{
		return TestGame.Run(c);
	}

	static GameScript Game
	{
		// FindObjectOfType only looks at objects active in the hierarchy, so this is null while no
		// GameScript is active.
		get { return (GameScript)UnityEngine.Object.FindObjectOfType(typeof(GameScript)); }
	}

	static bool Active(string path)
	{
		return Engine.Find(path).activeInHierarchy;
	}

	// A game of that mode from the menu; the first game's trial offer is left out unless asked for.
	static void Play(string mode, bool trial = false)
	{
		if (!trial)
			PlayerPrefs.SetInt("Firstgame", 0);
		Run("send Menu BtnGameModes @GameModes/" + mode);
		Run("send Menu BtnPlay");
		Run("wait 3");
	}

	// A swipe, maybe a hit on the way; the shot's message once the next one may start.
	static string Shot(string swipe, string hit = null)
	{
		Run("swipe " + swipe);
		Run("wait 0.3");
		if (hit != null)
			Run("collide GameBoard/Ball " + hit + " 20");
		Run("wait 3");
		return Game.messageLabel.text;
	}

	[Fact]
	public void ArcadeShotsEndTheirWayAndGameOverPays()
	{
		TestGame.Start();
		Play("Arcade");
		Assert.Equal(Localization.Get("Goal"), Shot(Low));
		Assert.Equal(Localization.Get("Save"), Shot(Low, "GK"));
		Assert.Equal(Localization.Get("Goal"), Shot(Low, "direk_collider"));
		Assert.Equal(Localization.Get("Wall"), Shot(Low, "WP"));
		Assert.Equal(Localization.Get("Miss"), Shot(Over));
		Assert.Equal(Localization.Get("Goal"), Shot(Corner));
		// After six shots Info reads 4, and the four Over shots below are what end the game, so
		// Info counts the shots left; three goals made the 160.
		Assert.Contains("GUI/Game/Board/Score: 160\nGUI/Game/Board/Info: 4", Commands.Screen());
		int coins = Setting.lastCoins, xp = Setting.playerXP;
		for (int i = 0; i < 4; i++)
			Shot(Over);
		Run("wait 1");
		Assert.True(Setting.gameEnded);
		// Coins paid equal the score and XP is a fifth of it: 160 gives +160 and +32.
		Assert.Contains("GUI/GameOver/Score: 160\nGUI/GameOver/Coins: +160\nGUI/GameOver/XP: +32", Commands.Screen());
		Assert.Equal(coins + 160, Setting.lastCoins);
		Assert.Equal(xp + 32, Setting.playerXP);
		Run("send Game BtnOnclick500");
		// The 500 offer adds on top of the game's pay, 160 + 500 = 660, and both offer buttons are
		// then hidden.
		Assert.Equal(coins + 660, Setting.lastCoins);
		Assert.False(Active("GUI/GameOver/Mp500") || Active("GUI/GameOver/Video"));
		Assert.Contains("GUI/Reward/Popup/Count: +500", Commands.Screen());
	}

	[Fact]
	public void NotMissEndsAtFirstMissThenVideoRestartPauseViewMenu()
	{
		TestGame.Start();
		Play("NotMiss");
		Assert.Equal(Localization.Get("Goal"), Shot(Low));
		Assert.Equal(Localization.Get("Save"), Shot(Low, "GK"));
		Run("wait 1");
		// In NotMiss a save counts as the first miss and ends the game.
		Assert.True(Active("GUI/GameOver"));
		Run("send Game BtnOnclickVideo");
		Run("wait 0.5");
		Assert.True(Active("GUI/Reward/Popup"));
		Assert.False(Active("GUI/GameOver/Mp500") || Active("GUI/GameOver/Video"));

		Run("send Game BtnRestart");
		Run("wait 3");
		Assert.Contains("GUI/Game/Board/Score: 0", Commands.Screen());
		Run("send Game BtnPause");
		// Pausing stops game time, and the swipe made during the pause leaves shootEnded set, so
		// no shot starts.
		Assert.True(Setting.gamePaused && Active("GUI/Pause") && Time.timeScale == 0);
		Run("swipe " + Low);
		Assert.True(Setting.shootEnded);
		Run("wait 1.5");
		Assert.Contains(Engine.log, l => l.Contains("ShowAdAndVideoDelay:TableScreenAd02"));
		Run("send Game BtnResume");
		Assert.False(Setting.gamePaused || Active("GUI/Pause"));
		float y = Engine.Find("GameBoard/CamStart").transform.position.y;
		Run("send Game BtnView");
		Assert.Equal(y + 3, Engine.Find("GameBoard/CamStart").transform.position.y, 3);
		Run("send Game BtnMenu");
		Run("wait 2");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void TimeAttackClockAndChallengeMisses()
	{
		TestGame.Start();
		Play("TimeAttack");
		Run("wait 30");
		// Thirty-three seconds after BtnPlay the clock reads 28 to 30, the range leaving room for
		// when it starts; 32 s more runs it out.
		Assert.InRange(int.Parse(Game.infoLabel.text), 28, 30);
		Run("wait 32");
		Assert.True(Active("GUI/GameOver"));
		Run("send Game BtnMenu");
		Run("wait 2");
		Play("Challange");
		Assert.Equal(2, Game.ball.transform.position.z, 3);
		Shot(Low);
		Assert.Equal(0, Game.ball.transform.position.z, 3);
		Shot(Over);
		Shot(Over);
		// After a goal and two misses Info shows 1, and the third miss ends the game, so Info
		// counts the misses still allowed.
		Assert.Contains("GUI/Game/Board/Info: 1", Commands.Screen());
		Shot(Over);
		Assert.True(Setting.gameEnded);
	}

	[Fact]
	public void DribblingMovesTheBallAndPracticePicksTheDistance()
	{
		TestGame.Start();
		UserPrefs.SetInt("dribbling_mode", 1);
		UserPrefs.SetInt("practice_mode", 1);
		Play("Dribbling");
		// With dribbling on there is no wall, and a short swipe moves the ball to z -8 instead of
		// shooting.
		Assert.False(Active("GameBoard/Wall"));
		Run("swipe 240 100 240 220");
		Assert.Equal(-8, Game.ball.transform.position.z, 3);
		Run("send Game BtnMenu");
		Run("wait 2");
		Play("Practice");
		Assert.Equal(0, Game.ball.transform.position.z, 3);
		Run("send GUI/Practice Right");
		Run("wait 0.5");
		Assert.Equal(-2, Game.ball.transform.position.z, 3);
		// Twelve misses do not end a practice game.
		for (int i = 0; i < 12; i++)
			Shot(Over);
		Assert.False(Setting.gameEnded);
	}

	[Fact]
	public void SecondSwipeCurvesAndBonusTargetsCount()
	{
		TestGame.Start();
		Play("Arcade");
		Run("swipe " + Low);
		// A sideways second swipe while the ball flies bends it to the right, past x 0.3.
		Run("swipe 100 400 400 400");
		Run("wait 0.5");
		Assert.True(Game.ball.transform.position.x > 0.3f);
		Run("wait 3.5");
		int score = int.Parse(Game.scoreLabel.text);
		// Bonuses are shown fixed in place so the trigger command can hit them; the x2 is taken by
		// a goal and the extra ball by a miss.
		Game.bonuses[(int)GameBonus.FactoryX2].Show(BonusScript.MotionTypes.Static, 0);
		Run("swipe " + Low);
		Run("trigger GameBoard/Bonus/FactoryX2 Ball");
		Run("wait 3.5");
		Game.bonuses[(int)GameBonus.ExtraBall].Show(BonusScript.MotionTypes.Static, 0);
		Run("swipe " + Over);
		Run("trigger GameBoard/Bonus/ExtraBall Ball");
		Run("wait 3");
		// Ten shots with three taken leave 7, and the extra ball makes 8; only the doubled goal
		// added points, 60.
		Assert.Equal((score + 60).ToString(), Game.scoreLabel.text);
		Assert.Equal("8", Game.infoLabel.text);
	}

	[Fact]
	public void TutorialStepsAndPauseMarkItDone()
	{
		TestGame.Start();
		PlayerPrefs.SetInt("Firstgame", 0);
		Run("send Menu BtnSingle");
		Run("send MessageBox Ok");
		Run("wait 3");
		Assert.Contains("GUI/Tutorial/Label: Swipe up to shoot", Commands.Screen());
		Run("swipe " + Low);
		Assert.Contains("GUI/Tutorial/Label: Swipe again", Commands.Screen());
		Run("wait 1.5");
		Assert.Contains("GUI/Tutorial/Label: Well done!", Commands.Screen());
		// When the tutorial ends the game returns to Menu on its own and stores Tutorial as 1.
		Run("wait 5");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, UserPrefs.GetInt("Tutorial", 0));
		Run("send Menu TutorialPlay");
		Run("wait 3");
		Run("send Game BtnPause");
		Run("wait 2");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(1, UserPrefs.GetInt("Tutorial", 0));
	}

	[Fact]
	public void TrialBallForOneGameOrKeptBySecondVideo()
	{
		TestGame.Start();
		// The second pass restarts the game so the trial offer comes again; pass 0 declines at the
		// end, pass 1 takes the second video and keeps the ball.
		for (int keep = 0; keep < 2; keep++)
		{
			if (keep == 1)
				TestGame.Restart();
			Play("NotMiss", true);
			int id = PlayerPrefs.GetInt("TrialBall", -1);
			Assert.Contains("GUI/Trial/TrialStart/Ball [ball" + id + "]", Commands.Screen());
			Run("send GUI/Trial YesButtonStart");
			Run("wait 0.5");
			Run("send GUI/Trial/TrialPopupStart hidepanel");
			Assert.Equal(id, Game.ball.ballNo);
			Assert.Equal(0, Setting.currentBall);
			Run("wait 2");
			Shot(Over);
			Run("wait 1");
			// A game played with a trial ball ends on the trial panel, not the game-over screen.
			Assert.True(Active("GUI/Trial/TrialOver") && !Active("GUI/GameOver"));
			if (keep == 1)
			{
				Run("send GUI/Trial YesButtonOver");
				Run("wait 0.5");
				Run("send GUI/Trial/TrialPopupOver hidepanel");
			}
			else
				Run("send GUI/Trial hideOverPanel");
			Assert.True(Active("GUI/GameOver"));
			// Declining leaves the owned ball at 0, while the second video makes the trial ball
			// the owned one.
			Assert.Equal(keep == 1 ? id : 0, Setting.currentBall);
		}
	}

	[Fact]
	public void BonusGameJackpotAndNoTicket()
	{
		TestGame.Start();
		Setting.playerTicket = 2;
		Setting.currentBall = 22;
		PlayerPrefs.SetInt("Firstgame", 0);
		Run("send Menu btnBonus");
		Run("wait 3");
		// A seed whose first draw deals 250,000 as the winning prize, the jackpot colour.
		int seed = 0, f = 0;
		// Seeds from 1 upward are tried until the first Next(0, 1000) falls in 3 to 12.
		while (f < 3 || f >= 13)
			f = new System.Random(++seed).Next(0, 1000);
		Random.seed = seed;
		Run("send GameBoard/BonusBoard ButtonPlay");
		Assert.Equal(1, Setting.playerTicket);
		int coins = Setting.lastCoins;
		UILabel count = Engine.Find("GUI/BonusGUI/ticket-button/coin-button/Label").GetComponent<UILabel>();
		// The label is cleared so the frame loop below can tell when the coin count starts.
		count.text = "";
		for (int k = 1; k < 13; k++)
			if (Engine.Find("GameBoard/BonusBoard/item-" + k + "/item/text").GetComponent<TextMesh>().text == "250,000")
			{
				Run("swipe " + Low);
				Run("trigger GameBoard/BonusBoard/item-" + k + " Ball");
				// Frames step one by one, at most 200, until the count label gets text.
				for (int n = 0; n < 200 && count.text == ""; n++)
					Engine.Frame();
			}
		// Ball 22 doubles the prize; the count starts from the old total.
		Assert.InRange(int.Parse(count.text), coins, coins + 10000);
		Run("wait 3");
		Assert.Contains("GUI/BonusGUI/win/win-table/title: JACKPOT!", Commands.Screen());
		// 250,000 doubled by ball 22 pays 500,000.
		Assert.Equal(coins + 500000, Setting.lastCoins);
		Assert.Equal(1, UserPrefs.GetInt("Achievement1", 0));
		// The next paid round plays.
		Run("send GameBoard/BonusBoard ButtonPlay");
		Run("swipe " + Low);
		Assert.False(Setting.shootEnded);
		Run("send GameBoard/BonusBoard ButtonPlay");
		// With no tickets left, ButtonPlay opens the ticket panel instead of a round.
		Assert.True(Active("GUI/TicketPanel/Panel"));
	}

	[Fact]
	public void RepeatedEffectsAreNotCutShort()
	{
		TestGame.Start();
		Play("Arcade");
		// Thirty wall hits in a row still log the wall sound at volume 0.5.
		for (int i = 0; i < 30; i++)
			Run("collide GameBoard/Ball WP 20");
		Assert.Contains("sound wallSound2 0.5", Engine.log);
		Game.surprise.PulseSquip(2);
		Game.targetWave.Pulse(Vector3.zero, 2, true);
		Engine.Wait(1);
		Game.surprise.PulseSquip(2);
		Game.targetWave.Pulse(Vector3.zero, 2, true);
		// This is 2.6 s after the first 2 s pulse, so the sparks still emit and the wave's scale
		// matches only because the second pulse restarted both.
		Engine.Wait(1.6f);
		Assert.True(Game.surprise.sparks1.emit);
		Assert.Equal(0.6f, Game.targetWave.transform.localScale.x, 3);
	}

	[Fact]
	public void GoalReplaysInItsStadium()
	{
		TestGame.Start();
		Play("Arcade");
		Shot(Corner);
		Run("send Game BtnMenu");
		Run("wait 2");
		Run("send Replays Show");
		Assert.Contains("Replays/List/Offset/0/Text: 1) Arcade 20m", Commands.Screen());
		// The stored stadium is changed to 2 before playing, so the replay must load the stadium
		// it records.
		UserPrefs.SetInt("Replay0_Stadium", 2);
		Run("send Replays BtnReplayItem @Replays/List/Offset/0");
		Run("wait 4");
		Assert.True(Active("GameBoard/Stadiums/Stadium2") && !Active("GameBoard/Stadiums/Stadium0"));
		Assert.Equal(Localization.Get("Goal"), Game.messageLabel.text);
		Assert.Equal(1, UserPrefs.GetInt("ReplayCount", 0));
		// When the replay ends Menu loads again, opened on the Replays page.
		Run("wait 3");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(MenuPages.Replays, Setting.currentPage);
	}

	[Fact]
	public void MissionCompletedByPlaying()
	{
		TestGame.Start();
		PlayerPrefs.SetInt("Firstgame", 0);
		// Item-2's mission starts a NotMiss game, and its progress sits at index 1 of the active
		// missions.
		Run("send Menu GoToMission @Missions/Scroll View/UIGrid/Item-2");
		Run("wait 3");
		Assert.Equal(GameModes.NotMiss, Setting.currentMode);
		Shot(Low);
		Assert.Equal(0, Setting.activeMissions[1].hasDone);
		Shot(Low);
		Assert.Equal(1, Setting.activeMissions[1].hasDone);
		Shot(Over);
		Run("send Game BtnMenu");
		Run("wait 2");
		// Back in Menu the missions popup opens, seen through Animation.Play's log line.
		Assert.Contains("anim Missions popup_open", Engine.log);
	}
}

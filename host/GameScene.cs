// Scene 2 "Game": the pitch (ball, keeper, wall, goal, bonus targets, bonus board) and the in-game
// GUI, with the fields the editor's scene wires. The goal line is at z = 20, the ball at the origin.
using UnityEngine;
using static SceneKit;

public static class GameScene
{
	/// <summary>
	/// Because Obj returns an object that already exists at the path, Off also hides one made
	/// earlier, not only new ones.
	/// </summary>
	static GameObject Off(string path, GameObject root)
	{
		GameObject go = SceneKit.Obj(path, root);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Sets the world position, not the local one, so the coordinates hold whatever the parent's
	/// position is.
	/// </summary>
	static GameObject At(string path, GameObject root, float x, float y, float z)
	{
		GameObject go = SceneKit.Obj(path, root);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	public static void Build()
	{
		// The sound manager and message box come first, ahead of every script here that looks them
		// up.
		MenuScene.AddSoundManager();
		MessageBoxPopup.Build();
		GameObject board = SceneKit.Obj("GameBoard");
		GameObject gui = SceneKit.Obj("GUI");
		// GameScript and GameButton share the Game object, and the next two lines link each to the
		// other.
		GameScript gs = SceneKit.Add<GameScript>("Game");
		GameButton gb = SceneKit.Add<GameButton>("Game");
		gs.gameButton = gb;
		gb.gameScript = gs;

		// The ball and its effects.
		GameObject ballObj = At("Ball", board, 0, 0.11f, 0);
		BallScript ball = ballObj.AddComponent<BallScript>();
		ballObj.AddComponent<Rigidbody>();
		ballObj.AddComponent<SphereCollider>();
		ballObj.AddComponent<MeshRenderer>();
		gs.ball = ball;
		ball.gameScript = gs;
		// Each effect is a child of Ball named by its path; Add reuses an existing child, so the
		// Sparks animator joins the Sparks emitter on one object, and the Stars animator joins the
		// Stars emitter the same way.
		ball.fire = Add<ParticleEmitter>("Fire", ballObj);
		ball.sparks = Add<ParticleEmitter>("Sparks", ballObj);
		ball.sparksAnimator = Add<ParticleAnimator>("Sparks", ballObj);
		ball.stars = Add<ParticleEmitter>("Stars", ballObj);
		ball.starsAnimator = Add<ParticleAnimator>("Stars", ballObj);
		ball.smoke = Add<ParticleEmitter>("Smoke", ballObj);
		ball.grass = Add<ParticleEmitter>("Grass", ballObj);
		ball.trail = Add<TimedTrailRenderer>("Trail", ballObj);
		Add<BallShadow>("Shadow", ballObj).gameObject.AddComponent<MeshRenderer>();
		Effects fx = ballObj.AddComponent<Effects>();
		// The electric and fire effect objects start inactive, while TrailEffect stays active.
		fx.electricObj = Off("Electric", ballObj);
		fx.electricRenderer = fx.electricObj.AddComponent<MeshRenderer>();
		fx.fireObj = Off("FireEffect", ballObj);
		fx.fire = fx.fireObj.AddComponent<ParticleSystem>();
		fx.trailObj = SceneKit.Obj("TrailEffect", ballObj);
		fx.trailRenderer = fx.trailObj.AddComponent<TrailRenderer>();
		// These textures are 1x1 and told apart only by their names.
		fx.electric = new Texture2D(1, 1) { name = "electric" };
		fx.stars = new Texture2D(1, 1) { name = "stars" };

		// Camera, keeper, wall, goal.
		GameObject cam = At("Camera", board, 0, 1.6f, -4);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<Animation>();
		CamFollow follow = cam.AddComponent<CamFollow>();
		cam.AddComponent<CamSensor>();
		follow.ball = ballObj.transform;
		follow.start = At("CamStart", board, 0, 1.6f, -4).transform;
		follow.target = At("CamTarget", board, 0, 1, 20).transform;
		gb.camContainer = board.transform;
		gb.camTarget = follow.target;
		gs.camFollow = follow;
		// The keeper stands at z = 20.3, just behind the goal line.
		GameObject gk = At("GK", board, 0, 0, 20.3f);
		gk.AddComponent<BoxCollider>();
		gs.keeper = gk.AddComponent<Animation>();
		GameObject wall = At("Wall", board, 0, 0, 9.15f);
		gs.wall = wall.transform;
		for (int i = 0; i < 4; i++)
		{
			// new GameObject is used instead of Obj because Obj would find the first WP again on
			// every pass; this way the wall gets four separate children that share one name.
			GameObject wp = new GameObject("WP");
			wp.transform.parent = wall.transform;
			// With a 0.6 spacing and a -0.9 offset, players 0 to 3 stand at x = -0.9, -0.3, 0.3
			// and 0.9, centred on the wall.
			wp.transform.localPosition = new Vector3(i * 0.6f - 0.9f, 0, 0);
			wp.AddComponent<Animation>();
			wp.AddComponent<CapsuleCollider>();
			WallPlayer p = wp.AddComponent<WallPlayer>();
			p.playerNo = i;
			p.skinRenderer = wp.AddComponent<SkinnedMeshRenderer>();
			p.ballTransform = ballObj.transform;
			// Reads the Rigidbody added to the ball above, so that AddComponent has to stay ahead
			// of this loop.
			p.ballRigidBody = ballObj.rigidbody;
		}
		// The Goal object made here is the one the next loop's "Goal/..." paths resolve to, so all
		// three colliders become its children.
		gs.goal = At("Goal", board, 0, 0, 20).transform;
		foreach (string c in new string[] { "direk_collider", "file_collider", "reklam_collider" })
			Add<BoxCollider>("Goal/" + c, board);

		// Effects of the stadium.
		TargetWave wave = Add<TargetWave>("TargetWave", board);
		wave.gameObject.AddComponent<MeshRenderer>();
		wave.missTexture = new Texture2D(1, 1) { name = "miss" };
		wave.goalTexture = new Texture2D(1, 1) { name = "goal" };
		// One TargetWave is shared by the ball and the game script.
		ball.targetWave = gs.targetWave = wave;
		gs.crowd = Add<CrowdScript>("Crowd", board);
		gs.crowd.crowdsMaterial = new Material((Shader)null);
		gs.fireScript = Add<FireScript>("GoalFire", board);
		gs.fireScript.gameObject.AddComponent<ParticleSystem>();
		gs.fireScript.gameObject.AddComponent<Light>();
		gs.surprise = Add<Surprise>("Surprise", board);
		gs.surprise.gameObject.AddComponent<Animation>();
		// "Surprise/Sparks1" resolves to the Surprise object just made, so both emitters become
		// its children.
		gs.surprise.sparks1 = Add<ParticleEmitter>("Surprise/Sparks1", board);
		gs.surprise.sparks2 = Add<ParticleEmitter>("Surprise/Sparks2", board);
		// Four stadium objects are made under Stadiums, named Stadium0 to Stadium3.
		gs.stadiums = new GameObject[4];
		for (int i = 0; i < 4; i++)
			gs.stadiums[i] = SceneKit.Obj("Stadiums/Stadium" + i, board);

		// Bonus targets, in GameBonus order, in front of the goal.
		gs.bonuses = new BonusScript[5];
		for (int i = 0; i < 5; i++)
		{
			GameBonus t = (GameBonus)i;
			// The enum value's name becomes the child's name under Bonus.
			BonusScript b = Add<BonusScript>("Bonus/" + t, board);
			// All five share the parent Bonus, so each pass sets that one object to z = 19.5, half
			// a unit in front of the goal line.
			b.transform.parent.position = new Vector3(0, 0, 19.5f);
			// The renderer is off, so a target has its collider but nothing drawn.
			b.gameObject.AddComponent<MeshRenderer>().enabled = false;
			b.gameObject.AddComponent<BoxCollider>();
			b.bonusType = t;
			b.gameScript = gs;
			gs.bonuses[i] = b;
		}

		// The bonus board in the goal and its GUI.
		GameObject bonusGui = SceneKit.Obj("BonusGUI", gui);
		// The win panel is hidden before its children are added beneath it, and the whole bonus
		// GUI is hidden once it is built.
		Off("win", bonusGui);
		Add<ParticleSystem>("win/coin_particle", bonusGui).gameObject.SetActive(false);
		SceneKit.Obj("win/gunes", bonusGui);
		SceneKit.Sprite("win/win-table/coin-icon", "coin", bonusGui);
		SceneKit.Sprite("win/win-table/ticket-icon", "ticket", bonusGui);
		SceneKit.Label("win/win-table/title", "", bonusGui);
		SceneKit.Label("win/win-table/Label", "", bonusGui);
		SceneKit.Label("ticket-button/ticket-button/Label", "", bonusGui);
		SceneKit.Label("ticket-button/coin-button/Label", "", bonusGui);
		Off("ticket-button/Label", bonusGui);
		SceneKit.Label("Buttons/Play/Label", "Play", bonusGui);
		SceneKit.Label("Buttons/Menu/Label", "Menu", bonusGui);
		bonusGui.SetActive(false);
		// The bonus board sits on the goal line at z = 20.
		BonusGame bg = Add<BonusGame>("BonusBoard", board);
		bg.transform.position = new Vector3(0, 0, 20);
		bg.gameScript = gs;
		bg.bonusGUI = bonusGui;
		// Six colour textures, named color0 to color5.
		bg.textures = new Texture[6];
		for (int i = 0; i < 6; i++)
			bg.textures[i] = new Texture2D(1, 1) { name = "color" + i };
		bg.question = new Texture2D(1, 1) { name = "question" };
		bg.coinTexture = new Texture2D(1, 1) { name = "coin" };
		bg.ticketTexture = new Texture2D(1, 1) { name = "ticket" };
		Off("FireworksEffect", bg.gameObject);
		for (int k = 1; k < 13; k++)
		{
			// The twelve items form four columns and three rows: (k-1)%4*1.6-2.4 gives x = -2.4,
			// -0.8, 0.8, 2.4, and the integer division in (k-1)/4 gives rows at y = 0.4, 1.1, 1.8;
			// item-6 therefore lands at (-0.8, 1.1, 20).
			GameObject item = At("item-" + k, bg.gameObject, (k - 1) % 4 * 1.6f - 2.4f, 0.4f + (k - 1) / 4 * 0.7f, 20);
			item.AddComponent<BonusItem>();
			item.AddComponent<MeshRenderer>();
			item.AddComponent<BoxCollider>();
			// "item/icon" and "item/text" resolve under this same inner item child, so each item-k
			// holds a nested item that carries an icon and a text.
			Add<MeshRenderer>("item", item);
			Add<MeshRenderer>("item/icon", item);
			Add<TextMesh>("item/text", item);
		}

		// The GUI board, messages, practice picker, tutorial.
		GameObject game = SceneKit.Obj("Game", gui);
		game.AddComponent<GameGui>();
		gb.gameGuiObj = game;
		gs.guiBoard = SceneKit.Obj("Board", game);
		gs.scoreLabel = SceneKit.Label("Board/Score", "0", game);
		gs.infoLabel = SceneKit.Label("Board/Info", "", game);
		gs.icon = SceneKit.Sprite("Board/Icon", "", game);
		gs.pauseBtn = SceneKit.Sprite("Pause", "pause", game).gameObject;
		SceneKit.Sprite("View", "view", game);
		gs.messageLabel = SceneKit.Label("Message", "", gui);
		// The practice picker has size 7 and index 4.
		PracticeGUI practice = Add<PracticeGUI>("Practice", gui);
		practice.size = 7;
		practice.index = 4;
		practice.grey = Color.grey;
		practice.yellow = Color.yellow;
		for (int i = 1; i <= practice.size + 3; i++)
			SceneKit.Label("Practice/Container/" + i, 12 + (i == 1 ? practice.size + 2 : i == practice.size + 3 ? 2 : i) * 2 + "m", gui);
		gs.practiceGUI = practice;
		// The tutorial starts hidden, with an Animation added to it.
		gs.tutorialObj = Off("Tutorial", gui);
		gs.tutorialObj.AddComponent<Animation>();
		gs.tutorialLabel = SceneKit.Label("Tutorial/Label", "", gui);

		// Pause, game over, multiplayer over, loading.
		gb.gamePauseObj = Off("Pause", gui);
		SceneKit.Label("Pause/Title", "Paused", gui);
		foreach (string b in new string[] { "Resume", "Restart", "Menu" })
			SceneKit.Label("Pause/" + b + "/Label", b, gui);
		GameObject over = Off("GameOver", gui);
		gb.gameOverObj = over;
		GameOver go = over.AddComponent<GameOver>();
		over.AddComponent<ShowOverAd>();
		gs.overScore = SceneKit.Label("Score", "", over);
		gs.overCoins = SceneKit.Label("Coins", "", over);
		gs.overXP = SceneKit.Label("XP", "", over);
		// The button object is the label's parent, so GameButton and GameOver both hold the same
		// Mp500 object.
		gb.Mp500Button = go.mp500btn = SceneKit.Label("Mp500/Label", "+500", over).transform.parent.gameObject;
		// Likewise the Video object goes to both VideoButton and mp5000btn.
		gb.VideoButton = go.mp5000btn = SceneKit.Label("Video/Label", "Video", over).transform.parent.gameObject;
		GameObject endAd = SceneKit.Obj("EndGameAd", over);
		endAd.AddComponent<UITexture>();
		endAd.AddComponent<BoxCollider>();
		endAd.AddComponent<EndGameAd>();
		SceneKit.Label("Restart/Label", "Restart", over);
		SceneKit.Label("Menu/Label", "Menu", over);
		gb.multiOverObj = Off("MultiOver", gui);
		gs.multiLabel = SceneKit.Label("MultiOver/Result", "", gui);
		gb.gameLoadingObj = Off("Loading", gui);
		SceneKit.Sprite("Loading/Foreground", "bar", gui);

		// Rank up, trial ball, rewards, tickets.
		RankUp rank = Add<RankUp>("RankUp", gui);
		rank.rankAnim = rank.gameObject.AddComponent<Animation>();
		// nlLabel and rankLabel resolve to the same RankUp/Label object, as nlRank and rankRank do
		// to RankUp/Rank, so that label and sprite start inactive.
		rank.nlFlare = Off("RankUp/Flare", gui);
		rank.nlTitle = Off("RankUp/Title", gui);
		rank.nlBg = Off("RankUp/Bg", gui);
		rank.nlLabel = Off("RankUp/Label", gui);
		rank.rankLabel = SceneKit.Label("RankUp/Label", "", gui);
		rank.nlRank = Off("RankUp/Rank", gui);
		rank.rankRank = SceneKit.Sprite("RankUp/Rank", "", gui);
		rank.tadaSound = new AudioClip { name = "tada" };
		gs.rankUp = rank;
		// The trial start and over panels and both popups start hidden; the popups also get
		// PopupDelayFalse.
		TrialPanelManager trial = Add<TrialPanelManager>("Trial", gui);
		trial._BallScript = ball;
		trial.TrialStartPanel = Off("Trial/TrialStart", gui);
		trial.StartBall = SceneKit.Sprite("Trial/TrialStart/Ball", "", gui);
		trial.TrialOverPanel = Off("Trial/TrialOver", gui);
		trial.OverBall = SceneKit.Sprite("Trial/TrialOver/Ball", "", gui);
		trial.Startpopup = Off("Trial/TrialPopupStart", gui);
		trial.Startpopup.AddComponent<PopupDelayFalse>();
		trial._StartBall = SceneKit.Sprite("Trial/TrialPopupStart/Ball", "", gui);
		trial.Overpopup = Off("Trial/TrialPopupOver", gui);
		trial.Overpopup.AddComponent<PopupDelayFalse>();
		trial._OverBall = SceneKit.Sprite("Trial/TrialPopupOver/Ball", "", gui);
		RewardPopupManager reward = Add<RewardPopupManager>("Reward", gui);
		// The reward popup and the VideoFailed notice start hidden, the notice with DelaySetFalse.
		reward.popuppanel = Off("Reward/Popup", gui);
		reward.coinstext = SceneKit.Label("Reward/Popup/Count", "", gui);
		reward.Product = SceneKit.Sprite("Reward/Popup/Product", "", gui);
		reward.VideoFailed = Off("Reward/VideoFailed", gui);
		reward.VideoFailed.AddComponent<DelaySetFalse>();
		SceneKit.Label("Reward/VideoFailed/Label", "VideoFailed", gui);
		// The ticket panel and the ticket popup start hidden under TicketPanel.
		TicketPopupManager tickets = Add<TicketPopupManager>("TicketPanel", gui);
		tickets.ticketpanel = Off("TicketPanel/Panel", gui);
		SceneKit.Label("TicketPanel/Panel/Label", "NoTicket", gui);
		tickets.MiniTickets = SceneKit.Label("TicketPanel/Panel/Tickets", "", gui);
		tickets.Ticketpopup = Off("TicketPanel/Popup", gui);
		Add<TicketWidow>("Ticket", gui).gameObject.AddComponent<Animation>();
	}
}

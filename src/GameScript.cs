using UnityEngine;
using System.Collections;

/// <summary>
/// The Game scene's controller. A swipe up shoots the ball (its sideways part aims, its length
/// gives speed and height); a second swipe in flight curves it. The shot ends at the goal line
/// (a goal at level 0, 1 or 2: the "30" yellow, "60" red and "90" blue targets, by how far from the
/// goal's centre it crossed), when a keeper or wall hit turns it back, or after 4 s.
/// A goal scores 30, 60 or 90, +10 off the post, times an x2/x4/x6 bonus hit on the way; three
/// goals in a row set the ball on fire. The keeper changes every 5 goals ([GK] missions).
/// Modes: Arcade 10 balls (ball bonus +1); TimeAttack a 60 s clock (time bonus +10 s); NotMiss
/// ends at the first shot that is no goal; Challange: each goal puts the ball 2 m further back,
/// the third miss ends it; Dribbling: short swipes move the ball, no wall, 10 balls; Practice:
/// endless, PracticeGUI picks the distance; Bonus: BonusGame's cards; None: the tutorial;
/// multiplayer: the match's clock, each shot's score sent to the opponent.
/// </summary>
public class GameScript : MonoBehaviour {

	public GameObject guiBoard;
	public GameObject pauseBtn;
	public BallScript ball;
	public Transform goal;
	public Transform wall;
	public Animation keeper;
	public CamFollow camFollow;
	public CrowdScript crowd;
	public TargetWave targetWave;
	public FireScript fireScript;
	public Surprise surprise;
	public BonusScript[] bonuses;	// in GameBonus order
	public GameButton gameButton;
	public RankUp rankUp;
	public PracticeGUI practiceGUI;
	public GameObject tutorialObj;
	public GameObject[] stadiums;
	public UILabel scoreLabel, infoLabel, messageLabel, tutorialLabel, overScore, overCoins, overXP, multiLabel;
	public UISprite icon;

	public bool gameIntro, isGoal, ballForce, secondMove, tutorialMode, tourEnded;
	public MultiPlayer multiPlayer;

	GameModes mode;
	SoundManager sound;
	Vector3 spot, camOffset, downPos, swipe;
	bool ready, view, fire, fireNew;
	int score, balls = 10, goals, misses, streak;
	float clock = 60, curve, curveTime, shotTime;
	// Mission progress by missionID (see Mission.CoreList); goals by keeper; goals and posts by metres.
	int[] prog = new int[26];
	int[] keeperGoals = new int[8];
	int[,] far = new int[2, 50];

	void Start () {
		sound = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		mode = Setting.currentMode;
		tutorialMode = mode == GameModes.None && !Setting.multiMode && !Setting.replayMode && UserPrefs.GetInt("Tutorial", 0) == 0;
		Setting.gameEnded = Setting.gamePaused = false;
		Setting.shootEnded = true;
		Setting.menuFromMission = Setting.directMission;
		Time.timeScale = 1;
		// A trial ball lasts one game.
		PlayerPrefs.SetInt("OverBall", 0);
		if (Setting.multiMode)
		{
			mode = GameModes.MultiPlayer;
			multiPlayer = FindObjectOfType<MultiPlayer>();
			clock = multiPlayer.gameInfo.time;
		}
		string r = "Replay" + Setting.replayNo + "_";
		ball.currentBall = Setting.replayMode ? UserPrefs.GetInt(r + "Ball", 0) : Setting.currentBall;
		for (int i = 0; i < stadiums.Length; i++)
			stadiums[i].SetActive(i == Setting.currentStadium);
		spot = ball.transform.position;
		camOffset = camFollow.start.position - spot;
		wall.gameObject.SetActive(mode != GameModes.Dribbling);
		practiceGUI.gameObject.SetActive(mode == GameModes.Practice);
		if (mode == GameModes.Dribbling)
			spot.z = goal.position.z - 30;
		if (Setting.replayMode)
			spot = new Vector3(UserPrefs.GetFloat(r + "PositionX", 0), UserPrefs.GetFloat(r + "PositionY", spot.y), UserPrefs.GetFloat(r + "PositionZ", spot.z));
		Ready();
		UpdateGui();
		if (mode == GameModes.Bonus)
			return;
		Intro(true, false, true);
		Message(Setting.replayMode ? "Replay" : tutorialMode ? "Tutorial" : mode.ToString());
		Invoke(Setting.replayMode ? "PlayReplay" : "EndIntro", 1.5f);
	}

	void EndIntro () {
		Intro(false, false, false);
		if (tutorialMode)
			Tutorial(1, 1);
	}

	/// <summary>
	/// state: the intro runs and no shot may start; keepGui leaves the GUI board as it is;
	/// hidePause hides the pause button. Ending it readies the camera behind the ball, and after a
	/// won bonus board (a new paid round) the ball.
	/// </summary>
	public void Intro (bool state, bool keepGui, bool hidePause) {
		gameIntro = state;
		if (!state && Setting.gameEnded)
		{
			Setting.gameEnded = false;
			Ready();
		}
		if (!keepGui)
			guiBoard.SetActive(!state);
		pauseBtn.SetActive(!hidePause);
		if (!state)
		{
			messageLabel.gameObject.SetActive(false);
			camFollow.FollowBall(false);
		}
	}

	void Update () {
		if (Input.GetMouseButtonDown(0))
			downPos = Input.mousePosition;
		if (Input.GetMouseButtonUp(0))
			Swipe(Input.mousePosition - downPos);
		if (mode == GameModes.Practice && ready && spot.z != goal.position.z - 12 - practiceGUI.index * 2)
			Place(12 + practiceGUI.index * 2);
		if ((mode == GameModes.TimeAttack || mode == GameModes.MultiPlayer) && !Setting.gameEnded && !gameIntro && !tutorialMode && clock > 0)
		{
			clock -= Time.deltaTime;
			if (clock <= 0 && Setting.shootEnded)
				GameOver();
			UpdateGui();
		}
	}

	void Swipe (Vector3 d) {
		if (d.magnitude < 30 || gameIntro || Setting.gamePaused || Setting.gameEnded || Setting.replayMode || Time.timeScale == 0)
			return;
		if (!Setting.shootEnded)
		{
			// The second swipe bends the rest of the flight sideways.
			if (secondMove)
			{
				secondMove = false;
				curve = d.x * 0.05f;
				curveTime = Time.time - shotTime;
			}
		}
		else if (ready && mode == GameModes.Dribbling && d.magnitude < 150)
		{
			spot += new Vector3(d.x, 0, d.y) / 60;
			Place(Mathf.Max(goal.position.z - spot.z, 11));
		}
		else if (ready && d.y > 0)
			Shoot(d);
	}

	void Shoot (Vector3 d) {
		swipe = d;
		ready = false;
		curve = 0;
		Setting.shootEnded = false;
		ballForce = secondMove = true;
		isGoal = false;
		shotTime = Time.time;
		ball.rigidbody.isKinematic = false;
		ball.rigidbody.velocity = new Vector3(d.x * 0.03f, Mathf.Clamp(d.y * 0.02f, 1, 10), Mathf.Clamp(d.y * 0.08f, 8, 34));
		ball.Shoot();
		camFollow.FollowBall(true);
		keeper.CrossFade(d.x < -40 ? "GK_left" : d.x > 40 ? "GK_right" : "GK_center");
		sound.PlayOneShot(sound.shotSound);
		if (mode == GameModes.Arcade || mode == GameModes.Dribbling)
			balls--;
		UpdateGui();
		Invoke("TimeOut", 4);
		if (tutorialMode)
			Tutorial(2, 2);
	}

	void FixedUpdate () {
		if (Setting.shootEnded)
			return;
		Rigidbody rb = ball.rigidbody;
		Vector3 p = ball.transform.position;
		if (ballForce && Time.time - shotTime >= curveTime)
			rb.velocity += Vector3.right * curve * Time.fixedDeltaTime;
		// The ground: a falling ball bounces at half speed.
		if (p.y < spot.y && rb.velocity.y < 0)
			rb.velocity = Vector3.Scale(rb.velocity, new Vector3(0.9f, -0.5f, 0.9f));
		// r: 0 at the goal's centre on the ground, 1 at the posts and the bar.
		Vector3 o = p - goal.position;
		float r = Mathf.Max(Mathf.Abs(o.x) / 3.66f, o.y / 2.44f);
		if (o.z >= 0)
			ShootEnd(r > 1 ? -1 : (int)Mathf.Clamp((r - 0.2f) * 3.4f, 0, 2), ball.goalPost, ball.hitWall);
		else if (ball.hitWall || rb.velocity.z <= 0)
			ShootEnd(-1, ball.goalPost, ball.hitWall);
	}

	void TimeOut () {
		ShootEnd(-1, ball.goalPost, ball.hitWall);
	}

	/// <summary>
	/// Ends the shot: level 0 to 2 is a goal at that target, -1 none; post and wall tell what it hit.
	/// </summary>
	public void ShootEnd (int level, bool post, bool wallHit) {
		if (Setting.shootEnded)
			return;
		Setting.shootEnded = true;
		ballForce = secondMove = false;
		CancelInvoke("TimeOut");
		isGoal = level >= 0;
		Message(isGoal ? "Goal" : wallHit ? "Wall" : post ? "Post" : ball.rigidbody.velocity.z <= 0 ? "Save" : "Miss");
		if (isGoal)
		{
			crowd.Cheer(3);
			targetWave.Pulse(ball.transform.position, 0.75f, true);
			if (level == 2)
				surprise.PulseSquip(2);
		}
		if (post)
			Quake(1);
		if (Setting.replayMode)
		{
			Invoke("EndReplay", 2);
			return;
		}
		if (mode == GameModes.Bonus)
		{
			Invoke("Ready", 1.5f);
			return;
		}
		int factor = 1, hit = -1;
		foreach (BonusScript b in bonuses)
			if (b.renderer.enabled && !b.myState)
				hit = (int)b.bonusType;
		if (hit == (int)GameBonus.ExtraBall)
			balls++;
		if (hit == (int)GameBonus.ExtraTime)
			clock += 10;
		if (hit >= (int)GameBonus.FactoryX2)
			factor = (hit - 1) * 2;
		if (hit >= 0 && hit < 4)
			prog[new int[] { 15, 16, 13, 14 }[hit]]++;
		if (hit >= 0)
			surprise.PulseFlash();
		int dist = (int)(goal.position.z - spot.z);
		if (isGoal)
		{
			score += (30 * (level + 1) + (post ? 10 : 0)) * factor;
			keeperGoals[Mathf.Min(1 + goals / 5, 7)]++;
			goals++;
			prog[2]++;
			prog[4 + level]++;
			prog[17 + level * 2]++;
			for (int m = 0; m <= dist && m < 50; m++)
				far[0, m]++;
			if (post)
				prog[12]++;
		}
		else
			misses++;
		if (post)
			for (int m = 0; m <= dist && m < 50; m++)
				far[1, m]++;
		prog[0] = prog[1] = score;
		Streak(3, isGoal);
		for (int l = 0; l < 3; l++)
		{
			Streak(7 + l, level == l);
			Streak(18 + l * 2, level == l);
		}
		if (post)
			prog[10]++;
		Streak(11, post);
		if (wallHit)
			prog[23]++;
		Streak(24, wallHit);
		streak = isGoal ? streak + 1 : 0;
		fireNew = streak == 3;
		if (fire != streak >= 3)
		{
			fireScript.Restart(fire = streak >= 3);
			if (!fire)
				ball.Fire(false);
		}
		if (isGoal)
			SaveReplay(level, hit, dist);
		bool over = mode == GameModes.Arcade || mode == GameModes.Dribbling ? balls <= 0 : mode == GameModes.TimeAttack || mode == GameModes.MultiPlayer ? clock <= 0 : mode == GameModes.NotMiss ? !isGoal : mode == GameModes.Challange && misses >= 3;
		CheckMissions(false);
		UpdateGui();
		if (multiPlayer != null && !over)
			multiPlayer.SendScore(score, false);
		if (tutorialMode)
			Tutorial(isGoal ? 3 : 1, isGoal ? 0 : 1);
		if (tutorialMode && isGoal)
			Invoke("TutorialEnd", 3);
		else if (over)
			GameOver();
		else
			Invoke("Ready", 2);
	}

	void Streak (int id, bool hit) {
		prog[id] = hit ? prog[id] + 1 : 0;
	}

	void CheckMissions (bool end) {
		for (int i = 0; i < 5; i++)
		{
			MissionListItem m = Setting.activeMissions[i];
			int id = m.mission.missionID;
			if (m.hasDone == 1 || m.mode != mode || id > 27)
				continue;
			int v = id == 25 ? keeperGoals[Mathf.Clamp(m.number2, 0, 7)] : id > 25 ? far[id - 26, Mathf.Clamp(m.number2, 0, 49)] : prog[id];
			if (id == 1 ? end && v == m.number1 : v >= m.number1)
			{
				Setting.CompleteMission(i);
				ShowIcon("mission", true);
			}
		}
	}

	void SaveReplay (int level, int hit, int dist) {
		int i = Mathf.Min(UserPrefs.GetInt("ReplayCount", 0), 9);
		string k = "Replay" + i + "_";
		UserPrefs.SetString(k + "Name", Localization.Get(mode.ToString()) + " " + dist + "m");
		UserPrefs.SetInt(k + "Stadium", Setting.currentStadium);
		UserPrefs.SetInt(k + "Ball", ball.ballNo);
		UserPrefs.SetInt(k + "Forma", Setting.currentJersey);
		UserPrefs.SetFloat(k + "PositionX", spot.x);
		UserPrefs.SetFloat(k + "PositionY", spot.y);
		UserPrefs.SetFloat(k + "PositionZ", spot.z);
		UserPrefs.SetFloat(k + "Distance", dist);
		UserPrefs.SetFloat(k + "Speed", swipe.y);
		// The swipe's sideways part, the curve and when it began.
		UserPrefs.SetString(k + "Direction", swipe.x + " " + curve + " " + curveTime);
		UserPrefs.SetInt(k + "Level", level);
		UserPrefs.SetInt(k + "Fire", fire ? 1 : 0);
		UserPrefs.SetInt(k + "FireNew", fireNew ? 1 : 0);
		UserPrefs.SetInt(k + "Bonus", hit);
		UserPrefs.SetInt("ReplayCount", i + 1);
	}

	void PlayReplay () {
		string k = "Replay" + Setting.replayNo + "_";
		string[] d = UserPrefs.GetString(k + "Direction", "0 0 0").Split(' ');
		ball.Fire(UserPrefs.GetInt(k + "Fire", 0) == 1);
		Shoot(new Vector3(float.Parse(d[0]), UserPrefs.GetFloat(k + "Speed", 300), 0));
		curve = float.Parse(d[1]);
		curveTime = float.Parse(d[2]);
	}

	void EndReplay () {
		Setting.replayMode = false;
		Setting.currentPage = MenuPages.Replays;
		gameButton.LoadLevel("Menu");
	}

	void Place (float dist) {
		spot.z = goal.position.z - dist;
		// The ball rests on the spot until kicked.
		ball.transform.position = spot;
		ball.rigidbody.isKinematic = true;
		ball.rigidbody.velocity = Vector3.zero;
		ball.rigidbody.angularVelocity = Vector3.zero;
		wall.position = new Vector3(spot.x * 0.6f, 0, spot.z + 9.15f);
		camFollow.start.position = spot + camOffset + (view ? new Vector3(0, 3, -3) : Vector3.zero);
		camFollow.FollowBall(false);
	}

	void Ready () {
		if (Setting.gameEnded)
			return;
		ready = true;
		curve = 0;
		ball.Reset();
		if (fire)
			ball.Fire(true);
		keeper.CrossFade("GK_idle");
		messageLabel.gameObject.SetActive(false);
		icon.gameObject.SetActive(false);
		Place(mode == GameModes.Challange ? Mathf.Min(18 + goals * 2, 40) : goal.position.z - spot.z);
		foreach (BonusScript b in bonuses)
			b.Hide();
		// From the second shot on, one in three shows a bonus of this mode; it moves as goals grow.
		int n = mode == GameModes.Arcade || mode == GameModes.TimeAttack ? 0 : mode == GameModes.NotMiss || mode == GameModes.Challange ? 1 : 4;
		if (n < 4 && goals + misses > 0 && Random.value < 0.33f)
		{
			int t = Random.Range(n, 4);
			bonuses[t == 0 ? (int)mode - 1 : t + 1].Show(goals < 5 ? BonusScript.MotionTypes.Static : goals < 10 ? BonusScript.MotionTypes.Tween : BonusScript.MotionTypes.Zigzag, 0.5f + goals * 0.1f);
		}
	}

	void UpdateGui () {
		scoreLabel.text = score.ToString();
		infoLabel.text = mode == GameModes.Arcade || mode == GameModes.Dribbling ? balls.ToString() : mode == GameModes.TimeAttack || mode == GameModes.MultiPlayer ? Mathf.CeilToInt(Mathf.Max(clock, 0)).ToString() : mode == GameModes.Challange ? (3 - misses).ToString() : "";
	}

	void Message (string key) {
		messageLabel.text = Localization.Get(key);
		messageLabel.gameObject.SetActive(true);
	}

	void GameOver () {
		Setting.gameEnded = true;
		CheckMissions(true);
		pauseBtn.SetActive(false);
		// A match ends when the server tells both results (MultiPlayer calls showgame_2).
		if (multiPlayer != null)
			multiPlayer.SendScore(score, true);
		else
			Invoke("ShowOver", 1.5f);
	}

	void ShowOver () {
		// With a trial ball on, its panel offers to keep it and shows the game over after.
		if (PlayerPrefs.GetInt("OverBall", 0) == 1)
			TrialPanelManager.instance.ShowOverpanel(1);
		else
			showgame_1();
	}

	public void showgame_1 () {
		int b = ball.ballNo;
		int coins = score * (b == 22 || b == 23 || b == 25 || b == 26 ? 2 : 1);
		int xp = score / 5 * (b == 18 || b == 19 || b == 24 || b == 26 ? 2 : 1);
		Setting.lastCoins += coins;
		Setting.playerXP += xp;
		overScore.text = score.ToString();
		overCoins.text = "+" + coins;
		overXP.text = "+" + xp;
		guiBoard.SetActive(false);
		gameButton.gameOverObj.SetActive(true);
		if (Setting.playerXP >= Setting.playerRank * 1000)
		{
			Setting.playerRank++;
			rankUp.AnimStart(Setting.playerRank, Localization.Get("RankUp"));
			sound.PlayOneShot(sound.levelUpSound);
		}
		Setting.SaveData();
	}

	public void showgame_2 () {
		Setting.gameEnded = true;
		guiBoard.SetActive(false);
		pauseBtn.SetActive(false);
		gameButton.multiOverObj.SetActive(true);
		PlayerInfo[] p = multiPlayer.gameInfo.players;
		multiLabel.text = Localization.Get(p[0].isWinner ? "MPWon" : "MPLost") + " " + p[0].score + " - " + p[1].score;
	}

	public void Pause (bool state) {
		Setting.gamePaused = state;
		Time.timeScale = state ? 0 : 1;
		gameButton.gamePauseObj.SetActive(state);
	}

	// The opponent plays on, so time runs.
	public void MultiPause (bool state) {
		Setting.gamePaused = state;
		gameButton.gamePauseObj.SetActive(state);
	}

	// Toggles a high view behind the ball.
	public void ChangeViewMode () {
		view = !view;
		if (ready)
			Place(goal.position.z - spot.z);
	}

	public void Quake (int power) {
		StartCoroutine(Shake(power * 0.1f));
	}

	IEnumerator Shake (float size) {
		Transform t = camFollow.transform;
		for (int i = 0; i < 10; i++)
		{
			Vector3 o = Random.insideUnitSphere * size;
			t.position += o;
			yield return null;
			t.position -= o;
		}
	}

	public void ShowIcon (string spriteName, bool state) {
		icon.spriteName = spriteName;
		icon.gameObject.SetActive(state);
	}

	/// <summary>
	/// Step 1 shoot, 2 curve, 3 done; 0 hides the tutorial. hand is the hand animation to play.
	/// </summary>
	public void Tutorial (int step, int hand) {
		tutorialObj.SetActive(step > 0);
		if (step > 0)
		{
			tutorialLabel.text = Localization.Get("Tutorial" + step);
			tutorialObj.animation.Play("hand" + hand);
		}
	}

	void TutorialEnd () {
		UserPrefs.SetInt("Tutorial", 1);
		Tutorial(0, 0);
		Setting.currentPage = MenuPages.GameModes;
		gameButton.LoadLevel("Menu");
	}
}

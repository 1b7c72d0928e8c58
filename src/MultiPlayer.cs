using UnityEngine;
using System.Collections;

/// <summary>
/// The match server's client, kept across scenes: login, the room list, the room and tournament
/// matches (scores both ways, the result) and the tournament's bracket. Messages are Packet lines.
/// </summary>
public class MultiPlayer : MonoBehaviour {

	public MenuScript menuScript;
	public GameObject roomPanel;
	public GameObject roomItem;
	public GameObject friendPanel;
	public GameObject friendItem;
	public bool roomsListed;
	public bool friendsListed;
	public MultiPlayerMenu multiMenu;
	// The match's opponent over the Game scene.
	public GameObject hud;
	public UILabel opponentName;
	public UILabel opponentScore;

	public Connection Connection;
	// The match being played: players[0] is this player, players[1] the opponent (isWinner, score at its end).
	public GameInfo gameInfo;
	// A match's result shows until then; the next messages (a tournament's next round) wait.
	float holdUntil;

	const string version = "100";

	void Awake () {
		DontDestroyOnLoad(gameObject);
		Connection = new Connection();
	}

	public bool Connect () {
		string address = System.Environment.GetEnvironmentVariable("MATCH_SERVER");
		if (!Connection.Open(string.IsNullOrEmpty(address) ? "127.0.0.1:8090" : address))
			return false;
		Send("login", "id", Setting.playerId, "name", Setting.playerName, "rank", Setting.playerRank.ToString(), "ver", version);
		return true;
	}

	public void Disconnect () {
		Connection.Close();
		EndMatch();
	}

	void Send (string type, params string[] pairs) {
		Packet p = new Packet(type);
		for (int i = 0; i < pairs.Length; i += 2)
			p.Set(pairs[i], pairs[i + 1]);
		Connection.Send(p);
	}

	public void SetName (string name) {
		Send("name", "name", name);
	}

	public void GetRoomList () {
		Send("rooms");
	}

	public void JoinRoom (int room) {
		multiMenu.ShowSearching();
		Send("join", "room", room.ToString());
	}

	public void EnterTournament (int level) {
		Send("tour");
	}

	public void ExitTournament () {
		Send("untour");
	}

	// Each shot's running score; done when this player's game is over.
	public void SendScore (int score, bool done) {
		gameInfo.players[0].score = score;
		Send(done ? "done" : "score", "s", score.ToString());
	}

	// Leaves the room's queue or the match: the other player wins.
	public void Escape () {
		Send("leave");
		EndMatch();
	}

	public void ExitGame () {
		EndMatch();
		Application.LoadLevel("Menu");
	}

	void EndMatch () {
		if (gameInfo != null)
			Setting.currentMode = GameModes.None;
		gameInfo = null;
		hud.SetActive(false);
	}

	void Update () {
		string line;
		while (Time.time >= holdUntil && Connection.Read(out line)) {
			if (line == null) {
				Debug.Log("MultiPlayer: connection closed");
				Connection.Close();
				if (menuScript != null)
					menuScript.ConError();
				else {
					// In a match: it ends, and OK goes back to the menu.
					Setting.gameEnded = true;
					MessageBox.Show("MPConnClosed", MessageBoxType.OnlyOk, AlertType.Warning);
					MessageBox.messageOk += ExitGame;
				}
				return;
			}
			Debug.Log("MultiPlayer < " + line);
			Handle((Hashtable)OldPrime31.Json.jsonDecode(line));
		}
	}

	void Handle (Hashtable p) {
		switch ((string)p["t"]) {
		case "login":
			menuScript.Login();
			menuScript.ServerMessage((string)p["msg"]);
			break;
		case "update":
			menuScript.MPUpdate();
			break;
		case "error":
			menuScript.MPError((string)p["msg"]);
			break;
		case "rooms":
			ListRooms(p);
			break;
		case "start":
			StartMatch(p);
			break;
		case "score":
		case "end":
			if (gameInfo != null)
				Score(p);
			break;
		case "tour":
			ReadTour(p);
			break;
		}
	}

	void ListRooms (Hashtable p) {
		for (int i = 0; i < roomPanel.transform.childCount; i++)
			Destroy(roomPanel.transform.GetChild(i).gameObject);
		int n = int.Parse((string)p["n"]);
		for (int i = 0; i < n; i++) {
			GameObject item = (GameObject)Instantiate(roomItem);
			item.name = "Room" + i;
			item.transform.parent = roomPanel.transform;
			item.transform.Find("Name").GetComponent<UILabel>().text = (string)p["r" + i];
			item.transform.Find("Coins").GetComponent<UILabel>().text = (string)p["c" + i];
			item.GetComponent<RoomItem>().room = i;
			item.SetActive(true);
		}
		roomPanel.GetComponent<UIGrid>().Reposition();
		roomsListed = true;
	}

	void StartMatch (Hashtable p) {
		PlayerInfo me = new PlayerInfo();
		me.id = Setting.playerId;
		me.playerName = Setting.playerName;
		PlayerInfo opponent = new PlayerInfo();
		opponent.playerName = (string)p["oname"];
		opponent.rank = float.Parse((string)p["orank"]);
		gameInfo = new GameInfo(string.Empty, new PlayerInfo[] { me, opponent }, 0, (string)p["tour"] == "1" ? "tournament" : "room",
			int.Parse((string)p["time"]), int.Parse((string)p["coins"]), null, null, Setting.currentStadium, 0, 0, (string)p["name"]);
		gameInfo.opponentPlayer = opponent;
		opponentName.text = opponent.playerName;
		opponentScore.text = "0";
		hud.SetActive(true);
		Setting.currentMode = GameModes.MultiPlayer;
		Debug.Log("MultiPlayer: match " + gameInfo.name + " against " + opponent.playerName);
		if (menuScript != null)
			menuScript.LoadLevel("Game");
		else
			Application.LoadLevel("Game");
	}

	// The opponent's score; at the match's end also the result: the winner is paid.
	void Score (Hashtable p) {
		string score = (string)p[p.ContainsKey("os") ? "os" : "s"];
		gameInfo.players[1].score = int.Parse(score);
		opponentScore.text = score;
		if ((string)p["t"] == "score")
			return;
		bool won = (string)p["win"] == "1";
		gameInfo.players[0].isWinner = won;
		gameInfo.players[1].isWinner = !won;
		if (won)
			Setting.lastCoins += gameInfo.coins;
		Debug.Log("MultiPlayer: " + (won ? "won " + gameInfo.coins + " coins" : "lost"));
		GameScript gameScript = (GameScript)FindObjectOfType(typeof(GameScript));
		if (gameScript != null) {
			gameScript.tourEnded = gameInfo.mode == "tournament" && (string)p["over"] == "1";
			gameScript.showgame_2();
			holdUntil = Time.time + 3;
		}
	}

	// The bracket: Match1 to Match7 are slots 2i and 2i+1; a match is played (state 1) once slot 8+i holds its winner.
	void ReadTour (Hashtable p) {
		TournamentMatch[] m = new TournamentMatch[7];
		for (int i = 0; i < 7; i++) {
			m[i] = new TournamentMatch();
			m[i].state = (string)p["n" + (8 + i)] != string.Empty ? 1 : 0;
			m[i].playerA = Seat(p, 2 * i);
			m[i].playerB = Seat(p, 2 * i + 1);
		}
		Tournament t = new Tournament();
		t.qua1 = m[0];
		t.qua2 = m[1];
		t.qua3 = m[2];
		t.qua4 = m[3];
		t.sem1 = m[4];
		t.sem2 = m[5];
		t.fin = m[6];
		TournamentUI.tournament = t;
		if (menuScript != null && TournamentUI.isTournamentOpen)
			TournamentUI.Show();
	}

	PlayerInfo Seat (Hashtable p, int i) {
		if ((string)p["n" + i] == string.Empty)
			return null;
		PlayerInfo info = new PlayerInfo();
		info.playerName = (string)p["n" + i];
		if ((string)p["s" + i] != string.Empty)
			info.score = int.Parse((string)p["s" + i]);
		return info;
	}
}

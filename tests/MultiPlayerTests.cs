// Rooms and the tournament: the game against a raw TCP client that the test drives with
// Packet lines, on the match server started in-process.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test and calls Dispose after it, so every test gets its own
/// port and its own server.
/// </summary>
public class MultiPlayerTests : IDisposable
{
	readonly int port;
	TcpClient raw;
	StreamReader rawIn;

	public MultiPlayerTests()
	{
		// A listener on port 0 takes a free port from the system and stops at once, so the match
		// server or the silent listener can bind it; MATCH_SERVER then points the game at that
		// port.
		TcpListener t = new TcpListener(IPAddress.Loopback, 0);
		t.Start();
		port = ((IPEndPoint)t.LocalEndpoint).Port;
		t.Stop();
		Environment.SetEnvironmentVariable("MATCH_SERVER", "127.0.0.1:" + port);
	}

	public void Dispose()
	{
		// raw is set only by Start, so the server is stopped only in tests that started it.
		if (raw != null)
			MatchServer.Stop();
		// The version is static and AnOutdatedClientIsToldToUpdate raises it to 101, so it is
		// reset here for the next test.
		MatchServer.version = "100";
		Environment.SetEnvironmentVariable("MATCH_SERVER", null);
	}

	// The server, the game in its menu, and the raw client logged in as Rawbot.
	void Start()
	{
		// The server must be up before the game and the raw client connect; Rawbot logs in at rank
		// 3 with version 100 and waits for its login reply.
		MatchServer.Start(port);
		TestGame.Start();
		raw = new TcpClient("127.0.0.1", port);
		// A read that gets nothing within 5 seconds throws instead of blocking the test.
		raw.ReceiveTimeout = 5000;
		rawIn = new StreamReader(raw.GetStream());
		Raw("login", "id", "r1", "name", "Rawbot", "rank", "3", "ver", "100");
		Expect("login");
	}

	void Raw(string type, params string[] pairs)
	{
		Raw(raw, type, pairs);
	}

	static void Raw(TcpClient client, string type, params string[] pairs)
	{
		Packet p = new Packet(type);
		// The pairs alternate key and value, so an odd count would index past the end of the
		// array.
		for (int i = 0; i < pairs.Length; i += 2)
			p.Set(pairs[i], pairs[i + 1]);
		client.GetStream().Write(Encoding.UTF8.GetBytes(p.ToJson()));
	}

	// The raw client's next line of that type.
	Hashtable Expect(string type)
	{
		return Expect(rawIn, type);
	}

	static Hashtable Expect(StreamReader input, string type)
	{
		// Lines of other types are read and dropped, so a later Expect for a type that was skipped
		// here will not see that line.
		Hashtable h;
		do
			h = (Hashtable)OldPrime31.Json.jsonDecode(input.ReadLine());
		while ((string)h["t"] != type);
		return h;
	}

	static void Until(Func<bool> ok)
	{
		// Up to 300 rounds of a 5 ms sleep plus one frame give the server thread and the socket
		// time to deliver; the final Assert reports a condition that never came true.
		for (int i = 0; i < 300 && !ok(); i++)
		{
			Thread.Sleep(5);
			Engine.Frame();
		}
		Assert.True(ok());
	}

	static bool Shows(string text)
	{
		return Commands.Screen().Contains(text);
	}

	void LogIn(string button)
	{
		TestGame.Run("send Menu " + button);
		// The mode button opens a wait box during login, and Play is pressed only once that box is
		// gone.
		Until(() => MessageBox.messageType == MessageBoxType.None);
		TestGame.Run("send Menu BtnPlay");
	}

	void Join()
	{
		// Rawbot joins room 1 first, so the room list shows Room1 before the game clicks it, and
		// the server then starts the match with the game as Rawbot's opponent.
		Raw("join", "room", "1");
		LogIn("BtnMulti");
		Until(() => Shows("Room1/Coins: 500"));
		TestGame.Run("send MultiPage/RoomList/Panel/Room1 OnClick");
		Assert.Equal("Player", Expect("start")["oname"]);
		Until(() => Application.loadedLevelName == "Game");
		Assert.Contains("Hud/OpponentName: Rawbot", Commands.Screen());
		TestGame.Run("wait 2");
	}

	[Fact]
	public void TwoPlayersInARoomSeeEachOthersScoreAndTheWinnerIsPaid()
	{
		Start();
		Join();
		// After the swipe, the score line the raw client receives is expected to carry 30.
		TestGame.Run("swipe 240 100 240 350");
		TestGame.Run("wait 3");
		Assert.Equal("30", Expect("score")["s"]);
		Raw("done", "s", "20");
		Until(() => Shows("OpponentScore: 20"));
		int coins = Setting.lastCoins;
		// After the 60 seconds, Rawbot's end line reports win 0, and the game adds 500 coins and
		// shows MultiOver.
		TestGame.Run("wait 60");
		Assert.Equal("0", Expect("end")["win"]);
		Until(() => Shows("MultiOver"));
		Assert.Equal(coins + 500, Setting.lastCoins);
		TestGame.Run("send Game BtnMenu");
		Until(() => Application.loadedLevelName == "Menu");
		// Going back to the menu leaves the match connection closed.
		Assert.False(GameObject.Find("MultiPlayer").GetComponent<MultiPlayer>().Connection.isConnected());
	}

	[Fact]
	public void EscapeMidMatchLetsTheOtherWin()
	{
		Start();
		Join();
		TestGame.Run("send Game BtnMenu");
		// Ok confirms leaving; Rawbot's end line reports win 1 with 500 coins.
		TestGame.Run("send MessageBox Ok");
		Hashtable end = Expect("end");
		Assert.Equal("1", end["win"]);
		Assert.Equal("500", end["coins"]);
		Until(() => Application.loadedLevelName == "Menu");
	}

	[Fact]
	public void ServerDownOrSilentShowsTheConnectionMessages()
	{
		TestGame.Start();
		// Nothing is listening yet, so the connect fails with MPConnError.
		TestGame.Run("send Menu BtnMulti");
		Assert.True(Shows(Localization.Get("MPConnError")));
		TestGame.Run("send MessageBox Ok");
		// A server that never answers: the wait box's cancel disconnects.
		TcpListener silent = new TcpListener(IPAddress.Loopback, port);
		silent.Start();
		TestGame.Run("send Menu BtnMulti");
		// The accept returns the game's connection; the listener never writes to it, so the game
		// stays in its login wait box.
		TcpClient s = silent.AcceptTcpClient();
		Assert.True(Shows(Localization.Get("MPWaitForLogin")));
		TestGame.Run("send MessageBox Cancel");
		s.ReceiveTimeout = 5000;
		StreamReader r = new StreamReader(s.GetStream());
		// The game's first line is its login, and after Cancel ReadLine returns null because the
		// game has closed the socket.
		Assert.Contains("login", r.ReadLine());
		Assert.Null(r.ReadLine());
		// The cancelled wait does not reconnect later.
		TestGame.Run("wait 11");
		// After 11 seconds of engine time no new connection is waiting on the listener.
		Assert.False(silent.Pending());
		silent.Stop();
	}

	[Fact]
	public void ADroppedConnectionShowsItsMessage()
	{
		Start();
		LogIn("BtnMulti");
		// Stopping the server after login drops the connection, and the menu shows MPConnClosed.
		MatchServer.Stop();
		Until(() => Shows(Localization.Get("MPConnClosed")));
	}

	[Fact]
	public void ADroppedConnectionMidMatchEndsItBackToTheMenu()
	{
		Start();
		Join();
		MatchServer.Stop();
		Until(() => Shows(Localization.Get("MPConnClosed")));
		// A drop during a match marks the game as ended, and Ok on the message returns to the
		// menu.
		Assert.True(Setting.gameEnded);
		TestGame.Run("send MessageBox Ok");
		Until(() => Application.loadedLevelName == "Menu");
	}

	[Fact]
	public void AnOutdatedClientIsToldToUpdate()
	{
		Start();
		// The server now expects 101 while the game sends 100, so the game is told to update.
		MatchServer.version = "101";
		TestGame.Run("send Menu BtnMulti");
		Until(() => Shows(Localization.Get("MPUpdate")));
	}

	[Fact]
	public void TournamentSeatsPlayersPlaysTheFirstMatchAndBackLeaves()
	{
		Start();
		LogIn("BtnTournament");
		// The game is seated first in Match1; back then closes the tournament view.
		Until(() => Shows("Tournament/Match1/NameA: Player"));
		Engine.KeyUp(KeyCode.Escape);
		Engine.Frame();
		Assert.False(TournamentUI.isTournamentOpen);
		// A real-time pause gives the server time to handle the leave before Rawbot asks for a
		// seat.
		Thread.Sleep(300);
		Raw("tour");
		// Rawbot now holds the first seat, so the back key gave up the game's seat; Play seats the
		// game second and starts the match.
		Assert.Equal("Rawbot", Expect("tour")["n0"]);
		TestGame.Run("send Menu BtnPlay");
		Assert.Equal("Player", Expect("start")["oname"]);
		Assert.Equal("Player", Expect("tour")["n1"]);
		Until(() => Application.loadedLevelName == "Game");
		Raw("done", "s", "90");
		Until(() => Shows("OpponentScore: 90"));
		// The game never shoots, so Rawbot's 90 wins, the game's tournament ends and seat 1's
		// score is 0.
		TestGame.Run("wait 62");
		Until(() => Shows("MultiOver"));
		Assert.True(((GameScript)UnityEngine.Object.FindObjectOfType(typeof(GameScript))).tourEnded);
		Assert.Equal("0", Expect("tour")["s1"]);
	}

	[Fact]
	public void AWonRoundShowsItsResultThenTheNextRoundLoads()
	{
		Start();
		// Ann and Bob play Match1 first: Bob waits in the semi-final.
		TcpClient ann = new TcpClient("127.0.0.1", port), bob = new TcpClient("127.0.0.1", port);
		StreamReader annIn = new StreamReader(ann.GetStream()), bobIn = new StreamReader(bob.GetStream());
		Raw(ann, "login", "id", "a1", "name", "Ann", "rank", "1", "ver", "100");
		Raw(ann, "tour");
		Expect(annIn, "tour");
		Raw(bob, "login", "id", "b1", "name", "Bob", "rank", "1", "ver", "100");
		Raw(bob, "tour");
		Expect(bobIn, "start");
		// Bob scores 20 against Ann's 0 and gets his end line, which leaves him waiting for the
		// next round.
		Raw(ann, "done", "s", "0");
		Raw(bob, "done", "s", "20");
		Expect(bobIn, "end");
		// Rawbot joins next and the game logs in, so the game goes straight into a match against
		// Rawbot.
		Raw("tour");
		LogIn("BtnTournament");
		Until(() => Application.loadedLevelName == "Game");
		TestGame.Run("wait 2");
		TestGame.Run("swipe 240 100 240 350");
		Raw("done", "s", "10");
		TestGame.Run("wait 62");
		// The game wins 30 to 10, and 3 seconds later the next round loads with Bob as the
		// opponent and MultiOver gone.
		Until(() => Shows("You won! 30 - 10"));
		TestGame.Run("wait 3");
		Until(() => Shows("Hud/OpponentName: Bob") && !Shows("MultiOver"));
		ann.Close();
		bob.Close();
	}
}

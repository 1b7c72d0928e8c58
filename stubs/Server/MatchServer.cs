// Stand-in for the game's match server: TCP on 127.0.0.1, one JSON object a line, all values strings.
// Client: login(id,name,rank,ver) name(name) rooms join(room) score(s) done(s) leave tour untour.
// Server: login(msg) update error(msg) rooms(n,r0..,c0..) start(name,coins,time,oname,orank,tour)
// score(s) end(win,coins,s,os,over) tour(id,n0..n14,s0..s13). It pairs real clients and plays for nobody.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;

public static class MatchServer
{
	public static string version = "100", notice = "";
	static readonly string[] roomNames = { "Rookie", "Pro", "Star" };
	static readonly int[] roomCoins = { 100, 500, 1000 };
	static readonly object sync = new object();
	static TcpListener listener;
	static List<Client> clients = new List<Client>();
	static Client[] waiting = new Client[3];
	// Tournament: seats 0-7; match m is slots 2m and 2m+1, its winner goes to slot 8+m (14: champion).
	static Client[] slots = new Client[15];
	static string[] scores = new string[14];
	static int tourId = 1;

	class Client
	{
		public TcpClient tcp;
		public StreamWriter w;
		public string name = "", rank = "0";
		public Client opp;
		public int room = -1, match = -1, score;
		public bool done, inTour;
	}

	public static void Start(int port)
	{
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("match server on 127.0.0.1:" + port);
		TcpListener l = listener;
		new Thread(() =>
		{
			try
			{
				while (true)
				{
					TcpClient t = l.AcceptTcpClient();
					new Thread(() => Serve(t)) { IsBackground = true }.Start();
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
	}

	public static void Stop()
	{
		listener.Stop();
		lock (sync)
		{
			foreach (Client c in clients)
				c.tcp.Close();
			clients.Clear();
			waiting = new Client[3];
			ResetTour();
		}
	}

	static void Serve(TcpClient t)
	{
		Client c = new Client { tcp = t, w = new StreamWriter(t.GetStream()) { AutoFlush = true } };
		lock (sync)
			clients.Add(c);
		try
		{
			StreamReader r = new StreamReader(t.GetStream());
			string line;
			while ((line = r.ReadLine()) != null)
			{
				Console.WriteLine("match < " + line);
				Dictionary<string, string> p = JsonSerializer.Deserialize<Dictionary<string, string>>(line);
				lock (sync)
					Handle(c, p);
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("match: " + e.Message);
		}
		lock (sync)
		{
			Untour(c);
			clients.Remove(c);
		}
		t.Close();
	}

	static Dictionary<string, string> P(params object[] kv)
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		for (int i = 0; i < kv.Length; i += 2)
			d[(string)kv[i]] = kv[i + 1].ToString();
		return d;
	}

	static void Send(Client c, Dictionary<string, string> d)
	{
		string line = JsonSerializer.Serialize(d);
		Console.WriteLine("match > " + line);
		try { c.w.WriteLine(line); } catch (Exception) { }
	}

	static void Handle(Client c, Dictionary<string, string> p)
	{
		switch (p["t"])
		{
			case "login":
				if (p["ver"] != version)
				{
					Send(c, P("t", "update"));
					return;
				}
				c.rank = p["rank"];
				goto case "name";
			case "name":
				c.name = p["name"];
				if (p["t"] == "login")
					Send(c, P("t", "login", "msg", notice));
				else if (c.inTour)
					Bracket();
				break;
			case "rooms":
				Dictionary<string, string> d = P("t", "rooms", "n", roomNames.Length);
				for (int i = 0; i < roomNames.Length; i++)
				{
					d["r" + i] = roomNames[i];
					d["c" + i] = roomCoins[i].ToString();
				}
				Send(c, d);
				break;
			case "join":
				Leave(c);
				int r = int.Parse(p["room"]);
				if (waiting[r] == null)
					waiting[r] = c;
				else
				{
					Pair(waiting[r], c, r, -1);
					waiting[r] = null;
				}
				break;
			case "score":
			case "done":
				c.score = int.Parse(p["s"]);
				if (c.opp == null)
					break;
				Send(c.opp, P("t", "score", "s", c.score));
				c.done = p["t"] == "done";
				// The one who finished first wins a draw.
				if (c.done && c.opp.done)
					End(c.score > c.opp.score ? c : c.opp);
				break;
			case "leave":
				Leave(c);
				break;
			case "tour":
				if (c.inTour)
				{
					Bracket();
					break;
				}
				int seat = 0;
				while (seat < 8 && (slots[seat] != null || slots[8 + seat / 2] != null))
					seat++;
				if (seat == 8)
				{
					Send(c, P("t", "error", "msg", "MPTourFull"));
					return;
				}
				Leave(c);
				c.inTour = true;
				slots[seat] = c;
				Next();
				break;
			case "untour":
				Untour(c);
				break;
		}
	}

	static void Pair(Client a, Client b, int room, int m)
	{
		a.opp = b;
		b.opp = a;
		foreach (Client x in new Client[] { a, b })
		{
			x.room = room;
			x.match = m;
			x.score = 0;
			x.done = false;
			Send(x, P("t", "start", "name", m < 0 ? roomNames[room] : "Match" + (m + 1), "coins", m < 0 ? roomCoins[room] : 0,
				"time", 60, "oname", x.opp.name, "orank", x.opp.rank, "tour", m < 0 ? 0 : 1));
		}
	}

	static void End(Client w)
	{
		Client l = w.opp;
		w.opp = l.opp = null;
		int m = w.match;
		if (m >= 0)
		{
			int i = slots[2 * m] == w ? 2 * m : 2 * m + 1;
			scores[i] = w.score.ToString();
			scores[i ^ 1] = l.score.ToString();
			slots[8 + m] = w;
		}
		Send(w, P("t", "end", "win", 1, "coins", m < 0 ? roomCoins[w.room] : 0, "s", w.score, "os", l.score, "over", m == 6 ? 1 : 0));
		Send(l, P("t", "end", "win", 0, "coins", 0, "s", l.score, "os", w.score, "over", 1));
		w.match = l.match = -1;
		if (m >= 0)
			Next();
	}

	// Leaves the room queue or the match: the other wins unless this one has finished.
	static void Leave(Client c)
	{
		for (int i = 0; i < waiting.Length; i++)
			if (waiting[i] == c)
				waiting[i] = null;
		if (c.opp != null && !c.done)
			End(c.opp);
	}

	static void Untour(Client c)
	{
		Leave(c);
		if (!c.inTour)
			return;
		c.inTour = false;
		for (int i = 0; i < 14; i++)
			if (slots[i] == c && slots[8 + i / 2] == null)
				slots[i] = null;
		if (Array.Exists(slots, x => x != null && x.inTour))
			Bracket();
		else
			ResetTour();
	}

	static void ResetTour()
	{
		slots = new Client[15];
		scores = new string[14];
		tourId++;
	}

	// Starts each match whose two players are seated and free, then tells everyone seated the bracket.
	static void Next()
	{
		for (int m = 0; m < 7; m++)
		{
			Client a = slots[2 * m], b = slots[2 * m + 1];
			if (a != null && b != null && slots[8 + m] == null && a.opp == null && b.opp == null && a.inTour && b.inTour)
				Pair(a, b, -1, m);
		}
		Bracket();
	}

	static void Bracket()
	{
		Dictionary<string, string> d = P("t", "tour", "id", tourId);
		for (int i = 0; i < 15; i++)
		{
			d["n" + i] = slots[i] == null ? "" : slots[i].name;
			if (i < 14)
				d["s" + i] = scores[i] ?? "";
		}
		foreach (Client c in clients)
			if (c.inTour)
				Send(c, d);
	}
}

using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// The TCP line connection to the match server. A background thread reads the lines into a queue
/// that the MultiPlayer empties in Update; a null line tells that the server dropped the connection.
/// </summary>
public class Connection
{
	TcpClient tcp;
	StreamWriter writer;
	Queue<string> lines = new Queue<string>();

	public bool Open(string address)
	{
		Close();
		string[] a = address.Split(':');
		try {
			tcp = new TcpClient();
			tcp.Connect(a[0], int.Parse(a[1]));
		} catch (SocketException e) {
			Debug.Log("MultiPlayer connect " + address + ": " + e.Message);
			tcp = null;
			return false;
		}
		writer = new StreamWriter(tcp.GetStream());
		writer.AutoFlush = true;
		StreamReader reader = new StreamReader(tcp.GetStream());
		Queue<string> q = lines;
		new Thread(() => {
			string line;
			do {
				try { line = reader.ReadLine(); } catch (System.Exception) { line = null; }
				lock (q) q.Enqueue(line);
			} while (line != null);
		}) { IsBackground = true }.Start();
		return true;
	}

	public bool isConnected()
	{
		return tcp != null;
	}

	public void Send(Packet p)
	{
		if (tcp == null)
			return;
		Debug.Log("MultiPlayer > " + p.ToJson().Trim());
		try { writer.Write(p.ToJson()); } catch (IOException) { }
	}

	// False when no line waits; true with a null line when the connection is gone.
	public bool Read(out string line)
	{
		line = null;
		lock (lines) {
			if (lines.Count == 0)
				return false;
			line = lines.Dequeue();
			return true;
		}
	}

	public void Close()
	{
		if (tcp != null)
			tcp.Close();
		tcp = null;
		lines = new Queue<string>();
	}
}

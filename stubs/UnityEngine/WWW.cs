// Engine stand-in: Unity 4's WWW and WWWForm over real HTTP; host names map through WWW_HOSTS (name=127.0.0.1:port,...).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Requests start in the constructor on one shared HttpClient; hosts outside the WWW_HOSTS
	/// table other than loopback fail at once with a resolve error, and every result property
	/// blocks until the request ends.
	/// </summary>
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string k, string v) => fields.Add(new KeyValuePair<string, string>(k, v));
		public void AddField(string k, int v) => AddField(k, v.ToString());
	}

	public class WWW
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static Dictionary<string, string> hosts = new Dictionary<string, string>();
		readonly Task task;
		byte[] _bytes;
		string _error;

		internal static void ReadHosts() => hosts = (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "").Split(',')
			.Select(p => p.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim());

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields)) { }

		WWW(string url, HttpContent post)
		{
			Uri u;
			try { u = new Uri(url); } catch (Exception e) { _error = e.Message; task = Task.CompletedTask; return; }
			var b = new UriBuilder(u);
			if (hosts.TryGetValue(u.Host, out var h)) { var p = h.Split(':'); b.Host = p[0]; b.Port = p.Length > 1 ? int.Parse(p[1]) : 80; }
			else if (u.Host != "127.0.0.1" && u.Host != "localhost") { _error = "Couldn't resolve host '" + u.Host + "'"; task = Task.CompletedTask; return; }
			task = Run(b.Uri, post);
		}

		async Task Run(Uri u, HttpContent post)
		{
			try
			{
				using (var r = post == null ? await http.GetAsync(u) : await http.PostAsync(u, post))
				{
					_bytes = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (TaskCanceledException) { _error = "Request timeout"; }
			catch (Exception) { _error = "couldn't connect to host"; }
		}

		// The frame loop stays single-threaded: asking whether a request is done waits for it.
		public bool isDone { get { task.Wait(); return true; } }
		public string error => isDone ? _error : null;
		public byte[] bytes => isDone ? _bytes ?? new byte[0] : null;
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
	}
}

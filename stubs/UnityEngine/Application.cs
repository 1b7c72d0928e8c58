// Engine stand-in: Unity 4's Application, Screen, Time, Input, PlayerPrefs, Resources, Debug and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, WP8Player = 20 }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static string persistentDataPath { get; private set; }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static bool isPlaying => true;
		public static int targetFrameRate { get; set; }
		internal static void Reset(string dir) { platform = RuntimePlatform.Android; persistentDataPath = dir; loadedLevel = -1; loadedLevelName = ""; }
		public static void LoadLevel(int i) => Engine.Load(i);
		public static void LoadLevel(string n) => Engine.Load(n);
		public static AsyncOperation LoadLevelAsync(int i) => Engine.Load(i);
		public static AsyncOperation LoadLevelAsync(string n) => Engine.Load(n);
		public static void Quit() => Engine.quitRequested = true;
		public static void OpenURL(string url) => Engine.Write("OpenURL " + url);
	}

	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }

	public static class Screen
	{
		public static int width => 480;
		public static int height => 800;
		public static ScreenOrientation orientation { get; set; }
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float deltaTime => 0.02f * timeScale;
		public static float fixedDeltaTime => 0.02f;
		public static float time => (float)Engine.time;
		public static float realtimeSinceStartup => (float)Engine.realtime;
		public static int frameCount => Engine.frame;
	}

	public enum KeyCode { None = 0, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public Vector2 position; public TouchPhase phase; }

	// Set by the host (Engine.Swipe, Engine.KeyUp) for one frame at a time.
	public static class Input
	{
		internal static HashSet<KeyCode> pendingUp = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Touch[] t = new Touch[0];
		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; }
		public static int touchCount => t.Length;
		public static Touch GetTouch(int i) => t[i];
		public static bool GetMouseButtonDown(int b) => touchCount > 0 && t[0].phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int b) => touchCount > 0 && t[0].phase == TouchPhase.Ended;
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
		internal static void Clear() { pendingUp.Clear(); up.Clear(); Set(Vector2.zero, TouchPhase.Canceled); acceleration = Vector3.zero; }
		internal static void Set(Vector2 p, TouchPhase ph) { mousePosition = p; t = ph == TouchPhase.Canceled ? new Touch[0] : new[] { new Touch { position = p, phase = ph } }; }
		internal static void Begin() { up = pendingUp; pendingUp = new HashSet<KeyCode>(); }
	}

	// Saved in <persistentDataPath>/prefs.txt: one "type key value" line each, with \ escapes for \, tab, CR and LF.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> d = new Dictionary<string, object>();
		static string File => Path.Combine(Application.persistentDataPath ?? ".", "prefs.txt");
		static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unesc(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				var c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				b.Append(c);
			}
			return b.ToString();
		}
		internal static void Load()
		{
			d.Clear();
			if (!System.IO.File.Exists(File)) return;
			foreach (var l in System.IO.File.ReadAllLines(File))
			{
				var p = l.Split('\t');
				if (p.Length < 3) continue;
				var v = Unesc(p[2]);
				d[Unesc(p[1])] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}
		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(File)));
			System.IO.File.WriteAllLines(File, d.Select(k => (k.Value is int ? "i" : k.Value is float ? "f" : "s") + "\t" + Esc(k.Key) + "\t" + Esc(Convert.ToString(k.Value, CultureInfo.InvariantCulture))));
		}
		static void Set(string k, object v) { d[k] = v; Save(); }
		public static void SetInt(string k, int v) => Set(k, v);
		public static void SetFloat(string k, float v) => Set(k, v);
		public static void SetString(string k, string v) => Set(k, v ?? "");
		public static int GetInt(string k, int def = 0) => d.TryGetValue(k, out var v) && v is int i ? i : def;
		public static float GetFloat(string k, float def = 0) => d.TryGetValue(k, out var v) && v is float f ? f : def;
		public static string GetString(string k, string def = "") => d.TryGetValue(k, out var v) && v is string s ? s : def;
		public static bool HasKey(string k) => d.ContainsKey(k);
		public static void DeleteKey(string k) { if (d.Remove(k)) Save(); }
		public static void DeleteAll() { d.Clear(); Save(); }
	}

	public class TextAsset : Object { public string text { get; internal set; } }

	public static class Resources
	{
		// A registered prefab, else a file under <app dir>/Resources/<path>.* (image: Texture2D, audio: AudioClip, else TextAsset), else null.
		public static Object Load(string path)
		{
			var a = Engine.Prefab(path);
			if (a != null) return a;
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			var n = Path.GetFileName(path);
			var f = Directory.Exists(dir) ? Directory.GetFiles(dir, n + ".*").OrderBy(x => x).FirstOrDefault() : null;
			if (f == null) return null;
			var b = System.IO.File.ReadAllBytes(f);
			Object o;
			switch (Path.GetExtension(f).ToLowerInvariant())
			{
				case ".png": case ".jpg": var t = new Texture2D(2, 2); t.LoadImage(b); o = t; break;
				case ".wav": case ".mp3": case ".ogg": o = new AudioClip(); break;
				default: o = new TextAsset { text = System.Text.Encoding.UTF8.GetString(b) }; break;
			}
			o.name = n;
			return Engine.assets[path] = o;
		}
	}

	public static class Debug
	{
		public static void Log(object m) => Engine.Write(m?.ToString() ?? "Null");
		public static void LogError(object m) => Log(m);
	}

	public sealed class HideInInspector : Attribute { }
	public sealed class SerializeField : Attribute { }
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
}

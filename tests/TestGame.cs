// Starts the game as the host does, each test with a fresh engine and its own prefs folder.
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
	static string folder;
	static string platform;

	public static void Start(string platformName = "Android", float seconds = 0.5f)
	{
		folder = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		platform = platformName;
		Restart(seconds);
	}

	// A new launch on the same saved prefs: back to the menu.
	public static void Restart(float seconds = 0.5f)
	{
		Engine.Reset(folder);
		Engine.quiet = true;
		Application.platform = (RuntimePlatform)System.Enum.Parse(typeof(RuntimePlatform), platform);
		// A new process starts with no plugin handlers and no SDK bridge.
		const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		foreach (System.Type t in typeof(SwiftSDK).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(statics))
				if (typeof(System.Delegate).IsAssignableFrom(f.FieldType))
					f.SetValue(null, null);
		typeof(Adunion4Unity).GetField("mInstance", statics).SetValue(null, null);
		Setting.isInit = false;
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Wait(seconds);
	}

	public static string Run(string command)
	{
		return Commands.Run(command);
	}
}

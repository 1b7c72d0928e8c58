// Starts the game as the host does, each test with a fresh engine and its own prefs folder.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
	static string folder;
	static string platform;

	public static void Start(string platformName = "Android")
	{
		folder = Path.Combine(Path.GetTempPath(), "game-test-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		platform = platformName;
		Restart();
	}

	// A new launch on the same saved prefs: back to the menu.
	public static void Restart()
	{
		Engine.Reset(folder);
		Engine.quiet = true;
		Application.platform = (RuntimePlatform)System.Enum.Parse(typeof(RuntimePlatform), platform);
		Setting.isInit = false;
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Wait(0.5f);
	}

	public static string Run(string command)
	{
		return Commands.Run(command);
	}
}

// The start: registers the scenes, loads scene 0 and reads commands, one a line, from standard input.
// dotnet run --project host [-- --platform NAME] [--data FOLDER]
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		string platform = "Android", data = "data";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--platform")
				platform = args[i + 1];
			else if (args[i] == "--data")
				data = args[i + 1];
		}
		Directory.CreateDirectory(data);
		Engine.Reset(Path.GetFullPath(data));
		Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Frame();
		string line;
		while (!Engine.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			string output = Commands.Run(line);
			if (output != "")
				Console.WriteLine(output);
		}
	}
}

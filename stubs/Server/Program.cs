// Stands in for the game's servers: `--web PORT` (default 8080) and `--match PORT` (default 8090), both on 127.0.0.1, until killed.
using System.Threading;

public static class ServerProgram
{
	public static void Main(string[] args)
	{
		int web = 8080, match = 8090;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--web") web = int.Parse(args[i + 1]);
			if (args[i] == "--match") match = int.Parse(args[i + 1]);
		}
		WebServer.Start(web);
		MatchServer.Start(match);
		Thread.Sleep(Timeout.Infinite);
	}
}

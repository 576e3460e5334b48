// Stand-in for the game server, on this machine (127.0.0.1). Not a game server: plain answers
// from in-memory state. Options: --port N (0 = any free port), --version N (announce version N;
// the client is 212), --force-update (the announced update is forced;
// with the client's own version it reaches a client after login, 72), --maintenance (error 30).
// The daily gold gift goes out in the lobby once a day (in-process tests switch it on with DailyGift).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Server server = new Server { DailyGift = true };
			int port = 0;
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--port": port = int.Parse(args[++i]); break;
					case "--version": server.Version = int.Parse(args[++i]); break;
					case "--force-update": server.ForceUpdate = true; break;
					case "--maintenance": server.Maintenance = true; break;
				}
			}
			Console.WriteLine("listening on " + server.Start(port));
			Thread.Sleep(Timeout.Infinite);
		}
	}
}

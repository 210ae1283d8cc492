// Stand-in for the game's servers: starts it from the command line (dotnet run --project stubs/GameServer -- --urls http://127.0.0.1:5080).
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Hosting;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string sUrl = "http://127.0.0.1:5080";
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--urls" && i + 1 < args.Length) sUrl = args[i + 1];
				else if (args[i].StartsWith("--urls=")) sUrl = args[i].Substring("--urls=".Length);
			}
			WebApplication app = GameServerHost.Start(sUrl);
			Console.WriteLine("Game server stand-in listening on " + sUrl);
			app.WaitForShutdown();
		}
	}
}

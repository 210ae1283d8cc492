using System;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Builder;

// The game-server stand-in started in-process on a free loopback port; STANDIN_SERVER points the game at it.
public sealed class Server : IDisposable
{
	public readonly WebApplication App;
	public readonly string Url;

	public Server()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		Url = "http://127.0.0.1:" + port;
		App = GameServer.GameServerHost.Start(Url);
		Environment.SetEnvironmentVariable("STANDIN_SERVER", Url);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("STANDIN_SERVER", null);
		App.StopAsync().GetAwaiter().GetResult();
		((IDisposable)App).Dispose();
	}
}

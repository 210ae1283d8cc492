using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

// The launch path's state as a test needs it: the main menu with its session loaded, a quest line's road, a quest's
// button and window; and a server that answers every request with an empty reply.
public static class Session
{
	public static void MainMenu()
	{
		World.Fresh();
		LaunchScenes.Register();
		Host.LoadLevel("0_MainMenu");
		Assert.True(Host.Until(() => JSON.J.iQuestCount > 0 && JSON.J.my_QuestLine[1].iQuestCount > 0));
	}

	public static void Road(string line)
	{
		MainMenu();
		GLOBAL.SQuestLine = line;
		Host.LoadLevel("2_QuestRoad");
		// The road's own session request answered too, so its reply does not land in the middle of a test's taps.
		Assert.True(Host.Until(() => GameObject.Find("QuestButton(Clone)") != null && !JSON.J.bDownloading && !JSON.J.goLoadingBar.activeSelf));
		Host.Frames(2);
	}

	public static QuestButton Quest(string type)
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(QuestButton)).Cast<QuestButton>().First(q => q.myQuest.type == type);
	}

	// The road of the line, then the window of its quest of that type.
	public static void Open(string line, string type)
	{
		Road(line);
		Host.Tap(Quest(type).gameObject);
		Host.Frames(2);
	}

	public static PlayerState Player(Server server)
	{
		return server.App.GetState().Player(SystemInfo.deviceUniqueIdentifier);
	}

	// STANDIN_SERVER points at a server whose every reply is empty (with that status), until disposed.
	public static IDisposable EmptyReplies(int status = 200)
	{
		HttpListener l = Listen();
		new Thread(() => { try { while (true) { HttpListenerResponse r = l.GetContext().Response; r.StatusCode = status; r.Close(); } } catch (Exception) { } }) { IsBackground = true }.Start();
		return new Closer(() => { Environment.SetEnvironmentVariable("STANDIN_SERVER", null); l.Stop(); });
	}

	// A listener on a free loopback port, with STANDIN_SERVER pointed at it.
	public static HttpListener Listen()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		HttpListener l = new HttpListener();
		l.Prefixes.Add("http://127.0.0.1:" + port + "/");
		l.Start();
		Environment.SetEnvironmentVariable("STANDIN_SERVER", "http://127.0.0.1:" + port);
		return l;
	}

	sealed class Closer : IDisposable
	{
		readonly Action close;
		public Closer(Action close) { this.close = close; }
		public void Dispose() { close(); }
	}
}

/*
 * Drives the launch path end to end against an in-process game server: each test resets the host
 * with World.Fresh, registers the launch scenes, loads a scene and works it with taps, drags and
 * frame steps through Host. It then checks the loaded scene's name, which objects can be found,
 * game globals, and the server's per-player state. Most tests hold a Server for their whole body,
 * so its disposal clears STANDIN_SERVER and stops the host. The error tests instead point
 * STANDIN_SERVER at a port with no listener, or at Session.EmptyReplies. The Session helpers build
 * on each other: Open calls Road, and Road calls MainMenu.
 */
using System;
using System.Linq;
using UnityEngine;
using GameServer;
using Xunit;

// L1-L10, L12: the launch path, the session and the quest road, from their starts against the server stand-in.
public class LaunchTests
{
	/// <summary>
	/// Screen midpoint, taken with integer division on the int screen size (a width of 1025 gives
	/// 512). A tap there hits no named button, and it is what moves the splash and pre-game scenes
	/// on in L1.
	/// </summary>
	static Vector3 Centre { get { return new Vector3(Screen.width / 2, Screen.height / 2, 0f); } }
	/// <summary>
	/// GameObject.Find only returns active objects, so Assert.Null(Find(...)) passes both when an
	/// object is missing and when it is inactive.
	/// </summary>
	static GameObject Find(string name) { return GameObject.Find(name); }

	[Fact]
	public void L1_SplashThenPreGameThenMainMenuOnTaps()
	{
		using (new Server())
		{
			// The reset has to come before Register and LoadLevel, so that no statics or
			// PlayerPrefs from an earlier test reach the scenes.
			World.Fresh();
			LaunchScenes.Register();
			Host.LoadLevel("_Splash");
			Host.Seconds(1f);
			Host.Tap(Centre);
			Assert.Equal("_PreGame", Application.loadedLevelName);
			// PlayGame appears some frames after the pre-game scene loads, so the test waits for
			// it before the second tap.
			Assert.True(Host.Until(() => Find("PlayGame") != null));
			Host.Seconds(1f);
			Host.Tap(Centre);
			Assert.Equal("0_MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void L2_VersionGateShowsPlayOrUpdateWithUdidAndVersion()
	{
		using (new Server())
		{
			World.Fresh();
			LaunchScenes.Register();
			Host.LoadLevel("_PreGame");
			Assert.True(Host.Until(() => Find("PlayGame") != null));
			Assert.Null(Find("GetUpdate"));
			Assert.Equal("Version # 1.3", Find("Version").GetComponent<TextMesh>().text);
			Assert.Equal("UDID#\n" + SystemInfo.deviceUniqueIdentifier, Find("UDID").GetComponent<TextMesh>().text);

			// The second half sets an older bundle version. The assignment has to come after
			// World.Fresh, because Fresh resets every assignable static. It also has to come
			// before the scene loads, so the version gate sees the old value and shows GetUpdate
			// instead of PlayGame.
			World.Fresh();
			TrackedBundleVersion.current = new TrackedBundleVersionInfo("1.2.0", (int)TrackedBundleVersionIndex.Version_1_2_0);
			LaunchScenes.Register();
			Host.LoadLevel("_PreGame");
			Assert.True(Host.Until(() => Find("GetUpdate") != null));
			Assert.Null(Find("PlayGame"));
			Host.Seconds(1f);
			Host.Tap(Centre);
			// On the update branch a tap leaves the pre-game scene loaded, whereas the same tap on
			// the play branch in L1 moves on to 0_MainMenu.
			Assert.Equal("_PreGame", Application.loadedLevelName);
		}
	}

	[Fact]
	public void L3_SessionFillsQuestLinesWithQuestNumbersAndCompletedCounts()
	{
		using (Server server = new Server())
		{
			// The player's completed quest is seeded before MainMenu, whose session request reads
			// it. That is why the web line reports one completed quest and quest 51 reports
			// completed as "1".
			Session.Player(server).Completed.Add("51");
			Session.MainMenu();
			QuestLine web = JSON.J.my_QuestLine[1];
			Assert.Equal("WebQuests_Q1_", web.quest_line_name);
			Assert.Equal(new[] { 51, 52, 53, 54, 55 }, web.iQuestNumbers.ToArray());
			Assert.Equal(1, web.iQuestsCompleted);
			Assert.Equal("1", JSON.J.GetQuest(51).completed);
			Assert.False(string.IsNullOrEmpty(JSON.J.sid));
		}
	}

	[Fact]
	public void L3_MoreQuestsThanSlotsStillFillTheLines()
	{
		using (new Server())
		{
			World.Fresh();
			LaunchScenes.Register();
			Host.LoadLevel("0_MainMenu");
			// The quest array is cut to seven slots after the scene loads, but the test only then
			// waits for the session. The reply therefore carries more quests than the array can
			// hold, and the web line must still receive all five of its numbers.
			JSON.J.Quests = JSON.J.Quests.Take(7).ToArray();
			Assert.True(Host.Until(() => JSON.J.my_QuestLine[1].iQuestCount > 0));
			Assert.Equal(new[] { 51, 52, 53, 54, 55 }, JSON.J.my_QuestLine[1].iQuestNumbers.ToArray());
		}
	}

	[Fact]
	public void L3_CurrentQuestFiresCompleteOrFailed()
	{
		using (Server server = new Server())
		{
			Session.Player(server).Completed.Add("51");
			Session.MainMenu();
			// result gathers one word per event, so the final string also checks the order: 51
			// (completed) fires complete and 52 (not completed) fires failed.
			string result = "";
			JSON.J.dOnQuestComplete += () => result += "complete ";
			JSON.J.dOnQuestFailed += () => result += "failed ";
			GLOBAL.IQuestNumber = 51;
			JSON.J.CheckCompleted();
			Assert.True(Host.Until(() => result != ""));
			GLOBAL.IQuestNumber = 52;
			JSON.J.CheckCompleted();
			// result is already non-empty at this point, so the second wait looks for "failed"
			// specifically.
			Assert.True(Host.Until(() => result.Contains("failed")));
			Assert.Equal("complete failed ", result);
		}
	}

	[Fact]
	public void L3_ServerDownOpensServerErrorOtherErrorsTheErrorWindowWithItsText()
	{
		World.Fresh();
		// This points at loopback port 1, where the connection is expected to fail. That should
		// open ServerError and not the general Error window.
		Environment.SetEnvironmentVariable("STANDIN_SERVER", "http://127.0.0.1:1");
		try
		{
			LaunchScenes.Register();
			Host.LoadLevel("0_MainMenu");
			Assert.True(Host.Until(() => Find("ServerError") != null));
			Assert.Null(Find("Error"));
		}
		finally { Environment.SetEnvironmentVariable("STANDIN_SERVER", null); }

		World.Fresh();
		// Every reply here is empty with status 500. The Error window shows the status text with a
		// line break that the scene puts in.
		using (Session.EmptyReplies(500))
		{
			LaunchScenes.Register();
			Host.LoadLevel("0_MainMenu");
			Assert.True(Host.Until(() => Find("Error") != null));
			Assert.Equal("500 Internal\nServer Error", Find("ErrorText").GetComponent<TextMesh>().text);
		}
	}

	[Fact]
	public void L3_EmptyReplyShowsNoInternetAndParsesNothing()
	{
		World.Fresh();
		// The replies are empty with status 200, so the request succeeds but carries nothing to
		// parse.
		using (Session.EmptyReplies())
		{
			LaunchScenes.Register();
			Host.LoadLevel("0_MainMenu");
			Assert.True(Host.Until(() => Find("CheckInternet") != null));
			// These extra frames give any later handling of the empty reply time to run, so the
			// error check below would catch a NullReference it logs.
			Host.Frames(3);
			Assert.Null(Find("ButtonGroup"));
			Assert.DoesNotContain(Host.Errors, e => e.Contains("NullReference"));
		}
	}

	[Fact]
	public void L4_TestConnectionChecksThenClosesTheWindow()
	{
		using (new Server())
		{
			Session.MainMenu();
			// This sets up the no-connection state by hand: it hides the menu's buttons and shows
			// the window held in goCheckInteret.
			Find("ButtonGroup").SetActive(false);
			JSON.J.goCheckInteret.SetActive(true);
			Host.Frames(2);
			TextMesh label = Find("Label").GetComponent<TextMesh>();
			Host.Tap(Find("TestConnection"));
			Assert.Equal("Checking...", label.text);
			// Unity's == treats a destroyed object as null, so this waits until the label's object
			// is destroyed. The scene name and the missing CheckInternet window then show the
			// window closed and the menu stayed loaded.
			Assert.True(Host.Until(() => label == null));
			Assert.Equal("0_MainMenu", Application.loadedLevelName);
			Assert.Null(Find("CheckInternet"));
		}
	}

	[Fact]
	public void L5_OneButtonPerEnabledLineAndTappingOneLoadsItsRoad()
	{
		using (new Server())
		{
			Session.MainMenu();
			Host.LoadLevel("1_Quests");
			Host.Frames(2);
			QuestLineButton[] buttons = UnityEngine.Object.FindObjectsOfType(typeof(QuestLineButton)).Cast<QuestLineButton>().ToArray();
			// The expected order is the order FindObjectsOfType returns, and the tap below depends
			// on index 1 being the web line.
			Assert.Equal(new[] { "QUAMEVIKLive_Q1_", "WebQuests_Q1_", "Phase2_Q1_", "Phase2_Q2_" }, buttons.Select(b => b.tmTitle.text).ToArray());
			Host.Tap(buttons[1].gameObject);
			Assert.Equal("2_QuestRoad", Application.loadedLevelName);
			Assert.Equal("WebQuests_Q1_", GLOBAL.CurrentQuestLine.quest_line_name);
		}
	}

	[Fact]
	public void L6_RoadPlacesButtonsAlongThePathAndOpensTheirWindows()
	{
		using (new Server())
		{
			Session.Road("WebQuests_Q1_");
			QuestButton[] buttons = UnityEngine.Object.FindObjectsOfType(typeof(QuestButton)).Cast<QuestButton>().ToArray();
			Assert.Equal(5, buttons.Length);
			// Five quests at a fifth of the path each: the second lies 0.235 of the way from marker 1 to marker 2.
			Vector3 second = buttons.First(b => b.myQuest.quest_id == "52").transform.position;
			Assert.Equal(new Vector3(1.59f, 1.88f, 0f).ToString(), second.ToString());
			// All five positions differ, so no two quests share a spot on the path.
			Assert.Equal(5, buttons.Select(b => b.transform.position.ToString()).Distinct().Count());

			Host.Tap(Session.Quest("YouTube").gameObject);
			Host.Frames(2);
			Assert.NotNull(Find("YouTubeWindow(Clone)"));
			Assert.NotNull(Find("Start"));
			// Road input is off while the quest window is open and comes back once Close is
			// tapped.
			Assert.False(RoadMapControls.rmc.bInput);
			Host.Tap(Find("Close"));
			Host.Frames(2);
			Assert.Null(Find("YouTubeWindow(Clone)"));
			Assert.True(RoadMapControls.rmc.bInput);

			float y = Find("RoadMap").transform.position.y;
			// This is an upward drag of 200 screen pixels; with input back on, it must move the
			// RoadMap.
			Host.Drag(new Vector3(50f, 300f, 0f), new Vector3(50f, 500f, 0f));
			Host.Frames(5);
			Assert.NotEqual(y, Find("RoadMap").transform.position.y);
		}
	}

	[Fact]
	public void L7_SceneQuestLoadsItsSceneWithTheLineToReturnTo()
	{
		using (new Server())
		{
			Session.Road("Phase2_Q1_");
			Host.Tap(Session.Quest("Scene").gameObject);
			Host.Frames(2);
			Host.Tap(Find("Start"));
			// One step is enough for Start to load the quest's scene.
			Host.Step();
			Assert.Equal("9_NewsFeed", Application.loadedLevelName);
			Assert.Equal("Phase2_Q1_", GLOBAL.ReturnToThisQuestLine.quest_line_name);
		}
	}

	[Fact]
	public void L8_QuestHelperWindowReportsTheRoundAndReturnsToTheRoad()
	{
		using (Server server = new Server())
		{
			Session.Road("Phase2_Q1_");
			Host.Tap(Session.Quest("MiniGame").gameObject);
			Host.Frames(2);
			Host.Tap(Find("Start"));
			Host.Step();
			Assert.Equal("7_MatchThree", Application.loadedLevelName);
			Assert.Equal(57, GLOBAL.iPlayARoundQuest);
			QuestHelperWindow qhw = null;
			// The helper window is built inside the loaded match-three scene with its parts wired
			// in by hand. Window, EndText and Black start out inactive.
			Host.Build(() =>
			{
				qhw = LaunchScenes.Obj("QuestHelper", new Vector3(0f, 0f, -5f)).AddComponent<QuestHelperWindow>();
				qhw.goWindow = LaunchScenes.Hidden("Window", qhw.transform);
				qhw.goStartText = LaunchScenes.Obj("StartText", Vector3.zero, qhw.goWindow.transform);
				qhw.goEndText = LaunchScenes.Hidden("EndText", qhw.goWindow.transform);
				qhw.goBlack = LaunchScenes.Hidden("Black", qhw.transform);
				qhw.CloseButton = LaunchScenes.Button("Close", new Vector3(5f, 7f, 0f), qhw.goWindow.transform);
				qhw.YesButton = LaunchScenes.Button("Yes", new Vector3(0f, -4f, 0f), qhw.goWindow.transform);
				qhw.NoButton = LaunchScenes.Button("No", new Vector3(0f, -7f, 0f), qhw.goWindow.transform);
			});
			// StartText sits under the inactive Window, so finding it shows the helper opened its
			// window on its own once it was built.
			Assert.NotNull(Find("StartText"));
			qhw.CheckForCompleted();
			// EndText starts inactive, so this waits until the completion check reports back and
			// the window shows it.
			Assert.True(Host.Until(() => Find("EndText") != null));
			Assert.Contains("57", Session.Player(server).Completed);
			Host.Tap(Find("Yes"));
			Assert.Equal("2_QuestRoad", Application.loadedLevelName);
			// Tapping Yes returns to the road and clears iPlayARoundQuest to -1.
			Assert.Equal(-1, GLOBAL.iPlayARoundQuest);
		}
	}

	[Fact]
	public void L8_AchievementHelperWindowCompletesTheQuestAndReplays()
	{
		using (Server server = new Server())
		{
			Session.Road("Phase2_Q1_");
			// The quest number is set before the helper is built, so CheckForCompleted reports
			// quest 142 to the server.
			GLOBAL.IQuestNumber = 142;
			int replays = 0;
			AchievementHelperWindow ahw = null;
			Host.Build(() =>
			{
				ahw = LaunchScenes.Obj("AchievementHelper", new Vector3(0f, 0f, -5f)).AddComponent<AchievementHelperWindow>();
				ahw.goWindow = LaunchScenes.Hidden("Window", ahw.transform);
				ahw.goEndText = LaunchScenes.Hidden("EndText", ahw.goWindow.transform);
				ahw.goBlack = LaunchScenes.Hidden("Black", ahw.transform);
				ahw.CloseButton = LaunchScenes.Button("Close", new Vector3(5f, 7f, 0f), ahw.goWindow.transform);
				ahw.YesButton = LaunchScenes.Button("Yes", new Vector3(0f, -4f, 0f), ahw.goWindow.transform);
				ahw.ReplayButton = LaunchScenes.Button("Replay", new Vector3(0f, -7f, 0f), ahw.goWindow.transform);
			});
			ahw.dOnReplayLevel += () => replays++;
			ahw.CheckForCompleted();
			Assert.True(Host.Until(() => Find("EndText") != null));
			Assert.Contains("142", Session.Player(server).Completed);
			Host.Tap(Find("Replay"));
			Assert.Equal(1, replays);
			// Replay hides Window as well as firing dOnReplayLevel once.
			Assert.Null(Find("Window"));
		}
	}

	[Fact]
	public void L9_L10_WebsiteAndYouTubeQuestsOpenTheirPageAndVerify()
	{
		using (Server server = new Server())
		{
			Session.Road("WebQuests_Q1_");
			// Both quest types go through the same window flow: open, Start, Verify, wait for
			// Completed, Close. The Website quest runs first, so its address is first in
			// OpenedURLs.
			foreach (string type in new[] { "Website", "YouTube" })
			{
				Host.Tap(Session.Quest(type).gameObject);
				Host.Frames(2);
				Host.Tap(Find("Start"));
				Assert.NotNull(Find("Verify"));
				Host.Tap(Find("Verify"));
				Assert.True(Host.Until(() => Find("Completed") != null));
				Host.Tap(Find("Close"));
				Host.Frames(2);
			}
			Assert.Equal("https://www.game.example/webquest", Host.OpenedURLs[0]);
			// The YouTube quest opens an OAuth authorization request and not a page address.
			Assert.StartsWith("https://accounts.google.com/o/oauth2/auth", Host.OpenedURLs[1]);
			Assert.Contains("52", Session.Player(server).Completed);
		}
	}

	[Fact]
	public void L12_WebsiteAndPdfButtonsOpenTheirUrl()
	{
		// No server is used here: the scene is just a camera and two buttons, each with its URL
		// component.
		World.Fresh();
		Host.Build(() =>
		{
			World.Camera();
			World.Button("Site", new Vector3(-4f, 0f, 0f)).gameObject.AddComponent<GoToWebsite>().url = "https://www.game.example/";
			World.Button("Pdf", new Vector3(4f, 0f, 0f)).gameObject.AddComponent<LoadPDF>().url = "https://www.game.example/rules.pdf";
		});
		// bSendMessage is switched on for each Button3D, as the match-three tests' Tapper does, so
		// the tap reaches GoToWebsite and LoadPDF.
		foreach (Button3D b in UnityEngine.Object.FindObjectsOfType(typeof(Button3D))) b.bSendMessage = true;
		Host.Tap(Find("Site"));
		Host.Tap(Find("Pdf"));
		Assert.Equal(new[] { "https://www.game.example/", "https://www.game.example/rules.pdf" }, Host.OpenedURLs.ToArray());
	}
}

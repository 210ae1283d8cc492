/*
 * Walks the AR scan quests end to end on the simulated host. Scenes are registered as builder
 * lambdas that wire UI, CameraCheck, TargetFound, trackable targets and the data-set loader, and
 * tests then trigger taps, target detections and timed steps. Results come from objects found by
 * name, from GLOBAL values and from the server's player record, where Done checks whether a quest
 * id is completed. A quest is picked the way the road picks it, by setting GLOBAL.SQuestLine and
 * GLOBAL.IQuestNumber after the main menu loads, and the Scan and Scan3D quest windows are
 * registered as prefabs that share one yes/no menu.
 */
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Vuforia;
using GameServer;
using Xunit;

// V1-V4: AR scan quests, from the quest window through the camera scene to the server's BadgeCheck, and the quest movie.
public class ScanTests
{
	static GameObject Find(string name) { return GameObject.Find(name); }
	static GameObject Obj(string name, Transform parent = null) { return LaunchScenes.Obj(name, Vector3.zero, parent); }
	static GameObject Hidden(string name, Transform parent = null) { return LaunchScenes.Hidden(name, parent); }
	/// <summary>
	/// global:: is needed because this class's own Session method hides the Session type by name.
	/// </summary>
	static bool Done(Server server, string quest) { return global::Session.Player(server).Completed.Contains(quest); }

	// The main menu with its session loaded, then the quest picked as the road does.
	static void Session(string line, int quest)
	{
		global::Session.MainMenu();
		GLOBAL.SQuestLine = line;
		GLOBAL.IQuestNumber = quest;
	}

	/// <summary>
	/// Builds the parts every scan scene shares: help text starts visible, while the loading, lore
	/// and success objects start hidden, so tests can watch which ones appear.
	/// </summary>
	static UI ScanUI()
	{
		LaunchScenes.Camera();
		Obj("E").AddComponent<E>();
		UI ui = Obj("UI").AddComponent<UI>();
		ui.goLoading = Hidden("Loading");
		ui.goHelpText = Obj("HelpText");
		ui.goLoreButton = Hidden("LoreButton");
		ui.goScanSuccess = Hidden("ScanSuccess");
		ui.goScanSuccessSmall = Hidden("ScanSuccessSmall");
		return ui;
	}

	/// <summary>
	/// V1 expects Spheres to be absent before the Scan tap and present after it.
	/// </summary>
	static TargetFound Spheres()
	{
		TargetFound tf = Obj("TargetFound").AddComponent<TargetFound>();
		tf.goSpheres = Obj("Spheres", tf.transform);
		tf.sphere = new[] { tf.goSpheres.AddComponent<Animation>() };
		tf.fRotateSpeed = 2f;
		return tf;
	}

	/// <summary>
	/// A detectable target named as in the data set, with a child renderer as its content;
	/// ShowToCamera on it simulates detection.
	/// </summary>
	static TrackableBehaviour Target(string dataSet, string name, Transform parent = null)
	{
		GameObject go = Obj(name, parent);
		LaunchScenes.Art("Content", Vector3.zero, go.transform);
		TrackableBehaviour tb = go.AddComponent<TrackableBehaviour>();
		tb.sDataSet = dataSet; tb.sTrackableName = name;
		return tb;
	}

	// 3_ARCamera with a camera check, the spheres and a Scan button.
	static void ScanScene()
	{
		UI ui = ScanUI();
		ui.goScanButton = LaunchScenes.Button("Scan", new Vector3(0f, -7f, 0f), null).gameObject;
		// The Scan button fires the ScanOn event when tapped.
		ui.goScanButton.GetComponent<Button3D>().sEventFired = "ScanOn";
		CameraCheck cc = Obj("CameraCheck").AddComponent<CameraCheck>();
		cc.reNoCamera = LaunchScenes.Art("NoCamera", Vector3.zero, null);
		// The no-camera art starts hidden; the phase-two test shows CameraCheck turning it on when
		// no webcam is registered.
		cc.reNoCamera.enabled = false;
		Spheres();
	}

	// ... and the scene's own image targets, one per quest number.
	static void TargetScene()
	{
		ScanScene();
		ImageSelection sel = Obj("ImageSelection").AddComponent<ImageSelection>();
		// Three targets, ImageTarget0 to ImageTarget2, in one data set; with quest 1, V1 expects
		// ImageTarget1 to stay and ImageTarget2 to be gone.
		sel.goImageTarget = Enumerable.Range(0, 3).Select(i => Target("QUAMEVIKLive_Q1", "ImageTarget" + i).gameObject).ToArray();
	}

	// 3_ARCamera that loads the quest line's data set: MyLoad_Scan, its targets, ScanResults_Scan and the Success/Message windows.
	static void DataSetScene(params string[] targets)
	{
		ScanUI();
		Windows w = Obj("Windows").AddComponent<Windows>();
		// Index 0 is the Success window and index 1 the Message window, which holds the message
		// text.
		w.goWindows = new[] { Hidden("Success"), Hidden("Message") };
		ScanResults_Scan srs = Obj("ScanResults").AddComponent<ScanResults_Scan>();
		srs.tmMessage = LaunchScenes.Text("MessageText", Vector3.zero, w.goWindows[1].transform);
		srs.loreButton = LaunchScenes.Button("Lore", new Vector3(0f, -7f, 0f), null);
		srs.closeButton = LaunchScenes.Button("CloseLore", new Vector3(5f, 7f, 0f), null);
		// The lore button starts hidden; V2 expects it to show after the Scan3D target.
		srs.goLoreButton = srs.loreButton.gameObject; srs.goLoreButton.SetActive(false);
		srs.goLoreWindow = Hidden("LoreWindow");
		Spheres();
		Obj("MyLoad").AddComponent<MyLoad_Scan>();
		foreach (string t in targets) Target("QUAMEVIKLive_Q1", t);
	}

	static void Content(params string[] scenes)
	{
		// Each named scene, when loaded, only creates Content_<name>, so a test proves which scene
		// loaded by finding that object; name is the value the lambda captures.
		foreach (string s in scenes) { string name = s; Host.RegisterScene(name, () => Obj("Content_" + name)); }
	}

	static Badge BadgeWindow()
	{
		Badge b = null;
		Host.Build(() =>
		{
			b = Obj("BadgeWindow").AddComponent<Badge>();
			b.reBadgeTexture = LaunchScenes.Art("BadgeArt", Vector3.zero, b.transform);
			b.reBadgeBG = LaunchScenes.Art("BadgeBG", Vector3.zero, b.transform);
			b.tmResults = LaunchScenes.Text("Results", Vector3.zero, b.transform);
			b.tmScanText = LaunchScenes.Text("ScanText", Vector3.zero, b.transform);
			b.tmScanLanyardText = LaunchScenes.Text("ScanLanyardText", Vector3.zero, b.transform);
			b.goComplete = Hidden("Complete", b.transform);
			b.goSparkleParticles = Hidden("Sparkles", b.transform);
			LaunchScenes.Art("Lanyard", Vector3.zero, b.transform).gameObject.AddComponent<LanyardIcon>();
		});
		// Two frames pass after building, before any of the window's text is read.
		Host.Frames(2);
		return b;
	}

	[Fact]
	public void V1_ScanButtonLoadsTheQuestTargetsSceneAndCompletesTheQuest()
	{
		using (Server server = new Server())
		{
			Session("QUAMEVIKLive_Q1_", 1);
			// A back-facing webcam makes CameraCheck report BACK and keep the no-camera art
			// hidden.
			Host.SetWebCams("Back Camera");
			Host.RegisterScene("3_ARCamera", TargetScene);
			Content("Scene1");
			Host.LoadLevel("3_ARCamera");
			Host.Frames(2);
			Assert.Equal("BACK", GLOBAL.CameraDirection);
			Assert.False(Find("NoCamera").GetComponent<Renderer>().enabled);
			Assert.NotNull(Find("ImageTarget1"));
			Assert.Null(Find("ImageTarget2"));
			Assert.Null(Find("Spheres"));

			// The Scan tap shows the spheres at once; about a second later the quest's content
			// scene and lore button appear and the help text is gone.
			Host.Tap(Find("Scan"));
			Assert.NotNull(Find("Spheres"));
			Host.Seconds(1.1f);
			Assert.NotNull(Find("Content_Scene1"));
			Assert.NotNull(Find("LoreButton"));
			Assert.Null(Find("HelpText"));
			// The server must record quest 1 and the session's copy must read locked "2".
			Assert.True(Host.Until(() => Done(server, "1") && JSON.J.GetQuest(1).locked == "2"));

			// A badge window opened afterward shows the complete state, the replay text and
			// sparkles, with the lanyard icon hidden.
			Badge b = BadgeWindow();
			Assert.Equal("Achievement Complete", b.tmResults.text);
			Assert.Equal("Replay", b.tmScanText.text);
			Assert.NotNull(Find("Sparkles"));
			Assert.False(Find("Lanyard").GetComponent<Renderer>().enabled);
		}
	}

	[Fact]
	public void V1_PhaseTwoLineNoCameraBadgeFailThenSuccessPanelAndMissionWindowCompleted()
	{
		using (Server server = new Server())
		{
			Session("Phase2_Q1_", 56);
			Host.RegisterScene("3_ARCamera", ScanScene);
			Host.LoadLevel("3_ARCamera");
			MissionWindow mw = null;
			Host.Build(() => { mw = Obj("MissionWindow").AddComponent<MissionWindow>(); mw.goCompleted = Hidden("MissionCompleted", mw.transform); });
			Badge b = BadgeWindow();
			// No webcam is registered, so the direction is NONE and the no-camera art shows.
			Assert.Equal("NONE", GLOBAL.CameraDirection);
			Assert.True(Find("NoCamera").GetComponent<Renderer>().enabled);
			// BadgeFail gives the failed look: Not Complete text and a badge alpha of 0.3.
			E.e.EventCheck("BadgeFail");
			Assert.Equal("Not Complete", b.tmResults.text);
			Assert.Equal(0.3f, b.reBadgeTexture.material.color.a);

			Host.Tap(Find("Scan"));
			Host.Seconds(1.1f);
			Assert.NotNull(Find("ScanSuccess"));
			// This line shows the ScanSuccess panel and no lore button.
			Assert.Null(Find("LoreButton"));
			Assert.True(Host.Until(() => Done(server, "56") && JSON.J.GetQuest(56).locked == "2"));
			// The badge window is switched off and on before it is read again, and it is then
			// expected to show the completed state.
			b.gameObject.SetActive(false);
			b.gameObject.SetActive(true);
			Host.Frames(2);
			Assert.Equal("Achievement Complete", b.tmResults.text);
			Assert.NotNull(Find("MissionCompleted"));
		}
	}

	[Fact]
	public void V1_QuestCompleteMarkShowsOnlyOnceTheQuestIsDoneWhateverWindowsOpen()
	{
		using (new Server())
		{
			Session("Phase2_Q1_", 56);
			Host.RegisterScene("3_ARCamera", () =>
			{
				ScanScene();
				UI ui = Find("UI").GetComponent<UI>();
				ui.reQuestComplete = LaunchScenes.Art("QuestComplete", Vector3.zero, null);
				ui.goRewards = Hidden("RewardsWindow");
				LaunchScenes.Button("Rewards", new Vector3(0f, 7f, 0f), null).sEventFired = "RewardsMenu";
			});
			Host.LoadLevel("3_ARCamera");
			// The mark stays off when Rewards is opened before the scan, and is on when Rewards is
			// opened after it.
			Renderer mark = UI.ui.reQuestComplete;
			Host.Tap(Find("Rewards"));
			Assert.False(mark.enabled);
			Host.Tap(Find("Scan"));
			Host.Seconds(1.1f);
			Host.Tap(Find("Rewards"));
			Assert.True(mark.enabled);
		}
	}

	[Fact]
	public void V2_TargetOfTheQuestInTheServersDataSetCompletesItAndShowsItsLore()
	{
		using (Server server = new Server())
		{
			Session("QUAMEVIKLive_Q1_", 1);
			// The data set is registered before the scene loads it, and three frames follow the
			// load.
			DataSet.Register("QUAMEVIKLive_Q1");
			Host.RegisterScene("3_ARCamera", () => DataSetScene("Target_1", "Target_2"));
			Host.LoadLevel("3_ARCamera");
			Host.Frames(3);

			// Detecting the quest's target shows the spheres, then the Message window with the
			// quest's lore text; only quest 1 is completed.
			Find("Target_1").GetComponent<TrackableBehaviour>().ShowToCamera(true);
			Assert.NotNull(Find("Spheres"));
			Assert.True(Host.Until(() => Find("Message") != null));
			Assert.Equal("The marker glows.", Find("MessageText").GetComponent<TextMesh>().text.Replace("\n", " "));
			Assert.True(Done(server, "1"));
			Assert.False(Done(server, "2"));
		}
	}

	[Fact]
	public void V2_AnotherQuestsTargetDoesNotCompleteAndAScan3DTargetLoadsItsScene()
	{
		using (Server server = new Server())
		{
			global::Session.Player(server).Completed.Add("1");
			Session("QUAMEVIKLive_Q1_", 2);
			DataSet.Register("QUAMEVIKLive_Q1");
			Content("Scene2");
			Host.RegisterScene("3_ARCamera", () => DataSetScene("Target_12", "Target_2"));
			Host.LoadLevel("3_ARCamera");
			Host.Frames(3);

			// Target_12 is not quest 2's target: a second later there are no spheres and no
			// completion.
			Find("Target_12").GetComponent<TrackableBehaviour>().ShowToCamera(true);
			Host.Seconds(1f);
			Assert.Null(Find("Spheres"));
			Assert.False(Done(server, "2"));

			// Quest 2's target completes it and loads Scene2; the Lore button shows instead of the
			// Message window and opens the lore window.
			Find("Target_2").GetComponent<TrackableBehaviour>().ShowToCamera(true);
			Assert.True(Host.Until(() => Done(server, "2") && !JSON.J.bDownloading));
			Assert.NotNull(Find("Content_Scene2"));
			Assert.NotNull(Find("Lore"));
			Assert.Null(Find("Message"));
			Host.Tap(Find("Lore"));
			Assert.NotNull(Find("LoreWindow"));
		}
	}

	[Fact]
	public void V3_ScanQuestWindowYesOpensTheCameraAndCompletedScan3DReplaysItsScene()
	{
		using (Server server = new Server())
		{
			global::Session.Player(server).Completed.Add("2");
			Session("QUAMEVIKLive_Q1_", 1);
			RegisterScanWindows();
			Content("Scene2");
			Host.LoadLevel("2_QuestRoad");
			Assert.True(Host.Until(() => Find("QuestButton(Clone)") != null && !JSON.J.bDownloading));
			Host.Frames(2);

			Host.Tap(Quest("Scan").gameObject);
			Host.Frames(2);
			Host.Tap(Find("Start"));
			Host.Frames(2);
			// Start closes the quest window and leaves the yes/no menu, whose Yes loads the AR
			// scene.
			Assert.Null(Find("ScanWindow(Clone)"));
			Host.Tap(Find("Yes"));
			Assert.Equal("3_ARCamera", Application.loadedLevelName);

			Host.LoadLevel("2_QuestRoad");
			Assert.True(Host.Until(() => Find("QuestButton(Clone)") != null && !JSON.J.bDownloading));
			Host.Frames(2);
			Host.Tap(Quest("Scan3D").gameObject);
			Host.Frames(2);
			// In its completed state the Scan3D window's Replay loads the quest's scene directly.
			Host.Tap(Find("Replay"));
			Assert.Equal("Scene2", Application.loadedLevelName);
		}
	}

	static QuestButton Quest(string type)
	{
		// Returns the first quest button of the given type; First throws if none has spawned.
		return Object.FindObjectsOfType(typeof(QuestButton)).Cast<QuestButton>().First(q => q.myQuest.type == type);
	}

	// The Scan and Scan3D quest windows: the Start button spawns the yes/no menu whose Yes is a ScanButton.
	static void RegisterScanWindows()
	{
		GameObject yesNo = null;
		foreach (string type in new[] { "Scan", "Scan3D" })
		{
			string t = type;
			Host.RegisterPrefab("QuestWindows/" + t, () =>
			{
				// The yes/no prefab is made once, by the first window built, and is shared by both
				// window types.
				if (yesNo == null) yesNo = Host.MakePrefab(YesNoMenu);
				GameObject go = Obj(t + "Window");
				SpawnedQuest q = t == "Scan" ? (SpawnedQuest)go.AddComponent<ScanQuest>() : go.AddComponent<Scan3DQuest>();
				q.startButton = LaunchScenes.Button("Start", new Vector3(0f, -4f, -1f), go.transform);
				q.closeButton = LaunchScenes.Button("Close", new Vector3(5f, 7f, -1f), go.transform);
				q.goStartButton = q.startButton.gameObject;
				q.goCompleted = Hidden("Completed", go.transform);
				q.reBadge = LaunchScenes.Art("Badge", new Vector3(0f, 5f, -1f), go.transform);
				q.goYesNoMenu = yesNo;
				// Only Scan3D gets a Replay button, placed under its Completed object so it is
				// active only when that object is.
				if (q is Scan3DQuest s) s.replayButton = LaunchScenes.Button("Replay", new Vector3(0f, -4f, -1f), q.goCompleted.transform);
				return go;
			});
		}
	}

	static GameObject YesNoMenu()
	{
		GameObject menu = Obj("YesNoMenu");
		// Yes is a ScanButton, with its loading and black-screen overlays hidden inside the menu.
		ScanButton sb = LaunchScenes.Button("Yes", new Vector3(-3f, -4f, -1f), menu.transform).gameObject.AddComponent<ScanButton>();
		sb.goLoading = Hidden("Loading", menu.transform);
		sb.goBlackScreen = Hidden("Black", menu.transform);
		return menu;
	}

	[Fact]
	public void V3_V4_ScanButtonReplaysADoneQuestsSceneOrItsMovie()
	{
		using (Server server = new Server())
		{
			AddLanyardLine(server);
			// Quest 1 is already done, so Yes skips the camera and loads Scene1.
			global::Session.Player(server).Completed.Add("1");
			Session("QUAMEVIKLive_Q1_", 1);
			Content("Scene1");
			Host.Build(() => YesNoMenu());
			Host.Tap(Find("Yes"));
			Assert.Equal("Scene1", Application.loadedLevelName);

			// Quest 25 on the lanyard line, completed by AddLanyardLine, replays its movie
			// instead.
			GLOBAL.SQuestLine = "QUAMEVIKLive_Q2_";
			GLOBAL.IQuestNumber = 25;
			Host.Build(() => { LaunchScenes.Camera(); Obj("E").AddComponent<E>(); YesNoMenu(); });
			Host.Frames(2);
			Host.Tap(Find("Yes"));
			Assert.NotNull(Find("Black"));
			// While the movie runs the black screen shows and Yes takes no input; after about a
			// second the movie plays in landscape, and three seconds later input returns, the
			// black screen is gone and Scene1 is still loaded.
			Assert.False(Find("Yes").GetComponent<Button3D>().bInput);
			Host.Seconds(1.1f);
			Assert.Equal(new[] { "2_3.mp4" }, Host.Movies.ToArray());
			Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
			Host.Seconds(3f);
			Assert.Null(Find("Black"));
			Assert.True(Find("Yes").GetComponent<Button3D>().bInput);
			Assert.Equal("Scene1", Application.loadedLevelName);

			Badge b = BadgeWindow();
			// The badge window then shows the lanyard replay text and icon.
			Assert.Equal("Replay", b.tmScanLanyardText.text);
			Assert.True(Find("Lanyard").GetComponent<Renderer>().enabled);
		}
	}

	[Fact]
	public void V4_MovieShowsItsTextPlaysWithInputOffAndGivesInputBack()
	{
		using (Server server = new Server())
		{
			AddLanyardLine(server);
			Session("QUAMEVIKLive_Q2_", 25);
			Content("Scene25");
			Host.RegisterScene("3_ARCamera", () =>
			{
				UI ui = ScanUI();
				ui.goPlayMovie = Hidden("MovieWindow");
				ui.goNewReward = Hidden("NewReward");
				LaunchScenes.Button("Movie", new Vector3(0f, -7f, 0f), null).sEventFired = "LoadMovie";
				LaunchScenes.Button("Play", new Vector3(0f, -4f, -1f), ui.goPlayMovie.transform).sEventFired = "PlayMovie";
				MOVIE m = Obj("MOVIE").AddComponent<MOVIE>();
				m.tmMovieDesc = LaunchScenes.Text("MovieDesc", Vector3.zero, ui.goPlayMovie.transform);
				// Thirty descriptions indexed by quest number, so quest 25 is expected to show
				// "Movie of quest 25".
				m.sDescriptions = Enumerable.Range(0, 30).Select(i => "Movie of quest " + i).ToArray();
				m.UICamera = Camera.main;
				m.cARCamera = Obj("ARCamera").AddComponent<Camera>();
			});
			Host.LoadLevel("3_ARCamera");
			Host.Frames(2);

			Host.Tap(Find("Movie"));
			// LoadMovie opens the movie window with the new-reward object and the description.
			Assert.NotNull(Find("NewReward"));
			Assert.Equal("Movie of quest 25", Find("MovieDesc").GetComponent<TextMesh>().text);
			Host.Tap(Find("Play"));
			// Play turns input and the AR camera off for the movie; both come back after it, with
			// the screen in portrait again.
			Assert.False(Find("Play").GetComponent<Button3D>().bInput);
			Assert.False(Find("ARCamera").GetComponent<Camera>().enabled);
			Host.Seconds(1.1f);
			Assert.Equal(new[] { "2_3.mp4" }, Host.Movies.ToArray());
			Host.Seconds(3f);
			Assert.True(Find("Play").GetComponent<Button3D>().bInput);
			Assert.True(Find("ARCamera").GetComponent<Camera>().enabled);
			Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		}
	}

	// The lanyard line (movies from quest 23 on) with quest 25 already done.
	static void AddLanyardLine(Server server)
	{
		// Seeds the server with quest line "11" and its quest 25, then marks 25 complete for this
		// device's player; both movie tests call it before picking the quest.
		GameServer.GameState state = server.App.GetState();
		((JsonArray)state.Seed["quest_lines"]).Add(new JsonObject { ["quest_line_id"] = "11", ["quest_line_name"] = "QUAMEVIKLive_Q2_", ["enabled"] = "0", ["scan_data_set"] = "QUAMEVIKLive_Q2", ["mini_game_scene"] = "0", ["open_scene"] = "0" });
		((JsonArray)state.Seed["quests"]).Add(new JsonObject { ["quest_id"] = "25", ["quest_line"] = "11", ["quest_type"] = "Scan", ["quest_url"] = "0", ["type_extra"] = "0", ["enabled"] = "1", ["name"] = "Lanyard", ["description"] = "Scan the lanyard.", ["completion_lore"] = "", ["badge_id"] = "25", ["target_id"] = "25", ["dependency"] = "0" });
		state.Player(SystemInfo.deviceUniqueIdentifier).Completed.Add("25");
	}
}

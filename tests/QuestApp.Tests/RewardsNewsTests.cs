/*
 * Drives the reward, news, YouTube, leaderboard, mini-game, total-score and asset-bundle
 * components through the simulated Unity host, mostly against an in-process game server, and
 * asserts what each shows and what it sends or opens. Each test builds its scene by hand inside
 * Host.Build, wiring component fields to objects and prefabs from LaunchScenes. It then advances
 * steps, frames or time and reads results from the scene, from Host's records (opened URLs,
 * reported scores, errors) or from the server's player state. Servers live in using blocks, so
 * each is disposed when its block ends; the bundle test relies on that to reach the cache.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using GameServer;
using Xunit;

// R1-R7: rewards, the news feed and its stats ping, YouTube tiles, mini-game and leaderboard lists, total score, asset bundles.
public class RewardsNewsTests
{
	static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Collects every live component of type T and orders them by world height, highest first, so
	/// the arrays the tests compare follow the top-to-bottom order of the spawned lists.
	/// </summary>
	static T[] All<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().OrderByDescending(c => c.transform.position.y).ToArray(); }
	/// <summary>
	/// Makes count values through Host.Serialized, one per index; for example, Fill&lt;News&gt;(30)
	/// gives the thirty entries the news feed uses.
	/// </summary>
	static T[] Fill<T>(int count) where T : new() { return Enumerable.Range(0, count).Select(i => Host.Serialized<T>()).ToArray(); }

	// The main menu with its session loaded, as after launch, then the named scene.
	static void Launch(string scene)
	{
		LaunchScenes.Register();
		Host.LoadLevel("0_MainMenu");
		// Waits until the main menu has loaded quests into JSON.J, so the scene loaded next starts
		// with a session; Assert.True fails the test if Host.Until gives up.
		Assert.True(Host.Until(() => JSON.J.iQuestCount > 0));
		Host.LoadLevel(scene);
	}

	// 6_Rewards: the list, its reward-button prefab and the two pop-ups.
	static Rewards RewardsScene()
	{
		Rewards r = null;
		// All wiring happens inside Host.Build; the reward button is made with MakePrefab so
		// Rewards can create one copy per reward.
		Host.Build(() =>
		{
			GameObject road = LaunchScenes.Obj("RoadMap", Vector3.zero);
			r = LaunchScenes.Obj("Rewards", Vector3.zero).AddComponent<Rewards>();
			r.trRoadMap = road.transform;
			r.goLoadingSpheres = LaunchScenes.Hidden("LoadingSpheres", null);
			r.trSpawnPos = LaunchScenes.Obj("SpawnPos", new Vector3(0f, 5f, 0f), road.transform).transform;
			r.fButtonOffset = 2.5f;
			r.trBottomBumper = LaunchScenes.Art("BottomBumper", Vector3.zero, road.transform).transform;
			// The bumper starts hidden, and R1 expects it to be visible once the list is laid out.
			r.trBottomBumper.renderer.enabled = false;
			r.goNoRewardsYet = LaunchScenes.Hidden("NoRewardsYet", null);
			r.goNoInternet = LaunchScenes.Hidden("NoInternet", null);
			// Six reward slots; no test here completes more than three rewards.
			r.Reward = Fill<Reward>(6);
			r.goRewardButton = Host.MakePrefab(() =>
			{
				Button3D b = LaunchScenes.Button("RewardButton", Vector3.zero, null);
				RewardButton rb = b.gameObject.AddComponent<RewardButton>();
				rb.tmTitle = LaunchScenes.Text("Title", Vector3.zero, b.transform);
				rb.tmSubTitle = LaunchScenes.Text("SubTitle", Vector3.zero, b.transform);
				rb.tmVisit = LaunchScenes.Text("Visit", Vector3.zero, b.transform);
				rb.goNewReward = LaunchScenes.Hidden("New", b.transform);
				return b.gameObject;
			});
			r.goGoToQUAMEVIK = LaunchScenes.Hidden("GoToQUAMEVIK", null);
			r.goShowLore = LaunchScenes.Hidden("ShowLore", null);
			ShowRewardLore srl = r.goShowLore.AddComponent<ShowRewardLore>();
			srl.tmTitle = LaunchScenes.Text("LoreTitle", Vector3.zero, r.goShowLore.transform);
			srl.tmExcerpt = LaunchScenes.Text("LoreExcerpt", Vector3.zero, r.goShowLore.transform);
		});
		// One step starts the components, and waiting for the loading spheres to hide means the
		// reward reply has been handled, so callers can assert at once.
		Host.Step();
		Assert.True(Host.Until(() => !r.goLoadingSpheres.activeSelf));
		return r;
	}

	// 9_NewsFeed: the four game filters, the road the posts hang on, and the news-button prefab; all games shown.
	static NewsFeed NewsScene()
	{
		NewsFeed nf = null;
		Host.Build(() =>
		{
			GameObject road = LaunchScenes.Obj("RoadMap", Vector3.zero);
			RoadMapControls rmc = LaunchScenes.Obj("RoadMapControls", Vector3.zero).AddComponent<RoadMapControls>();
			rmc.trRoadMap = road.transform;
			nf = LaunchScenes.Obj("NewsFeed", Vector3.zero).AddComponent<NewsFeed>();
			nf.EQ_Button = LaunchScenes.Button("EQ", new Vector3(-6f, 8f, 0f), null);
			nf.EQ2_Button = LaunchScenes.Button("EQ2", new Vector3(-2f, 8f, 0f), null);
			nf.EQN_Button = LaunchScenes.Button("EQN", new Vector3(2f, 8f, 0f), null);
			nf.EQL_Button = LaunchScenes.Button("EQL", new Vector3(6f, 8f, 0f), null);
			nf.goBoxOutline_small = LaunchScenes.Hidden("BoxOutlineSmall", null);
			nf.goBoxOutline_all = LaunchScenes.Obj("BoxOutlineAll", Vector3.zero);
			// Every game flag and bAll start true, the state in which posts from all games show.
			nf.bEQ = nf.bEQ2 = nf.bEQN = nf.bEQL = nf.bAll = true;
			// Thirty button slots paired with thirty news entries.
			nf.goButtons = new GameObject[30];
			nf.myNews = Fill<News>(30);
			nf.fSpawnOffset = 3f;
			nf.trRoadMap = road.transform;
			nf.trSpawnPos = LaunchScenes.Obj("SpawnPos", new Vector3(0f, 4f, 0f), road.transform).transform;
			nf.trBottomBumper = LaunchScenes.Obj("BottomBumper", Vector3.zero, road.transform).transform;
			nf.goNoInternet = LaunchScenes.Hidden("NoInternet", null);
			nf.goNewsButton = Host.MakePrefab(() =>
			{
				Button3D b = LaunchScenes.Button("NewsButton", Vector3.zero, null);
				// Message sending is off on this button; NewsButton is handed the button directly
				// through myButton.
				b.bSendMessage = false;
				NewsButton n = b.gameObject.AddComponent<NewsButton>();
				n.myButton = b;
				n.tmTitle = LaunchScenes.Text("Title", Vector3.zero, b.transform);
				n.reThumbnail = LaunchScenes.Art("Thumbnail", new Vector3(-3f, 0f, 0f), b.transform);
				return b.gameObject;
			});
		});
		return nf;
	}

	/// <summary>
	/// Titles of the spawned posts from top to bottom, with line breaks turned into spaces so
	/// wrapped titles compare as one line.
	/// </summary>
	static string[] NewsTitles() { return All<NewsButton>().Select(n => n.tmTitle.text.Replace('\n', ' ')).ToArray(); }

	[Fact]
	public void R1_RewardsListOpensLinkLoreOrQuamevikWindow()
	{
		using (Server server = new Server())
		{
			World.Fresh();
			// Three completed quests give three rewards, expected in the order asserted below.
			Session.Player(server).Completed.UnionWith(new[] { "51", "66", "65" });
			Launch("6_Rewards");
			Rewards r = RewardsScene();
			RewardButton[] buttons = All<RewardButton>();
			Assert.Equal(new[] { "Web Quest Wallpaper", "EQN Lore Excerpt 1", "Book Of Magic Reward" }, buttons.Select(b => b.tmTitle.text).ToArray());
			Assert.Equal(new[] { "WALL-5101", "Lore", "BOOK-6500" }, buttons.Select(b => b.tmSubTitle.text).ToArray());
			// On a first visit every button carries the new badge.
			Assert.All(buttons, b => Assert.True(b.goNewReward.activeSelf));
			Assert.True(r.trBottomBumper.renderer.enabled);

			// A link reward opens its URL straight away.
			Host.Tap(buttons[0].gameObject);
			Assert.Equal("https://www.game.example/rewards/wallpaper", Host.OpenedURLs.Last());
			Host.Tap(buttons[1].gameObject);
			Host.Step();
			Assert.True(r.goShowLore.activeSelf);
			Assert.Equal("EQN Lore Excerpt 1", Find("LoreTitle").GetComponent<TextMesh>().text);
			Assert.Equal("Long ago the gems of the mine sang to the miners.", Find("LoreExcerpt").GetComponent<TextMesh>().text);
			// This reward opens the GoToQUAMEVIK window and closes the lore pop-up; the Single
			// check shows that only the first tap opened a URL.
			Host.Tap(buttons[2].gameObject);
			Assert.True(r.goGoToQUAMEVIK.activeSelf);
			Assert.False(r.goShowLore.activeSelf);
			Assert.Single(Host.OpenedURLs);
		}
	}

	[Fact]
	public void R1_NewBadgesShowOnceAndStaySeenAfterARelaunch()
	{
		// A unique temp prefs file lets both passes share stored prefs without touching other
		// tests, and finally deletes it even when an assertion fails.
		string prefs = Path.Combine(Path.GetTempPath(), "rewards-" + Guid.NewGuid().ToString("N") + ".json");
		try
		{
			using (Server server = new Server())
			{
				Session.Player(server).Completed.UnionWith(new[] { "51", "66" });
				// Pass one is a first launch and pass two a relaunch on the same prefs file:
				// badges must show on the first pass and be gone on the second, so the seen state
				// has to outlive Host.Reset.
				foreach (bool relaunch in new[] { false, true })
				{
					World.Fresh();
					Host.Reset(prefs);
					Launch("6_Rewards");
					RewardsScene();
					Assert.All(All<RewardButton>(), b => Assert.Equal(!relaunch, b.goNewReward.activeSelf));
				}
			}
		}
		finally { File.Delete(prefs); }
	}

	[Fact]
	public void R1_NoRewardsShowsNoRewardsYet()
	{
		// With no quests completed the list stays empty and the empty-state object shows.
		using (new Server())
		{
			World.Fresh();
			Launch("6_Rewards");
			Rewards r = RewardsScene();
			Assert.True(r.goNoRewardsYet.activeSelf);
			Assert.Empty(All<RewardButton>());
		}
	}

	[Fact]
	public void R1_R2_EmptyReplyShowsNoInternet()
	{
		// No Server here: Session.EmptyReplies answers requests with empty bodies until disposed,
		// and both scenes must treat that as no connection.
		World.Fresh();
		using (Session.EmptyReplies())
		{
			Rewards r = RewardsScene();
			// No wait needed, because RewardsScene already waited for the loading spheres to hide.
			Assert.True(r.goNoInternet.activeSelf);
			NewsFeed nf = NewsScene();
			Assert.True(Host.Until(() => nf.goNoInternet.activeSelf));
			Assert.Empty(All<NewsButton>());
		}
	}

	[Fact]
	public void R2_NewsFeedSpawnsFilteredPostsWithThumbnailAndLink()
	{
		using (new Server())
		{
			World.Fresh();
			LaunchScenes.Register();
			Host.LoadLevel("9_NewsFeed");
			NewsFeed nf = NewsScene();
			// Waits until exactly three posts exist and each has a thumbnail texture; the width
			// check below reads the first one.
			Assert.True(Host.Until(() => All<NewsButton>().Length == 3 && All<NewsButton>().All(n => n.reThumbnail.material.mainTexture != null)));
			Assert.Equal(new[] { "New Quest Line Open", "Spring Festival Begins", "Builders Wanted" }, NewsTitles());
			Assert.Equal(4, All<NewsButton>()[0].reThumbnail.material.mainTexture.width);
			Host.Tap(All<NewsButton>()[1].gameObject);
			Assert.Equal("http://www.newsportal.example/news-1", Host.OpenedURLs.Single());

			// Filtering to EQ2 leaves only its post and switches to the small outline; tapping EQ2
			// again brings back all three posts and the full outline.
			Host.Tap(nf.EQ2_Button.gameObject);
			Assert.True(Host.Until(() => NewsTitles().SequenceEqual(new[] { "New Quest Line Open" })));
			Assert.True(nf.goBoxOutline_small.activeSelf);
			Host.Tap(nf.EQ2_Button.gameObject);
			Assert.True(Host.Until(() => All<NewsButton>().Length == 3));
			Assert.True(nf.goBoxOutline_all.activeSelf);
			// Two filter taps before the first reply: the last filter's posts show, once.
			Host.Tap(nf.EQ_Button.gameObject); Host.Tap(nf.EQL_Button.gameObject);
			// Until is given one second and must run out, proving that no second post appears in
			// that time; the one remaining title belongs to EQL.
			Assert.False(Host.Until(() => NewsTitles().Length > 1, 1f));
			Assert.Equal(new[] { "Builders Wanted" }, NewsTitles());
		}
	}

	[Fact]
	public void R3_NewsAndYouTubeButtonsPingTheStatsServer()
	{
		using (Server server = new Server())
		{
			World.Fresh();
			Launch("11_NewsMenu");
			Host.Build(() =>
			{
				foreach (string name in new[] { "News", "YouTube" })
				{
					Button3D b = LaunchScenes.Button(name, new Vector3(name == "News" ? -4f : 4f, 0f, 0f), null);
					b.bSendMessage = false;
					NewsRequest nr = b.gameObject.AddComponent<NewsRequest>();
					nr.ButtonUp = b;
					// One button per feed: News sets bNewsFeed, YouTube sets bYoutubeFeed.
					nr.bNewsFeed = name == "News";
					nr.bYoutubeFeed = name == "YouTube";
				}
			});
			Host.Step();
			PlayerState p = Session.Player(server);
			Host.Tap(Find("News"));
			Host.Tap(Find("News"));
			Host.Tap(Find("YouTube"));
			// Each tap counts separately: two News taps and one YouTube tap must reach the
			// server's per-player counters as 2 and 1.
			Assert.True(Host.Until(() => p.iTrackNews == 2 && p.iTrackYouTube == 1));
		}
	}

	[Fact]
	public void R4_YouTubeTileShowsTitleThumbnailAndOpensTheVideo()
	{
		using (new Server())
		{
			World.Fresh();
			YouTubeButton y = null;
			Host.Build(() =>
			{
				LaunchScenes.Camera();
				Button3D b = LaunchScenes.Button("YouTubeButton", Vector3.zero, null);
				b.bSendMessage = false;
				y = b.gameObject.AddComponent<YouTubeButton>();
				y.myButton = b;
				y.tmTitle = LaunchScenes.Text("Title", Vector3.zero, b.transform);
				y.reThumbnail = LaunchScenes.Art("Thumbnail", new Vector3(-3f, 0f, 0f), b.transform);
			});
			// Two calls in a row; the assertions expect the first call's title, thumbnail and link
			// to remain.
			y.SetVariables(new YouTube { id = "trailer01", link = "https://video.example/watch?v=trailer01", title = "Trailer" });
			y.SetVariables(new YouTube { id = "other", link = "https://video.example/watch?v=other", title = "Other" });
			Assert.Equal("Trailer", y.tmTitle.text);
			Assert.True(Host.Until(() => y.reThumbnail.material.mainTexture != null));
			Assert.Equal(4, y.reThumbnail.material.mainTexture.width);
			Host.Tap(y.gameObject);
			Assert.Equal("https://video.example/watch?v=trailer01", Host.OpenedURLs.Single());
		}
	}

	[Fact]
	public void R5_LeaderboardsShowBestScoresReportThemAndOpenTheGame()
	{
		using (new Server())
		{
			World.Fresh();
			// The two match-three scores are 120 and 30, and Mineral Match is expected to show and
			// report 150, their sum.
			GLOBAL.IMatch3HighScore1 = 120;
			GLOBAL.IMatch3HighScore2 = 30;
			GLOBAL.IWordGameHighScore = 70;
			Launch("5_More");
			Host.Build(() =>
			{
				LaunchScenes.Obj("MyGameCenter", Vector3.zero).AddComponent<MyGameCenter>();
				SpawnLeaderBoard sl = LaunchScenes.Obj("SpawnLeaderBoard", Vector3.zero).AddComponent<SpawnLeaderBoard>();
				sl.trSpawnPos = LaunchScenes.Obj("SpawnPos", new Vector3(0f, 6f, 0f)).transform;
				sl.trBumperBot = LaunchScenes.Obj("BumperBot", Vector3.zero).transform;
				sl.fOffSet = 3f;
				sl.fBumperOffset = 2f;
				sl.goLeaderBoardButton = Host.MakePrefab(() =>
				{
					Button3D b = LaunchScenes.Button("LeaderboardButton", Vector3.zero, null);
					LeaderboardButton lb = b.gameObject.AddComponent<LeaderboardButton>();
					lb.tmTitle = LaunchScenes.Text("Title", Vector3.zero, b.transform);
					lb.tmHighScore = LaunchScenes.Text("HighScore", Vector3.zero, b.transform);
					lb.playButton = LaunchScenes.Button("Play", new Vector3(6f, 0f, 0f), b.transform);
					lb.playButton.bSendMessage = false;
					return b.gameObject;
				});
			});
			// Two frames let MyGameCenter and the spawner start before the list is read.
			Host.Frames(2);
			LeaderboardButton[] boards = All<LeaderboardButton>();
			Assert.Equal(new[] { "Mineral Match", "Book Of Magic", "Everguess", "Arcade" }, boards.Select(b => b.tmTitle.text).ToArray());
			Assert.Equal(new[] { "Best: 150", "Best: 0", "Best: 70", "Best: 0" }, boards.Select(b => b.tmHighScore.text).ToArray());
			// ReportedScores holds every value sent per leaderboard id, and exactly one report is
			// expected for each game.
			Assert.Equal(new long[] { 150 }, Host.ReportedScores["LEADERBOARD_ID_MINERAL_MATCH"]);
			Assert.Equal(new long[] { 70 }, Host.ReportedScores["LEADERBOARD_ID_EVERGUESS"]);

			// Tapping the board opens the leaderboard UI once, while the board's Play button loads
			// the game scene instead.
			Host.Tap(boards[2].gameObject);
			Assert.Equal(1, Host.LeaderboardsShown);
			Host.Tap(boards[0].playButton.gameObject);
			Assert.Equal("7_MatchThree", Application.loadedLevelName);
		}
	}

	[Fact]
	public void R5_MiniGameListCarriesEachLineToItsRoad()
	{
		using (Server server = new Server())
		{
			World.Fresh();
			// With quest 91 completed, the third entry is expected to show its check instead of
			// its exclamation, while the fifth still shows the exclamation.
			Session.Player(server).Completed.Add("91");
			Launch("5_More");
			Host.Build(() =>
			{
				SpawnMiniGames sm = LaunchScenes.Obj("SpawnMiniGames", Vector3.zero).AddComponent<SpawnMiniGames>();
				sm.trSpawnPos = LaunchScenes.Obj("SpawnPos", new Vector3(0f, 8f, 0f)).transform;
				sm.trBumperBot = LaunchScenes.Obj("BumperBot", Vector3.zero).transform;
				sm.fOffSet = 3f;
				sm.fBumperOffset = 2f;
				sm.goMiniGameButton = Host.MakePrefab(() =>
				{
					Button3D b = LaunchScenes.Button("MiniGameButton", Vector3.zero, null);
					MiniGameButton mg = b.gameObject.AddComponent<MiniGameButton>();
					mg.tmTitle = LaunchScenes.Text("Title", Vector3.zero, b.transform);
					mg.reExclamation = LaunchScenes.Art("Exclamation", new Vector3(1.5f, 0f, 0f), b.transform);
					mg.reCheck = LaunchScenes.Art("Check", new Vector3(1.5f, 0f, 0f), b.transform);
					return b.gameObject;
				});
			});
			Host.Frames(2);
			MiniGameButton[] games = All<MiniGameButton>();
			Assert.Equal(new[] { "Trivia 1", "Trivia 2", "Mineral Match", "Book Of Magic", "Everguess", "Arcade" }, games.Select(g => g.tmTitle.text).ToArray());
			Assert.True(games[2].reCheck.enabled);
			Assert.False(games[2].reExclamation.enabled);
			Assert.True(games[4].reExclamation.enabled);

			// Tapping an entry loads the quest road with GLOBAL.SQuestLine set to that game's
			// line.
			Host.Tap(games[4].gameObject);
			Assert.Equal("2_QuestRoad", Application.loadedLevelName);
			Assert.Equal("Everguess", GLOBAL.SQuestLine);
		}
	}

	[Fact]
	public void R6_TotalScoreSumsEachGamesBestFromPlayerPrefs()
	{
		// No server is needed, since every input is a static or PlayerPrefs value; the Rescuer's
		// 5000 is not among the summed terms and is checked on its own below.
		World.Fresh();
		GLOBAL.IMatch3HighScore1 = 100;
		GLOBAL.IMatch3HighScore5 = 200;
		GLOBAL.IWordGameHighScore = 50;
		GLOBAL.IWordGameHighScoreHard = 60;
		GLOBAL_SHOOTER.SetBestScore(1, 300);
		GLOBAL_SHOOTER.SetBestScore(4, 20);
		GLOBAL.SetTriviaHighScore(1, 7);
		PlayerPrefs.SetInt("Frogger_BestScore2", 40);
		PlayerPrefs.SetInt("RescuerScore1", 5000);
		GLOBAL.BOM_ChapterLock[1] = 2;
		GLOBAL.BOM_ChapterLock[2] = 2;
		GLOBAL.BOM_ChapterLock[3] = 1;

		Assert.Equal(8000 + 300 + 110 + 320 + 70000 + 40, GLOBALSCORES.GetTotalGameScore());
		Assert.Equal(5000, GLOBALSCORES.GetHighScoreTotal_Rescuer());
	}

	// 8_MiniGame's bundle loader: the url names the bundle folder, the name is appended in Start.
	static BundleLoader Bundle(string url)
	{
		BundleLoader bl = null;
		Host.Build(() =>
		{
			LaunchScenes.Camera();
			bl = LaunchScenes.Obj("BundleLoader", Vector3.zero).AddComponent<BundleLoader>();
			bl.url = url;
			// The bundle name and version 3 are what the failure test later uses, together with
			// the url, to look the bundle up in AssetBundleManager.
			bl.sBundleName = "rescuer";
			bl.version = 3;
			bl.reDownloadCircle = LaunchScenes.Art("DownloadCircle", Vector3.zero, bl.transform);
			bl.downloadAssetsButton = LaunchScenes.Button("DownloadAssets", new Vector3(0f, -4f, 0f), bl.transform);
			bl.tmButtonText = LaunchScenes.Text("ButtonText", Vector3.zero, bl.downloadAssetsButton.transform);
			bl.goTimer = LaunchScenes.Hidden("Timer", bl.transform);
		});
		return bl;
	}

	[Fact]
	public void R7_BundleDownloadsOnceAndItsAssetsPlay()
	{
		World.Fresh();
		// Sound is switched on in prefs before PlaySound is used below.
		PlayerPrefs.SetInt("SOUND", 1);
		int done = 0;
		using (new Server())
		{
			Host.RegisterScene("8_MiniGame", () => { });
			Host.LoadLevel("8_MiniGame");
			BundleLoader bl = Bundle("http://game-server.example/bundles/");
			// done is shared with the second loader further down, which is why that wait looks for
			// 2.
			bl.dOnDoneDownloading += () => done++;
			Host.Step();
			// Right after Start the timer shows and the download button is hidden while the
			// download runs.
			Assert.True(bl.goTimer.activeSelf);
			Assert.False(bl.downloadAssetsButton.gameObject.activeSelf);
			Assert.True(Host.Until(() => done == 1));
			// Start has rewritten url to the folder followed by the bundle name.
			Assert.Equal("http://game-server.example/bundles/rescuer", bl.url);
		}
		PlaySound ps = null;
		Host.Build(() => { ps = LaunchScenes.Obj("Sound", Vector3.zero).AddComponent<PlaySound>(); ps.AS = ps.gameObject.AddComponent<AudioSource>(); });
		// Once the bundle is done, playing by name is expected to set the AudioSource clip of that
		// name.
		ps.Play("Stretch2");
		Assert.Equal("Stretch2", ps.AS.clip.name);

		// Back in the scene with the server gone: the bundle comes from the cache.
		Host.LoadLevel("8_MiniGame");
		BundleLoader again = Bundle("http://game-server.example/bundles/");
		again.dOnDoneDownloading += () => done++;
		Assert.True(Host.Until(() => done == 2));
		// Loading an asset proves the cached bundle is usable, not merely reported done.
		Assert.NotNull(again.assetBundle.Load("Hut"));
	}

	[Fact]
	public void R7_FailedDownloadKeepsTheTimerAndNeverReportsDone()
	{
		using (new Server())
		{
			World.Fresh();
			BundleLoader bl = Bundle("http://game-server.example/missing/");
			int done = 0;
			bl.dOnDoneDownloading += () => done++;
			Host.Step();
			// Waits for the logged download error, then gives three more frames so a late done
			// callback would be caught.
			Assert.True(Host.Until(() => Host.Errors.Any(e => e.Contains("WWW download:"))));
			Host.Frames(3);
			Assert.Equal(0, done);
			Assert.True(bl.goTimer.activeSelf);
			// After a failure nothing is stored under this url and version.
			Assert.Null(AssetBundleManager.getAssetBundle(bl.url, bl.version));
		}
	}
}

/*
 * Plays the rescuer mini-game end to end against a local Server, from level select through
 * tutorial, levels, endless mode, pause, results and rewards. Scene registers a builder for
 * 8_MiniGame that wires every component by hand and keeps handles on the buttons, texts, huts and
 * pages the tests read. Rescuer seeds PlayerPrefs, loads the scene and waits until LevelSelect is
 * shown. The tests then tap buttons and draw trampolines with Draw, wait with Host.Until or
 * Host.Seconds, and assert on texts, active flags, PlayerPrefs and the host log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// E1-E6: the rescuer scene (8_MiniGame) as its scene file builds it, reached from the main menu with a session, played
// by drawing trampolines. Fallers drop from (0,8); one drawn from (-2,-2) to (2,0) sends them into hut A at (-8,-1),
// drawn mirrored into hut B at (8,-1); hut C at (14,-8) is for endless mode only. Without a trampoline they fall out.
public class RescuerTests
{
	/// <summary>
	/// Holds the handles a test needs after the builder has run; its fields are filled only inside
	/// Build, when the host loads 8_MiniGame.
	/// </summary>
	class Scene
	{
		public Windows w;
		public Button3D[] level = new Button3D[6];
		/// <summary>
		/// level has six slots so a level number can index it directly; slot 0 stays null.
		/// </summary>
		public Button3D endless, back, play, pause, resume, restart, next, retry, nextPage, selectFromPause;
		public TextMesh tmLevel, tmScore, tmTotal, tmHealth, tmEndless, tmFallers;
		public HutState[] huts = new HutState[3];
		public GameObject goFlash, goNet, goRoof;
		public GameObject[] pages = new GameObject[3];

		public Scene(bool roof) { Host.RegisterScene("8_MiniGame", () => Build(roof)); }

		/// <summary>
		/// Searches states and then windows by name and throws if none matches; the name must be
		/// one of those listed in Build.
		/// </summary>
		public bool Open(string name) { return w.goStates.Concat(w.goWindows).First(g => g.name == name).activeSelf; }

		/// <summary>
		/// Makes a trigger box at (x,y) in world space with the given size and tag; the tag is how
		/// huts, trampolines and the game boundary are told apart.
		/// </summary>
		static GameObject Box(string name, float x, float y, float w, float h, Transform parent, string tag = "Untagged")
		{
			GameObject go = World.Object(name, new Vector3(x, y, 0f), parent);
			BoxCollider bc = go.AddComponent<BoxCollider>();
			bc.size = new Vector3(w, h, 1f); bc.isTrigger = true;
			go.tag = tag;
			return go;
		}

		/// <summary>
		/// Builds a faller prefab of type T; every kind shares 10 points, 1 damage and the same
		/// bounce settings, and the health kind also adds 1 health.
		/// </summary>
		static GameObject Faller<T>(string name, GameObject flash) where T : BounceObject
		{
			return Host.MakePrefab(() =>
			{
				GameObject go = new GameObject(name);
				go.AddComponent<SphereCollider>();
				go.AddComponent<Rigidbody>();
				go.AddComponent<MeshRenderer>();
				T b = go.AddComponent<T>();
				b.iPoints = 10; b.iDamage = 1; b.fBounceAmount = 1.5f; b.fBounceBoostThreshold = 5f; b.fOccupyTime = 1f;
				b.cColor = Color.green; b.goBounceFlash = flash;
				if (b is BounceObjectHealth bh) bh.iAddHealth = 1;
				return go;
			});
		}

		/// <summary>
		/// A prefab with a TextMesh that removes itself after life seconds, used for the bounce
		/// flash and the score pop-up.
		/// </summary>
		static GameObject Art(string name, float life)
		{
			return Host.MakePrefab(() =>
			{
				GameObject go = new GameObject(name);
				go.AddComponent<MeshRenderer>();
				go.AddComponent<TextMesh>();
				go.AddComponent<DieAfterBirth>().fDieTime = life;
				return go;
			});
		}

		/// <summary>
		/// A HealthBar object with a child Bar transform assigned as the part it drives.
		/// </summary>
		static HealthBar Bar(string name)
		{
			HealthBar hb = World.Add<HealthBar>(name);
			hb.trHealthBar = World.Object("Bar", Vector3.zero, hb.transform).transform;
			return hb;
		}

		/// <summary>
		/// Builds one hut slot at (x,y): the hut with a 3 by 5 door trigger tagged Hut, a hidden
		/// closed door, a pop-up spawned 3 units above, a circle timer and hearts, plus a hidden
		/// waiting look and a countdown text on the slot.
		/// </summary>
		HutState Slot(string name, float x, float y, GameObject popUp)
		{
			HutState hs = World.Add<HutState>(name);
			hs.transform.position = new Vector3(x, y, 0f);
			GameObject goHut = World.Object("Hut", hs.transform.position, hs.transform);
			hs.goHut = goHut;
			Hut hut = goHut.AddComponent<Hut>();
			hut.reTexture = hs.reHut = goHut.AddComponent<MeshRenderer>();
			Box("Door", x, y, 3f, 5f, goHut.transform, "Hut");
			hut.goDoor = World.Hidden("Closed", goHut.transform);
			hut.goScorePopUp = popUp;
			hut.trSpawnPos = World.Object("PopUpPos", new Vector3(x, y + 3f, 0f), goHut.transform).transform;
			hut.CT = World.Object("CircleTimer", hs.transform.position, goHut.transform).AddComponent<CircleTimer>();
			hut.CT.gameObject.AddComponent<MeshRenderer>();
			hut.psHearts = World.Add<ParticleSystem>("Hearts", goHut.transform);
			// A flat curve at zero.
			hut.animCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 0f));
			hut.cOccupiedColor = Color.gray;
			hs.goWaitingHut = World.Hidden("Waiting", hs.transform);
			hs.reWaitingHut = hs.goWaitingHut.AddComponent<MeshRenderer>();
			hs.tmNextHutCountDown = World.Text("CountDown", hs.transform);
			return hs;
		}

		void Build(bool roof)
		{
			World.Camera();
			GameStates_RESCUER gs = World.Add<GameStates_RESCUER>("GameStates");
			gs.sGameName = "Rescuer"; gs.iTotalLevels = 5;
			w = World.Add<Windows>("Windows");
			// The order matters: goStates[1] is StartGame, which tmLevel is parented to below.
			w.goStates = new[] { "LevelSelect", "StartGame", "Play" }.Select(n => World.Hidden(n)).ToArray();
			w.goWindows = new[] { "PlayGameButton", "Pause", "ResultsWin", "ResultsLose", "ResultsEndOfGame", "RewardMenu" }.Select(n => World.Hidden(n)).ToArray();
			// Parents a button to the state or window with the given name, at z = -1.
			Button3D B(string name, float x, float y, string parent)
			{
				return World.Button(name, new Vector3(x, y, -1f), w.goStates.Concat(w.goWindows).First(g => g.name == parent).transform);
			}
			// Levels 1 to 5 are placed 6 units apart, from x = -12 to x = 12; only level 1 starts
			// shown, and the rest appear as they are unlocked.
			for (int i = 1; i <= 5; i++)
			{
				level[i] = B("Level" + i, 6f * i - 18f, 6f, "LevelSelect");
				level[i].fPPValue = i;
				level[i].gameObject.SetActive(i == 1);
			}
			// Both fields share the one array, so slot 0 is null in each.
			gs.LevelButton = gs.StartGameButton = level;
			gs.EndlessButton = endless = B("Endless", 0f, 0f, "LevelSelect");
			endless.gameObject.SetActive(false);
			gs.PlayGameButton = play = B("Play", 0f, -4f, "PlayGameButton");
			gs.PauseMenuButton = pause = B("PauseButton", 15f, 8f, "Play");
			gs.ResumeButton = resume = B("Resume", 0f, 4f, "Pause");
			gs.RestartButton = restart = B("Restart", 0f, 0f, "Pause");
			gs.NextLevelButton = next = B("Next", 0f, 4f, "ResultsWin");
			gs.RetryButton = retry = B("Retry", 0f, 4f, "ResultsLose");
			// Five buttons lead back to level select: Back on StartGame and one Select each on
			// Pause and the three result windows; only the first two are kept as fields.
			gs.LevelSelectionButton = new[] { back = B("Back", -14f, -8f, "StartGame"), selectFromPause = B("Select", 0f, -4f, "Pause"),
				B("Select", 0f, -4f, "ResultsWin"), B("Select", 0f, -4f, "ResultsLose"), B("Select", 0f, -4f, "ResultsEndOfGame") };
			gs.tmLevel = new[] { tmLevel = World.Text("LevelText", w.goStates[1].transform) };

			// Rescuer waits for LevelSelect, and E1 reads the hut texture named Hut, so loading
			// this rescuer bundle from the Server is part of opening the scene.
			BundleLoader bl = World.Add<BundleLoader>("BundleLoader");
			bl.url = "http://game-server.example/bundles/"; bl.sBundleName = "rescuer"; bl.version = 1;
			bl.reDownloadCircle = World.Add<MeshRenderer>("DownloadCircle", bl.transform);
			bl.downloadAssetsButton = World.Button("Download", new Vector3(0f, -8f, -1f), bl.transform);
			bl.goTimer = World.Hidden("Timer", bl.transform);

			Tutorial t = World.Add<Tutorial>("Tutorial");
			for (int i = 0; i < 3; i++) pages[i] = World.Hidden("Page" + i, t.transform);
			t.goTutorialPage = pages;
			// Three tutorial conditions, one per page, each with a goal of 1; the third uses
			// default values.
			t.myConditions = new[] { new ConditionType { condition_Type = 1, condition_Goal = 1 }, new ConditionType { condition_Type = 2, condition_Goal = 1 }, new ConditionType() };
			t.nextButton = new[] { nextPage = World.Button("NextPage", new Vector3(0f, -6f, -1f), pages[2].transform) };
			t.fBufferTimeAfterConditionsMet = 0.5f;

			World.Add<Results>("Results");
			AchievementHelperWindow ahw = World.Add<AchievementHelperWindow>("AchievementHelperWindow");
			ahw.goWindow = World.Hidden("Window", ahw.transform);
			ahw.CloseButton = World.Button("Close", Vector3.zero, ahw.goWindow.transform);
			ahw.YesButton = World.Button("Yes", Vector3.zero, ahw.goWindow.transform);
			ahw.ReplayButton = World.Button("Replay", Vector3.zero, ahw.goWindow.transform);
			ahw.goEndText = World.Hidden("EndText", ahw.goWindow.transform);
			ahw.goBlack = World.Hidden("Black", ahw.transform);
			Music m = World.Add<Music>("Music");
			m.AS = m.gameObject.AddComponent<AudioSource>();
			World.Add<SoundController>("SoundController").goSound = Host.MakePrefab(() =>
			{
				GameObject go = new GameObject("Sound");
				go.AddComponent<PlaySound>().AS = go.AddComponent<AudioSource>();
				return go;
			});

			Score sc = World.Add<Score>("Score");
			sc.tmScore = tmScore = World.Text("ScoreText");
			sc.goScoreResults = World.Hidden("ScoreResults");
			sc.tmTotalScore = tmTotal = World.Text("Total", sc.goScoreResults.transform);
			sc.SH = new[] { new ScoreHelper { fScore = 10f, fMultiplier = 1f, sDisplayText = " x ", tmText = World.Text("Saved", sc.goScoreResults.transform) } };
			Health h = World.Add<Health>("Health");
			// Indexed by level, with slot 0 for endless: level 1 has 2, level 2 has 3, and levels
			// 3 and 4 have 2.
			h.iTotalHealh = new[] { 2, 2, 3, 2, 2, 2 };
			h.tmHealthText = tmHealth = World.Text("HealthText");
			h.HB = Bar("HealthBar");
			HealthEndless he = World.Add<HealthEndless>("HealthEndless");
			he.iEndlessHealth = 2;
			he.tmHealthText = tmEndless = World.Text("EndlessHealthText");
			he.HB = Bar("EndlessHealthBar");
			gs.levelHealth = h; gs.endlessHealth = he;
			FallerDieFlash fdf = World.Add<FallerDieFlash>("FallerDieFlash");
			fdf.goFlash = goFlash = World.Hidden("Flash");
			fdf.fFlashTime = 0.5f;
			fdf.psHearts = World.Add<ParticleSystem>("Hearts");

			Transform top = World.Object("SpawnPoint", new Vector3(0f, 8f, 0f)).transform;
			GameObject flash = Art("BounceFlash", 0.5f), popUp = Art("ScorePopUp", 1f);
			GameObject f = Faller<BounceObject>("Faller", flash), tf = Faller<BounceObjectTutorial>("TutorialFaller", flash);
			// The three plain fallers share one prefab; the health faller comes fourth.
			GameObject[] fallers = { f, f, f, Faller<BounceObjectHealth>("HealthFaller", flash) };
			FallerSpawnerEndless fse = World.Add<FallerSpawnerEndless>("FallerSpawnerEndless");
			fse.trLeft = fse.trRight = top; fse.goFaller = fallers; fse.iMaxFallersInLevel = 1; fse.iFallersBeforeHealth = 100;
			// With iAddHutLevel at 2, E5 expects the waiting third slot to open once the faller
			// count reaches 2.
			fse.fInitialSpawnTime = 1f; fse.fTimeBeforeIncrease = 2f; fse.iAddHutLevel = new[] { 2 };
			fse.SpawnCurve = new AnimationCurve(new Keyframe(0f, 0.8f), new Keyframe(1f, 0.8f));
			fse.HutTimeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
			FallerSpawner fs = World.Add<FallerSpawner>("FallerSpawner");
			fs.trLeft = fs.trRight = top; fs.goFaller = fallers; fs.goFallerTutorial = new[] { tf, tf };
			// Per-level arrays indexed like the health: level 1 spawns 2 fallers and levels 2 to 5
			// spawn 1, and level 3's single faller is a health faller.
			fs.iMaxFallersInLevel = new[] { 1, 1, 1, 1, 1, 1 };
			fs.iSpawnMax = new[] { 0, 2, 1, 1, 1, 1 };
			fs.iHealthFallers = new[] { 0, 0, 0, 1, 0, 0 };
			fs.fSpawnInterval = new[] { 1f, 1f, 1f, 1f, 1f, 1f };
			fse.tmFallerUI = fs.tmFallerUI = tmFallers = World.Text("FallersText");
			huts[0] = Slot("HutA", -8f, -1f, popUp); huts[1] = Slot("HutB", 8f, -1f, popUp); huts[2] = Slot("HutC", 14f, -8f, popUp);
			// Only huts A and B serve levels; endless mode gets all three slots.
			fs.myHutStates = new[] { huts[0], huts[1] };
			fse.myHuts = huts.ToList();

			TrampolineController tc = World.Add<TrampolineController>("TrampolineController");
			tc.iMaxTrampolines = 2;
			tc.goTrampoline = Host.MakePrefab(() =>
			{
				GameObject go = new GameObject("Trampoline");
				Trampoline tr = go.AddComponent<Trampoline>();
				tr.AS = go.AddComponent<AudioSource>();
				GameObject pad = World.Object("Pad", new Vector3(0f, 0f, 0.5f), go.transform);
				pad.tag = "Trampoline";
				BoxCollider bc = pad.AddComponent<BoxCollider>();
				// The pad's trigger starts disabled; the tests rely on a drawn trampoline bouncing
				// fallers, which suggests the controller turns it on once placed.
				bc.size = new Vector3(1f, 0.5f, 1f); bc.isTrigger = true; bc.enabled = false;
				tr.reTrampoline = pad.AddComponent<MeshRenderer>();
				return go;
			});
			World.Add<AttachToMouse>("AttachToMouse");
			// A 36 by 40 trigger tagged GameBoundary centred at (0,10), spanning y from -10 to 30.
			Box("GameBoundary", 0f, 10f, 36f, 40f, null, "GameBoundary");
			Box("SpawnCount", 0f, 8f, 36f, 2f, null);

			SafetyNet net = World.Add<SafetyNet>("SafetyNet");
			net.AS = net.gameObject.AddComponent<AudioSource>();
			net.goCube = goNet = Box("Net", 0f, -8f, 6f, 0.5f, net.transform, "Trampoline");
			net.iMaxUses = 2;
			// Indexed by level, so only level 2 has the safety net, at y = -8 with two uses.
			net.bUseSafetyNet = new[] { false, false, true, false, false, false };
			// The roof at y = -4 exists only when asked for, which lets the safety-net test
			// compare a build with it and one without.
			if (!roof) return;
			RoofTop rt = World.Add<RoofTop>("RoofTop");
			rt.AS = rt.gameObject.AddComponent<AudioSource>();
			goRoof = rt.gameObject;
			Box("Roof", 0f, -4f, 6f, 0.5f, rt.transform, "Trampoline");
		}
	}

	// The rescuer scene after launch: main menu with its session, then 8_MiniGame with its bundle downloaded.
	static Scene Rescuer(bool roof = false, bool tutorialShown = true, params int[] unlocked)
	{
		Session.MainMenu();
		if (tutorialShown) PlayerPrefs.SetString("RescuerbShowedTutorial", "true");
		foreach (int l in unlocked) PlayerPrefs.SetInt("Rescuer" + l, 1);
		// A fixed screen size keeps the world-to-screen points used by taps and drags consistent.
		Host.SetScreen(1136, 640);
		Scene s = new Scene(roof);
		Host.LoadLevel("8_MiniGame");
		// The bundle has to finish loading before LevelSelect shows, so this wait fails the test
		// if the scene never gets that far.
		Assert.True(Host.Until(() => s.Open("LevelSelect")));
		return s;
	}

	/// <summary>
	/// Takes two world points on z = 0 and drags between their screen points with the main camera.
	/// </summary>
	static void Draw(float x0, float y0, float x1, float y1)
	{
		Host.Drag(Camera.main.WorldToScreenPoint(new Vector3(x0, y0, 0f)), Camera.main.WorldToScreenPoint(new Vector3(x1, y1, 0f)));
	}
	/// <summary>
	/// The drag from (-2,-2) to (2,0) sends fallers left into hut A; ToHutB mirrors it and sends
	/// them right into hut B.
	/// </summary>
	static void ToHutA() { Draw(-2f, -2f, 2f, 0f); }
	static void ToHutB() { Draw(2f, -2f, -2f, 0f); }
	/// <summary>
	/// Finds any BounceObject, including the tutorial and health kinds, or null when none is alive.
	/// </summary>
	static BounceObject Faller() { return (BounceObject)Object.FindObjectOfType(typeof(BounceObject)); }
	/// <summary>
	/// Choosing a level opens StartGame with the Play button, and the second tap starts the level.
	/// </summary>
	static void Play(Scene s, int level) { Host.Tap(s.level[level].gameObject); Host.Tap(s.play.gameObject); }

	[Fact]
	public void E1_LevelSelectOpensWithTheBundleAndShowsTheUnlockedLevels()
	{
		using (new Server())
		{
			// Only level 2 is unlocked beyond level 1, so level 3 and the endless button stay
			// hidden.
			Scene s = Rescuer(false, true, 2);
			Assert.True(s.level[1].gameObject.activeSelf);
			Assert.True(s.level[2].gameObject.activeSelf);
			Assert.False(s.level[3].gameObject.activeSelf);
			Assert.False(s.endless.gameObject.activeSelf);
			Assert.False(s.Open("StartGame"));
			// The texture name comes from the downloaded bundle, showing that the bundle's art
			// reached the huts.
			Assert.Equal("Hut", s.huts[0].reHut.material.mainTexture.name);
			Assert.DoesNotContain(Host.Errors, e => e.Contains("Exception"));
		}
	}

	[Fact]
	public void E2_ALevelButtonStartsItsLevelAndTheEndlessButtonEndlessMode()
	{
		using (new Server())
		{
			Scene s = Rescuer(false, true, 2, 6);
			Assert.True(s.endless.gameObject.activeSelf);
			Host.Tap(s.level[2].gameObject);
			Assert.True(s.Open("StartGame") && s.Open("PlayGameButton"));
			Assert.Equal("Level 2", s.tmLevel.text);
			// Level 2 reads iTotalHealh[2] = 3 and iSpawnMax[2] = 1.
			Assert.Equal("3", s.tmHealth.text);
			Assert.Equal("1", s.tmFallers.text);

			Host.Tap(s.back.gameObject);
			Host.Tap(s.endless.gameObject);
			Assert.True(s.Open("StartGame"));
			Assert.Equal("Endless", s.tmLevel.text);
			// Endless shows its own health of 2 and a faller count of 0.
			Assert.Equal("2", s.tmEndless.text);
			Assert.Equal("0", s.tmFallers.text);

			// Back to a level after endless mode: its health and faller count are set again.
			Host.Tap(s.back.gameObject);
			Host.Tap(s.level[1].gameObject);
			Assert.Equal("Level 1", s.tmLevel.text);
			Assert.Equal("2", s.tmHealth.text);
			// Level 1 after endless again shows 2 health and 2 fallers, from slot 1 of each
			// per-level array.
			Assert.Equal("2", s.tmFallers.text);
		}
	}

	[Fact]
	public void E3_TutorialPagesFollowTheTrampolineAndTheHutThenItIsSkipped()
	{
		using (new Server())
		{
			// With the tutorial key unset, playing level 1 first runs the tutorial with tutorial
			// fallers.
			Scene s = Rescuer(false, false);
			Play(s, 1);
			Assert.True(s.pages[0].activeSelf);
			Assert.IsType<BounceObjectTutorial>(Faller());
			ToHutA();
			// 0.6 seconds is past the 0.5 second buffer after a page's condition is met, so the
			// second page is showing by now.
			Host.Seconds(0.6f);
			Assert.True(s.pages[1].activeSelf);
			Assert.True(Host.Until(() => s.pages[2].activeSelf, 5f));
			Assert.True(s.huts[0].goHut.GetComponent<Hut>().bOccupied);
			// The tutorial faller entered the hut, yet health reads 2, the same as level 1's
			// starting health.
			Assert.Equal("2", s.tmHealth.text);

			// The last page starts the level afresh and plays it.
			Host.Tap(s.nextPage.gameObject);
			Assert.False(s.pages[2].activeSelf);
			Assert.True(s.Open("Play") && !s.Open("PlayGameButton") && s.pause.gameObject.activeSelf);
			Assert.False(s.huts[0].goHut.GetComponent<Hut>().bOccupied);
			Assert.Equal("true", PlayerPrefs.GetString("RescuerbShowedTutorial"));
			// After the tutorial, level 1 spawns plain fallers again.
			Assert.True(Host.Until(() => Faller() != null && Faller().GetType() == typeof(BounceObject), 3f));
			Host.Tap(s.pause.gameObject);
			Host.Tap(s.restart.gameObject);
			Host.Tap(s.play.gameObject);
			Assert.True(s.Open("Play"));
			// The tutorial key is now saved, so a restart does not show the tutorial again.
			Assert.False(s.pages[0].activeSelf);
		}
	}

	[Fact]
	public void E4_TrampolinesBounceEveryFallerIntoAHutAndTheLevelIsWon()
	{
		using (new Server())
		{
			Scene s = Rescuer();
			Play(s, 1);
			Assert.True(s.Open("Play") && s.pause.gameObject.activeSelf);
			Assert.Equal("2", s.tmFallers.text);
			ToHutA();
			// One faller in hut A scores its 10 points; the door closes and a pop-up shows the
			// same 10.
			Assert.True(Host.Until(() => s.tmScore.text == "10", 5f));
			Assert.Equal("1", s.tmFallers.text);
			Assert.True(s.huts[0].goHut.GetComponent<Hut>().goDoor.activeSelf);
			Assert.Equal("10", GameObject.Find("ScorePopUp(Clone)").GetComponent<TextMesh>().text);
			// Waits out the hut's 1 second occupy time before sending the second faller to hut B.
			Host.Seconds(1f);
			ToHutB();
			Assert.True(Host.Until(() => s.Open("ResultsWin"), 5f));
			Assert.Equal("20", s.tmScore.text);
			Assert.Equal("0", s.tmFallers.text);
			Assert.Equal("2", s.tmHealth.text);
			Assert.Equal("Total: 20", s.tmTotal.text);
			// The score is saved under RescuerScore plus the level number, and winning level 1
			// unlocks level 2.
			Assert.Equal(20, PlayerPrefs.GetInt("RescuerScore1"));
			Assert.Equal(1, PlayerPrefs.GetInt("Rescuer2"));

			Host.Tap(s.next.gameObject);
			Assert.True(s.Open("StartGame") && !s.Open("ResultsWin"));
			Assert.Equal("Level 2", s.tmLevel.text);
			Host.Tap(s.back.gameObject);
			Assert.True(s.level[2].gameObject.activeSelf);
		}
	}

	[Fact]
	public void E5_EndlessOpensAThirdHutAfterTwoFallersAndEndsWhenItsHealthRunsOut()
	{
		using (new Server())
		{
			Scene s = Rescuer(false, true, 6);
			Host.Tap(s.endless.gameObject);
			Host.Tap(s.play.gameObject);
			// Endless starts with huts A and B open; exactly one slot shows the waiting look, with
			// a countdown of 1.
			Assert.Equal(2, s.huts.Count(h => h.goHut.activeSelf));
			HutState waiting = s.huts.Single(h => h.goWaitingHut.activeSelf);
			Assert.Equal("1", waiting.tmNextHutCountDown.text);
			Assert.Equal("1", s.tmFallers.text);
			// Which of A and B is open is checked here, and the trampoline is drawn toward that
			// hut.
			if (s.huts[0].goHut.activeSelf) ToHutA(); else ToHutB();
			Assert.True(Host.Until(() => s.tmScore.text == "10", 5f));

			Assert.True(Host.Until(() => s.tmFallers.text == "2", 3f));
			Assert.True(waiting.goHut.activeSelf && !waiting.goWaitingHut.activeSelf);
			// Fallers that are not caught cost endless health: 2 goes to 1, then to 0, which ends
			// the run.
			Assert.True(Host.Until(() => s.tmEndless.text == "1", 5f));
			Assert.True(Host.Until(() => s.Open("ResultsLose"), 5f));
			Assert.Equal("0", s.tmEndless.text);
			// Level health is left blank in endless, and the endless score is saved under index 0.
			Assert.Equal("", s.tmHealth.text);
			Assert.Equal(10, PlayerPrefs.GetInt("RescuerScore0"));
		}
	}

	[Fact]
	public void E6_PauseFreezesTheFallerRestartAndRetryStartTheLevelAgain()
	{
		using (new Server())
		{
			Scene s = Rescuer();
			Play(s, 1);
			Host.Seconds(0.5f);
			Host.Tap(s.pause.gameObject);
			Assert.True(s.Open("Pause"));
			float y = Faller().transform.position.y;
			Host.Seconds(1f);
			// While paused, the faller does not move; after resume, one step lowers it.
			Assert.Equal(y, Faller().transform.position.y);
			Host.Tap(s.resume.gameObject);
			Assert.False(s.Open("Pause"));
			Host.Step();
			Assert.True(Faller().transform.position.y < y);

			Host.Tap(s.pause.gameObject);
			Host.Tap(s.restart.gameObject);
			Assert.True(s.Open("StartGame") && s.Open("PlayGameButton") && !s.Open("Pause"));
			// Restarting removes the faller that was out and goes back to StartGame.
			Assert.Null(Faller());
			Host.Tap(s.play.gameObject);
			// The uncaught faller costs level 1 one health, 2 goes to 1, and the death flash
			// shows; the second miss brings health to 0 and ResultsLose.
			Assert.True(Host.Until(() => s.tmHealth.text == "1", 5f));
			Assert.True(s.goFlash.activeSelf);
			Assert.True(Host.Until(() => s.Open("ResultsLose"), 5f));
			Assert.Equal("0", s.tmHealth.text);
			Host.Tap(s.retry.gameObject);
			Assert.True(s.Open("StartGame") && !s.Open("ResultsLose"));
			// Retry sets level 1 back to 2 health and 2 fallers.
			Assert.Equal("2", s.tmHealth.text);
			Assert.Equal("2", s.tmFallers.text);
		}
	}

	[Fact]
	public void Music_GoneWhileTheLevelLivesOn_IsCalledNoMore()
	{
		using (new Server())
		{
			Scene s = Rescuer();
			GLOBAL_OPTIONS.BMusicOn = true;
			Play(s, 1);
			// With music on, starting the level logs a Play call.
			Assert.Contains("Play = eq_kelethin", Host.Log);
			// After the Music object is destroyed, going back to level select must log no Stop or
			// Resume call.
			Object.Destroy(Music.M.gameObject);
			Host.Step();
			int n = Host.Log.Count;
			Host.Tap(s.pause.gameObject);
			Host.Tap(s.selectFromPause.gameObject);
			Assert.True(s.Open("LevelSelect"));
			Assert.DoesNotContain(Host.Log.Skip(n), l => l.StartsWith("Stop = ") || l.StartsWith("Resume = "));
		}
	}

	[Fact]
	public void Results_WinningLevelFourCompletesTheRescuerQuestAndOpensTheRewards()
	{
		using (new Server())
		{
			Scene s = Rescuer(false, true, 4);
			Play(s, 4);
			Assert.True(Host.Until(() => s.Open("ResultsWin"), 5f));
			// Level 4 has 2 health and one faller, which is missed, so health ends at 1 and the
			// level is still won.
			Assert.Equal("1", s.tmHealth.text);
			Assert.True(Host.Until(() => s.Open("RewardMenu"), 5f));
			Assert.False(s.Open("ResultsWin"));
			// Winning level 4 marks quest 140 complete, unlocks level 5, and ResultsWin gives way
			// to RewardMenu.
			Assert.Equal("1", JSON.J.GetQuest(140).completed);
			Assert.Equal(1, PlayerPrefs.GetInt("Rescuer5"));
			Assert.Contains("Quest 140 completed", Host.Log);
			Assert.DoesNotContain("Quest 140 NOT completed", Host.Log);
		}
	}

	[Fact]
	public void HealthFaller_MissingItCostsNoHealth()
	{
		using (new Server())
		{
			Scene s = Rescuer(false, true, 3);
			Play(s, 3);
			Assert.IsType<BounceObjectHealth>(Faller());
			Assert.True(Host.Until(() => s.Open("ResultsWin"), 5f));
			// Missing the health faller leaves level 3 at its full 2 health, and no flash shows.
			Assert.Equal("2", s.tmHealth.text);
			Assert.False(s.goFlash.activeSelf);
		}
	}

	[Fact]
	public void LevelSelectWhileFallersAreOut_TheNextLevelCanStillBeWon()
	{
		using (new Server())
		{
			Scene s = Rescuer(false, true, 3);
			Play(s, 1);
			Host.Seconds(0.5f);
			Host.Tap(s.pause.gameObject);
			Host.Tap(s.selectFromPause.gameObject);
			Assert.True(s.Open("LevelSelect") && !s.Open("Pause"));
			Host.Step();
			// Going to level select removes the fallers still out, so level 3 then starts and is
			// won on its own.
			Assert.Null(Faller());
			Play(s, 3);
			Assert.True(Host.Until(() => s.Open("ResultsWin"), 5f));
		}
	}

	[Fact]
	public void SafetyNet_BouncesTwiceThenBreaks_TheRoofOutlastsANewGame()
	{
		using (new Server())
		{
			Scene s = Rescuer(false, true, 2);
			Play(s, 2);
			Assert.True(s.goNet.activeSelf);
			// An upward velocity below y = -6 means the faller bounced off the net at y = -8, not
			// off the roof.
			Assert.True(Host.Until(() => Faller().rigidbody.velocity.y > 0f, 5f));
			Assert.True(Faller().transform.position.y < -6f);
			Assert.True(s.goNet.activeSelf);
			// After its two uses the net deactivates; the faller then falls out, and level 2's
			// health drops from 3 to 2.
			Assert.True(Host.Until(() => !s.goNet.activeSelf, 5f));
			Assert.True(Host.Until(() => s.tmHealth.text == "2", 5f));

			// This scene is built with the roof at y = -4, so the first bounce comes above y = -5.
			s = Rescuer(true, true, 2);
			Play(s, 2);
			Assert.True(s.goRoof);
			Assert.True(Host.Until(() => Faller().rigidbody.velocity.y > 0f, 5f));
			Assert.True(Faller().transform.position.y > -5f);
		}
	}
}

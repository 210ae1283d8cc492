/*
 * Builds the match-three scene in code and plays it through Host taps and drags. The scene
 * includes a camera, the game's singletons, the balance tables, the windows, five level tiles, the
 * results panel, the selection cross, and the help and move-mode buttons. Block and ChainText are
 * registered as prefabs first, so the board's Resources.Load calls return them. Round skips the
 * tutorial, starts a level from its tile and waits until Still. Layout then overwrites every gem,
 * so each swap in a test makes exactly the chain the test expects. Board state is read from M3's
 * statics. Each test starts with World.Fresh so that PlayerPrefs and statics from earlier tests do
 * not carry over.
 */
using UnityEngine;
using MATCHTHREE;
using GameServer;
using Xunit;

// M1-M7: the match-three scene (7_MatchThree) built as its scene file would, played through taps and drags.
public class MatchThreeTests
{
	/// <summary>
	/// Holds the objects that tests tap or read. Tiles has six slots because tiles are indexed by
	/// level number 1 to 5; slot 0 holds no tile.
	/// </summary>
	class Scene
	{
		public RULES_MATCHTHREE Rules;
		public GameBalance_MATCHTHREE Balance;
		public Windows_MATCHTHREE Win;
		public LevelSelect_MATCHTHREE[] Tiles = new LevelSelect_MATCHTHREE[6];
		public GameObject Game, Help, Move, Next, Resume, Quit;
		public TextMesh ResultScore, ResultBest;
		public JSON Json;
	}

	/// <summary>
	/// The child is placed at its parent's position. A renderer is added only where a material is
	/// read or set, or where the code under test looks one up.
	/// </summary>
	static GameObject Child(GameObject parent, string name, bool renderer = false)
	{
		GameObject go = World.Object(name, parent.transform.position, parent.transform);
		if (renderer) go.AddComponent<MeshRenderer>();
		return go;
	}

	/// <summary>
	/// A Button3D that fires the named event (NextTutorial, MatchThreeStart, LevelSelect) instead
	/// of sending a message to its own components.
	/// </summary>
	static Button3D EventButton(string name, float x, float y, Transform parent, string sEvent)
	{
		Button3D b = World.Button(name, new Vector3(x, y, 0f), parent);
		b.sEventFired = sEvent;
		return b;
	}

	/// <summary>
	/// A Button3D with bSendMessage on, used for objects whose own components react to the tap:
	/// tiles, Help, MoveMode, Replay and the balance panel's buttons.
	/// </summary>
	static GameObject Tapper(string name, float x, float y, Transform parent)
	{
		Button3D b = World.Button(name, new Vector3(x, y, 0f), parent);
		b.bSendMessage = true;
		return b.gameObject;
	}

	/// <summary>
	/// Builds one block the way the Block component expects it. It has a collider for taps, with
	/// both message flags on so presses and taps both reach it, and a Gem child whose Animation the
	/// hint check reads. DieParticles and WholeLine are made as separate root objects.
	/// </summary>
	static GameObject BlockPrefab()
	{
		GameObject go = new GameObject("Block");
		go.AddComponent<BoxCollider>().size = new Vector3(1.4f, 1.4f, 0.2f);
		Button3D b3 = go.AddComponent<Button3D>();
		b3.bSendMessage = true; b3.bSendMessageDown = true;
		Block b = go.AddComponent<Block>();
		b.BC = go.AddComponent<BlockContols>();
		b.BC._Block = b;
		b.goBlock = Child(go, "Cube", true);
		GameObject gem = Child(go, "Gem");
		gem.AddComponent<Animation>();
		b.goTexture = Child(gem, "Texture", true);
		b.goTextureAdd = Child(gem, "TextureAdd", true);
		b.psMatch = Child(go, "Match").AddComponent<ParticleSystem>();
		b.psPowerUp = Child(go, "PowerUp").AddComponent<ParticleSystem>();
		b.goRareSparkle = Child(go, "Sparkle");
		b.goRareSparkle.AddComponent<Animation>();
		b.goRareSparkle.SetActive(false);
		b.tmGemNum = Child(go, "Number").AddComponent<TextMesh>();
		b.goDieParticles = new GameObject("DieParticles");
		b.goWholeLine = new GameObject("WholeLine");
		return go;
	}

	/// <summary>
	/// gems sets how many gem textures and chain-type counters the rules hold; the default 5 gives
	/// gem numbers 0 to 4.
	/// </summary>
	static Scene Build(int gems = 5)
	{
		Host.RegisterPrefab("Block", BlockPrefab);
		Host.RegisterPrefab("ChainText", () => { GameObject go = new GameObject("ChainText"); go.AddComponent<TextMesh>().text = "Great!"; go.AddComponent<ChainText>(); return go; });
		Scene s = new Scene();
		Host.Build(() =>
		{
			World.Camera();
			World.Add<E>("E");
			s.Json = World.Add<JSON>("0_JSON");
			// The JSON object stays disabled so no quest data is loaded. The score-quest test
			// enables it in Round's set action and then waits for its quests.
			s.Json.enabled = false;
			World.Add<MyGameCenter>("GameCenter");
			AchievementHelperWindow ahw = World.Add<AchievementHelperWindow>("AchievementHelper");
			ahw.CloseButton = World.Button("AhwClose", new Vector3(20f, 0f, 0f)); ahw.YesButton = World.Button("AhwYes", new Vector3(30f, 0f, 0f)); ahw.ReplayButton = World.Button("AhwReplay", new Vector3(40f, 0f, 0f));
			ahw.goWindow = World.Hidden("AhwWindow"); ahw.goEndText = World.Hidden("AhwEnd"); ahw.goBlack = World.Hidden("AhwBlack");

			Sound snd = World.Add<Sound>("Sound");
			snd.AS = snd.gameObject.AddComponent<AudioSource>(); snd.ASMusic = Child(snd.gameObject, "Music").AddComponent<AudioSource>();
			snd.ASClock = Child(snd.gameObject, "Clock").AddComponent<AudioSource>(); snd.ASDrone = Child(snd.gameObject, "Drone").AddComponent<AudioSource>();

			GameBalance_MATCHTHREE gb = s.Balance = World.Add<GameBalance_MATCHTHREE>("GameBalance");
			// Index 0 of each per-level array is not a level. Every level gets 60 seconds, 3 free
			// moves and a 5 by 5 board.
			gb.iTime = new[] { 0, 60, 60, 60, 60, 60 };
			gb.iMoveModeLimit = new[] { 0, 3, 3, 3, 3, 3 };
			gb.fRareDropRate = new float[6];
			// Indexed by chain length: a chain of three scores 100 and a chain of five scores 300.
			gb.iScoreReward = new[] { 0, 0, 0, 100, 200, 300, 400, 500, 600 };
			gb.iPoweredUpReward = 50; gb.iHintTime = 3; gb.iRareMultiplier = 2;
			gb.iRows = new[] { 0, 5, 5, 5, 5, 5 }; gb.iColumns = new[] { 0, 5, 5, 5, 5, 5 };
			// A level's goal is the lock value of the next level. Level 2 shows iLevelLock[3],
			// which is 600, as M1 asserts.
			gb.iLevelLock = new[] { 0, 0, 100, 600, 900, 1200, 1500 };
			gb.iFlavorTextMatchCount = 4; gb.iFlavorTextMatchCount_Rare = 3; gb.fMoveModeTime = 5f;

			World.Add<RandomMetals>("RandomMetals");
			M3 board = World.Add<M3>("Board");
			board.goBlock = (GameObject)Resources.Load("Block");
			board.goChainText = (GameObject)Resources.Load("ChainText");

			Windows_MATCHTHREE w = s.Win = World.Add<Windows_MATCHTHREE>("Windows");
			w.goLevelSelect = World.Object("LevelSelect", Vector3.zero);
			w.goGame = s.Game = World.Object("Game", Vector3.zero);
			GameObject pause = World.Hidden("Pause"), tut1 = World.Hidden("Tutorial1"), tut2 = World.Hidden("Tutorial2");
			w.goTutorial = new[] { pause, tut1, tut2 };
			s.Next = EventButton("Next", 0f, -8f, tut1.transform, "NextTutorial").gameObject;
			EventButton("Next", 0f, -8f, tut2.transform, "NextTutorial");
			s.Resume = EventButton("Resume", 0f, -8f, pause.transform, "MatchThreeStart").gameObject;
			s.Quit = EventButton("Quit", 3f, -5f, pause.transform, "LevelSelect").gameObject;
			w.goStart = World.Hidden("Start"); w.goTimesUp = World.Hidden("TimesUp"); w.goResults = World.Hidden("Results");
			w.goResults_Lore = World.Hidden("ResultsLore"); w.goMoveModeInfo = World.Hidden("MoveModeInfo"); w.goRewardMenu = World.Hidden("RewardMenu");
			World.Add<UI_MATCHTHREE>("UI").goCurrentState = w.goLevelSelect;

			RULES_MATCHTHREE r = s.Rules = World.Add<RULES_MATCHTHREE>("Rules");
			r.iLevel = 1;
			r.tmLevel = World.Text("Level"); r.tmTimeLimit = World.Text("Time"); r.tmScore = World.Text("Score"); r.tmGoal = World.Text("Goal");
			r.tmMoveModeCurrent = World.Text("Moves"); r.tmSuperMoveModeCurrent = World.Text("SuperMoves");
			r.txGems = new Texture[gems];
			for (int i = 0; i < gems; i++) r.txGems[i] = new Texture2D(1, 1);
			r.iHighScores = new int[6]; r.iChainTypes = new int[gems];
			for (int i = 1; i <= 5; i++)
			{
				// Tiles alternate between the left for odd levels and the right for even ones.
				// They step down three units for every two levels: level 3 sits at (-3, 4) and
				// level 4 at (3, 1).
				GameObject tile = Tapper("Level" + i, i % 2 == 0 ? 3f : -3f, 7f - 3f * (i / 2), w.goLevelSelect.transform);
				LevelSelect_MATCHTHREE ls = s.Tiles[i] = tile.AddComponent<LevelSelect_MATCHTHREE>();
				ls.iLevelNumber = i;
				ls.LS = i == 1 ? M3LevelState.Unlocked : M3LevelState.Locked;
				ls.goLocked = Child(tile, "Lock"); ls.goUnlocked = Child(tile, "Open");
				ls.tmHighScore = World.Text("Best", tile.transform);
			}
			r.LevelSelectButton = s.Tiles;

			Results_MATCHTHREE res = World.Add<Results_MATCHTHREE>("ResultsPanel");
			res.tmScore = s.ResultScore = World.Text("ResultScore", w.goResults.transform);
			res.tmHiScore = s.ResultBest = World.Text("ResultBest", w.goResults.transform);
			// The Replay button on the results panel is a tile with state None.
			res.LevelSelectButton = Tapper("Replay", 3f, -8f, w.goResults.transform).AddComponent<LevelSelect_MATCHTHREE>();
			res.LevelSelectButton.LS = M3LevelState.None;

			SelectionCross sc = World.Add<SelectionCross>("Cross", s.Game.transform);
			sc.transform.position = new Vector3(0f, 20f, 0f);
			foreach (string a in new[] { "Up", "Down", "Left", "Right" })
			{
				GameObject arrow = Child(sc.gameObject, a);
				arrow.AddComponent<Animation>();
				if (a == "Up") sc.goUp = arrow; else if (a == "Down") sc.goDown = arrow; else if (a == "Left") sc.goLeft = arrow; else sc.goRight = arrow;
			}
			s.Help = Tapper("Help", -3f, 8f, s.Game.transform);
			s.Help.AddComponent<HelpButton>();
			s.Move = Tapper("MoveMode", 3f, 8f, s.Game.transform);
			MoveMode mm = s.Move.AddComponent<MoveMode>();
			mm.txButton = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
			mm.trMoveModeFlash = Child(s.Move, "Flash").transform; mm.trMoveModeFlash.gameObject.AddComponent<Animation>();
			mm.trTimer = Child(s.Move, "TimerBar").transform;
			mm.goText = Child(s.Move, "OnOff", true); mm.goTimerGroup = Child(s.Move, "Timer");
			mm.reTime = Child(s.Move, "TimeBack", true).GetComponent<Renderer>();
			mm.reCountBlock = Child(s.Move, "Count", true).GetComponent<Renderer>(); mm.reCountBlock.gameObject.AddComponent<Animation>();
		});
		// The game group is hidden until a tile starts a level, so the tests can tell from
		// Game.activeSelf whether a tap started one.
		s.Game.SetActive(false);
		// A quest must be set before play, and the JSON object's nullQuest fills that role.
		GLOBAL.CurrentQuest = s.Json.nullQuest;
		return s;
	}

	/// <summary>
	/// Blocks are stored row by row: row 2, column 1 on a 5-column board is index 2 * 5 + 1 = 11.
	/// </summary>
	static Block At(int r, int c) { return M3.goBlocks[r * M3.iColumns + c].GetComponent<Block>(); }

	/// <summary>
	/// The board has settled only when the game is in Play, no animation flag is set and no block
	/// is moving.
	/// </summary>
	static bool Still() { return M3.GSM3_Current == GameStateM3.Play && !M3.bPlayAnimations && Block.iBlocksMoving == 0; }

	// A tutorial-free start of the level through its tile, until the board has settled.
	static Scene Round(int level = 1, int gems = 5, System.Action<Scene> set = null)
	{
		// Both prefs are set before Build so the tile opens the level directly, with no tutorial.
		// set runs after Build and before the tap, so balance changes apply to the round it
		// starts.
		PlayerPrefs.SetInt("ShowedTutorial", 1);
		PlayerPrefs.SetInt("UnlockedLevel" + level, 1);
		Scene s = Build(gems);
		if (set != null) set(s);
		Host.Tap(s.Tiles[level].gameObject);
		Assert.True(Host.Until(Still));
		return s;
	}

	// No chain anywhere: gem (row + 2 * column) % 4; then gem 4 in the given cells.
	static void Layout(params (int r, int c)[] fours)
	{
		// Along a row the gem number steps by 2 mod 4 and along a column by 1, so no three in a
		// line ever match. Row 2, for example, reads 2, 0, 2, 0, 2.
		for (int i = 0; i < M3.goBlocks.Length; i++) M3.goBlocks[i].GetComponent<Block>().NumberDebug((i / M3.iColumns + 2 * (i % M3.iColumns)) % 4);
		foreach (var f in fours) At(f.r, f.c).NumberDebug(4);
	}

	/// <summary>
	/// Drags from one block's screen point to the other's, which asks the board to swap them.
	/// </summary>
	static void Drag(Block from, Block to) { Host.Drag(Host.ScreenPoint(from.gameObject), Host.ScreenPoint(to.gameObject)); }

	// Each block drawn at its own cell and not lit, and nothing left selected on the board.
	static void Placed(params Block[] blocks)
	{
		foreach (Block b in blocks)
		{
			// After any swap, fall or swap-back, each block must be back at its own grid cell and
			// no longer selected.
			Assert.Equal(M3.goPlayGrid[b.iArrayNumber].transform.position, b.transform.position);
			Assert.Equal(BlockState.NotSelected, b.BS_Current);
		}
		Assert.Null(M3.SelectedBlock1);
	}

	[Fact]
	public void M1_LevelSelect_LockedTileIgnoresTheTapUnlockedTileStartsItsLevel()
	{
		World.Fresh();
		// Level 2 is unlocked and has a saved best of 700. Level 3 has neither, so its tile stays
		// locked.
		PlayerPrefs.SetInt("ShowedTutorial", 1);
		PlayerPrefs.SetInt("UnlockedLevel2", 1);
		PlayerPrefs.SetInt("Match3HighScore2", 700);
		Scene s = Build();
		// One frame lets the tiles set themselves up from PlayerPrefs before the checks below.
		Host.Step();

		Assert.True(s.Tiles[3].goLocked.activeSelf);
		Host.Tap(s.Tiles[3].gameObject);
		Assert.False(s.Game.activeSelf);

		Assert.True(s.Tiles[2].goUnlocked.activeSelf);
		Assert.Equal("700", s.Tiles[2].tmHighScore.text);
		Host.Tap(s.Tiles[2].gameObject);

		Assert.True(s.Game.activeSelf);
		Assert.False(s.Win.goLevelSelect.activeSelf);
		Assert.True(s.Win.goStart.activeSelf);
		Assert.Equal("Level 2", s.Rules.tmLevel.text);
		Assert.Equal("600", s.Rules.tmGoal.text);
		Assert.True(Host.Until(Still));
		// A 5 by 5 board holds 25 blocks.
		Assert.Equal(25, Object.FindObjectsOfType(typeof(Block)).Length);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M2_FirstRound_TutorialPagesThenTheRoundStartsAndHelpPausesIt()
	{
		World.Fresh();
		// ShowedTutorial is not set, so the first tile tap opens the tutorial pages instead of the
		// level.
		Scene s = Build();
		Host.Tap(s.Tiles[1].gameObject);
		Assert.True(s.Win.goTutorial[1].activeSelf);
		Assert.False(s.Game.activeSelf);

		Host.Tap(s.Next);
		Assert.True(s.Win.goTutorial[2].activeSelf);
		Host.Tap(s.Next);

		Assert.False(s.Win.goTutorial[2].activeSelf);
		Assert.True(s.Game.activeSelf);
		Assert.True(s.Win.goStart.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowedTutorial"));
		Assert.True(Host.Until(Still));
		// After two seconds the Start banner is gone and the clock is already below 60.
		Host.Seconds(2f);
		Assert.False(s.Win.goStart.activeSelf);
		string time = s.Rules.tmTimeLimit.text;
		Assert.True(int.Parse(time) < 60);

		// Help opens the pause window, goTutorial[0]. The clock text must stay the same for the
		// three seconds it is open.
		Host.Tap(s.Help);
		Assert.True(s.Win.goTutorial[0].activeSelf);
		Host.Seconds(3f);
		Assert.Equal(time, s.Rules.tmTimeLimit.text);
		Host.Tap(s.Resume);
		Assert.False(s.Win.goTutorial[0].activeSelf);
		Host.Seconds(2f);
		// After Resume the clock runs again: two seconds later it reads exactly two less than when
		// it was paused.
		Assert.Equal(int.Parse(time) - 2, int.Parse(s.Rules.tmTimeLimit.text));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M3_Board_DragSwapMakesAChainThatScoresFallsAndRefills()
	{
		World.Fresh();
		Scene s = Round();
		Layout((0, 0), (1, 0), (2, 1));
		Block moved = At(2, 1), other = At(2, 0);

		// This moves gem 4 from (2,1) into (2,0), giving column 0 rows 0 to 2 all gem 4. Row 3 of
		// that column holds gem 3, so the chain is exactly three long and scores iScoreReward[3],
		// which is 100.
		Drag(moved, other);
		Assert.True(Host.Until(() => s.Rules.tmScore.text != "0"));

		Assert.Equal("100", s.Rules.tmScore.text);
		// The chain counter goes up at the chained gem's number, 4.
		Assert.Equal(1, s.Rules.iChainTypes[4]);
		Assert.True(Host.Until(Still));
		// The block from (2,0) has taken the moved block's old cell (2,1), and the cleared cells
		// have been refilled to 25 blocks.
		Assert.Equal(2, other.iArrayNumber / M3.iColumns);
		Assert.Equal(1, other.iArrayNumber % M3.iColumns);
		Placed(other);
		Assert.Equal(25, Object.FindObjectsOfType(typeof(Block)).Length);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M4_MoveMode_FreeSwapsCostMovesWhileTheClockWaitsUntilTheTimerRunsOut()
	{
		World.Fresh();
		// The pref keeps the move-mode info window from opening on first use (see
		// MoveMode_FirstUseOpensItsInfoWindow).
		PlayerPrefs.SetInt("ShowedTutorial_MoveMode", 1);
		Scene s = Round();
		MoveMode mm = s.Move.GetComponent<MoveMode>();
		// With no gem 4 placed, swapping (0,0) with (0,1) makes no chain. In move mode the swap
		// still stands, costs one of the 3 moves and leaves the clock alone.
		Layout();
		Block a = At(0, 0), b = At(0, 1);

		Host.Tap(s.Move);
		Assert.Same(mm.txButton[1], s.Move.GetComponent<Renderer>().material.mainTexture);
		string time = s.Rules.tmTimeLimit.text;
		Drag(a, b);
		Assert.True(Host.Until(Still));

		Assert.Equal(1, a.iArrayNumber);
		Assert.Equal(0, b.iArrayNumber);
		Placed(a, b);
		Assert.Equal("2", s.Rules.tmMoveModeCurrent.text);
		Assert.Equal("0", s.Rules.tmScore.text);
		Assert.Equal(time, s.Rules.tmTimeLimit.text);

		// Move mode ends when its fMoveModeTime timer runs out and the button goes back to texture
		// 0. After that the clock runs again.
		Assert.True(Host.Until(() => s.Move.GetComponent<Renderer>().material.mainTexture == mm.txButton[0]));
		Assert.False(s.Rules.bMoveMode);
		Host.Seconds(1.5f);
		Assert.NotEqual(time, s.Rules.tmTimeLimit.text);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MoveMode_FirstUseOpensItsInfoWindow()
	{
		World.Fresh();
		Scene s = Round();
		Host.Tap(s.Move);
		Host.Seconds(1.5f);
		// Without the ShowedTutorial_MoveMode pref, the first tap opens the info window and sets
		// the pref.
		Assert.True(s.Win.goMoveModeInfo.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowedTutorial_MoveMode"));
	}

	[Fact]
	public void MoveMode_ALevelWithNoMovesLeftForLevelSelectKeepsTheClockStopped()
	{
		World.Fresh();
		// Level 1 gets no free moves and a 5-second clock. After pause and quit, 7 seconds pass,
		// longer than the clock, and it must neither tick nor show TimesUp.
		Scene s = Round(1, 5, x => { x.Balance.iMoveModeLimit[1] = 0; x.Balance.iTime[1] = 5; });
		Host.Tap(s.Help);
		Host.Tap(s.Quit);
		Host.Seconds(7f);
		Assert.Equal("5", s.Rules.tmTimeLimit.text);
		Assert.False(s.Win.goTimesUp.activeSelf);
	}

	/// <summary>
	/// The round-end windows can take as long as a round, so this wait passes 30 as Until's limit
	/// instead of its default.
	/// </summary>
	static bool Shown(GameObject go) { return Host.Until(() => go.activeSelf, 30f); }

	// Swaps (2,1) up into (2,0) with gem 4 in (0,0) and (1,0): one chain of three, scoring 100.
	static void ChainOfThree()
	{
		Layout((0, 0), (1, 0), (2, 1));
		Drag(At(2, 1), At(2, 0));
		Assert.True(Host.Until(Still));
	}

	[Fact]
	public void M5_RoundEnd_ResultsUnlockTheNextLevelKeepTheBestAndReportLeaderboards()
	{
		World.Fresh();
		// A 20-second clock means the round ends soon after its one chain.
		Scene s = Round(1, 5, x => x.Balance.iTime[1] = 20);
		ChainOfThree();
		string score = s.Rules.tmScore.text;

		Assert.True(Shown(s.Win.goTimesUp));
		Assert.True(Shown(s.Win.goResults));
		Assert.Equal(score, s.ResultScore.text);
		Assert.Equal(score, s.ResultBest.text);
		// The first score on level 1 becomes the best score, is saved, and unlocks level 2. It is
		// also reported under the "0" leaderboard key, and the total game score is reported under
		// "100".
		Assert.Equal(int.Parse(score), PlayerPrefs.GetInt("Match3HighScore1"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel2"));
		Assert.True(s.Tiles[2].goUnlocked.activeSelf);
		Assert.Equal(int.Parse(score), Host.ReportedScores["0"][0]);
		Assert.Equal(GLOBALSCORES.GetTotalGameScore(), Host.ReportedScores["100"][0]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void M5_ScoreQuest_ReachingItsScoreCompletesItOnTheServer()
	{
		World.Fresh();
		using (Server server = new Server())
		{
			// The set action gives JSON blank quest and line arrays for the session to fill and
			// enables it so it loads quests from the server. It also raises the three-chain reward
			// to 500, enough to meet the score quest set below.
			Scene s = Round(1, 5, x =>
			{
				x.Json.nullQuest.type = "0"; x.Json.nullQuest.quest_id = "0";
				x.Json.Quests = new Quests[40]; x.Json.my_QuestLine = new QuestLine[20];
				for (int i = 0; i < 40; i++) x.Json.Quests[i] = new Quests { quest_id = "", quest_line = "" };
				for (int i = 0; i < 20; i++) x.Json.my_QuestLine[i] = new QuestLine { quest_line_id = "" };
				x.Json.enabled = true;
				x.Balance.iTime[1] = 30; x.Balance.iScoreReward[3] = 500;
			});
			Assert.True(Host.Until(() => s.Json.iQuestCount > 0));
			// The current quest is set after the quests load and before the chain, so reaching the
			// score completes quest 131 on the server by the round's end.
			GLOBAL.IQuestNumber = 131;
			ChainOfThree();

			Assert.True(Shown(AchievementHelperWindow.AHW.goEndText));
			Assert.Contains("131", server.App.GetState().Player(GLOBAL.UDID).Completed);
			Assert.True(s.Win.goResults.activeSelf);
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void M6_PauseThenLevelSelect_RemovesTheBoardAndShowsTheLevels()
	{
		World.Fresh();
		Scene s = Round();
		Host.Tap(s.Help);
		Host.Tap(s.Quit);
		Host.Step();

		Assert.True(s.Win.goLevelSelect.activeSelf);
		Assert.False(s.Game.activeSelf);
		Assert.False(s.Win.goTutorial[0].activeSelf);
		// Quitting from pause sets the time scale back to 1 (Help had set it to 0) and removes
		// every block.
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Object.FindObjectsOfType(typeof(Block)));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HighScore_ALowerScoreOnAnotherLevelKeepsItsSavedBest()
	{
		World.Fresh();
		PlayerPrefs.SetInt("Match3HighScore2", 5000);
		// The saved best of 5000 on level 2 is higher than the 100 this round scores, so neither
		// the shown best nor the pref may change.
		Scene s = Round(2, 5, x => x.Balance.iTime[2] = 20);
		ChainOfThree();

		Assert.True(Shown(s.Win.goResults));
		Assert.Equal("5000", s.ResultBest.text);
		Assert.Equal(5000, PlayerPrefs.GetInt("Match3HighScore2"));
	}

	[Fact]
	public void Board_PausedMidSwapThenLevelSelect_TheNextBoardStillSettles()
	{
		World.Fresh();
		Scene s = Round();
		Layout();
		// Two taps on neighbouring blocks start a swap. Help then pauses mid-swap and Quit leaves,
		// and the next board must still reach Still.
		Host.Tap(At(0, 0).gameObject);
		Host.Tap(At(0, 1).gameObject);
		Host.Tap(s.Help);
		Assert.Equal(0f, Time.timeScale);
		Host.Tap(s.Quit);

		Host.Tap(s.Tiles[1].gameObject);
		Assert.True(Host.Until(Still));
	}

	[Fact]
	public void Board_SwapWithoutAChainSwapsBackThenAHintShows()
	{
		World.Fresh();
		Scene s = Round();
		Layout((0, 0), (1, 0), (2, 1));
		// Swapping gem 1 at (3,3) with gem 3 at (3,4) forms no chain, so both blocks go back to
		// their cells and nothing is scored.
		Block a = At(3, 3), b = At(3, 4);
		Drag(a, b);
		Assert.True(Host.Until(Still));

		Assert.Equal(3 * 5 + 3, a.iArrayNumber);
		Assert.Equal(3 * 5 + 4, b.iArrayNumber);
		Placed(a, b);
		Assert.Equal("0", s.Rules.tmScore.text);
		// After the hint delay, exactly two blocks play their GemHint animation at normal speed.
		Host.Seconds(s.Balance.iHintTime + 0.5f);
		int hinted = 0;
		foreach (GameObject go in M3.goBlocks) if (go.GetComponent<Block>().goTexture.transform.parent.GetComponent<Animation>()["GemHint"].speed == 1f) hinted++;
		Assert.Equal(2, hinted);
	}

	[Fact]
	public void Board_RareWholeLineScoresDoubleCountsTheRowShowsFlavourTextAndLeavesAPowerUp()
	{
		World.Fresh();
		// Seven gems with a rare drop rate of 0.5. Gem textures 5 and 6 count as rare, and each
		// rare block shows its sparkle.
		Scene s = Round(1, 7, x => x.Balance.fRareDropRate[1] = 0.5f);
		int rare = 0;
		foreach (GameObject go in M3.goBlocks)
		{
			Block b = go.GetComponent<Block>();
			bool bRare = b.goTexture.renderer.material.mainTexture == s.Rules.txGems[5] || b.goTexture.renderer.material.mainTexture == s.Rules.txGems[6];
			Assert.Equal(bRare, b.goRareSparkle.activeSelf);
			if (bRare) rare++;
		}
		// With a random drop, some but not all 25 blocks are expected to be rare.
		Assert.InRange(rare, 1, 24);

		// All five cells of column 0 except (2,0), plus (2,1), get rare gem 5, so the drag fills
		// the whole column. The score of 600 fits iScoreReward[5] (300) doubled by iRareMultiplier
		// 2.
		Layout((0, 0), (1, 0), (3, 0), (4, 0), (2, 1));
		foreach (var c in new[] { (0, 0), (1, 0), (3, 0), (4, 0), (2, 1) }) At(c.Item1, c.Item2).NumberDebug(5);
		Drag(At(2, 1), At(2, 0));
		Assert.True(Host.Until(() => s.Rules.tmScore.text != "0"));

		Assert.Equal("600", s.Rules.tmScore.text);
		Assert.Equal(1, s.Rules.iAmountOfFullRowChains);
		Assert.NotNull(Object.FindObjectOfType(typeof(ChainText)));
		// A power-up block labelled "5+" is left behind, and by the time it appears the flavour
		// text is gone.
		Assert.True(Host.Until(() => System.Array.Exists(Object.FindObjectsOfType(typeof(Block)), b => ((Block)b).tmGemNum.text == "5+")));
		Assert.Null(Object.FindObjectOfType(typeof(ChainText)));
	}

	/// <summary>
	/// Tapping the field opens Host's keyboard; its text is set, and then typed once a couple of
	/// frames have passed.
	/// </summary>
	static void Type(GameObject field, string text)
	{
		Host.Tap(field);
		Host.Keyboard.text = text;
		Host.Frames(2);
		Host.Keyboard.Type(text);
		Host.Step();
	}

	[Fact]
	public void M7_BalancePanel_EditSaveAndLoadAValue()
	{
		World.Fresh();
		GameBalance_MATCHTHREE gb = null; GameObject page = null, levels = null, open = null, field = null, save = null, load = null;
		Host.Build(() =>
		{
			World.Camera();
			World.Add<E>("E");
			gb = World.Add<GameBalance_MATCHTHREE>("GameBalance");
			gb.iTime = new[] { 0, 60 }; gb.iRows = new[] { 0, 5 }; gb.iHintTime = 3;
			levels = World.Object("LevelSelectMenu", Vector3.zero);
			page = World.Hidden("BalanceMenu1");
			// The page button shows BalanceMenu1 and hides the level menu. The Time1 field then
			// shows iTime[1].
			DevBalance db = (open = Tapper("Page1", 0f, 8f, null)).AddComponent<DevBalance>();
			db.MP = MenuPage.BalanceMenu1; db.goBalanceMenu1 = page; db.goBalanceMenu2 = World.Hidden("BalanceMenu2"); db.goLevelSelectMenu = levels;
			field = Tapper("Time1", 0f, 0f, page.transform);
			Debug_MATCHTHREE d = field.AddComponent<Debug_MATCHTHREE>();
			d.gb = GBType.Time1; d.tmValue = World.Text("Value", field.transform);
			load = Tapper("Load", 3f, -8f, null);
			load.SetActive(false);
			load.AddComponent<Save_GameBalance>().bGetSaveButton = true;
			save = Tapper("Save", -3f, -8f, null);
			Save_GameBalance sgb = save.AddComponent<Save_GameBalance>();
			sgb.bSaveButton = true; sgb.goGetSaveButton = load; sgb.cSaveColor = Color.green;
		});

		Host.Tap(open);
		Assert.True(page.activeSelf);
		Assert.False(levels.activeSelf);
		Assert.Equal("60", field.GetComponent<Debug_MATCHTHREE>().tmValue.text);

		Type(field, "90");
		Assert.Equal(90, gb.iTime[1]);
		Host.Tap(save);
		// Save writes untouched values too, iRows1 among them, tints the fields with cSaveColor
		// and shows the Load button.
		Assert.Equal(90, PlayerPrefs.GetInt("iTime1"));
		Assert.Equal(5, PlayerPrefs.GetInt("iRows1"));
		Assert.Equal(Color.green, field.GetComponent<Renderer>().material.color);
		Assert.True(load.activeSelf);

		Type(field, "30");
		Assert.Equal(30, gb.iTime[1]);
		// Load reads the saved prefs back, undoing the unsaved 30 and restoring 90.
		Host.Tap(load);
		Assert.Equal(90, gb.iTime[1]);
		Assert.Equal(3, gb.iHintTime);
		Assert.Empty(Host.Errors);
	}
}

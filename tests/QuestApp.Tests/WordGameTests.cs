/*
 * Builds the 12_WordGame scene in code and registers it with Host under that name, so it is loaded
 * like a real level. The tests then play rounds by tapping named buttons and letter blocks,
 * checking words, scores, windows, the clock and saved PlayerPrefs. Word lists come from text
 * files found by walking up from the test binaries to the 001_part folder. iRound and dSet are
 * static because Scene runs only when Host loads the level: they carry the round length and an
 * optional WORDGAME override into it. Round, Blocks, Free, Spell and Spaces drive and read the
 * board.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// W1-W9: the word-game scene (12_WordGame) built as its scene file would, with the word lists shipped in 001_part/data.
public class WordGameTests
{
	/// <summary>
	/// Round length in seconds, read when Scene builds the clock; 90 gives 1 minute 30 seconds.
	/// </summary>
	static int iRound;
	/// <summary>
	/// Lets one test change WORDGAME fields after Scene has set their defaults. Load clears it
	/// after loading.
	/// </summary>
	static Action<WORDGAME> dSet;
	static WORDGAME WG { get { return WORDGAME.WG; } }
	/// <summary>
	/// GameObject.Find returns only active objects. Tests therefore take a null result to mean a
	/// window is hidden and a non-null one to mean it is shown.
	/// </summary>
	static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Taps the active object with that name. When several "Next" buttons exist, only the one on
	/// the visible page is found.
	/// </summary>
	static void Tap(string name) { Host.Tap(Find(name)); }

	/// <summary>
	/// Buttons given an event name send it through sEventFired; the rest keep "".
	/// </summary>
	static Button3D Btn(string name, float x, float y, float z, GameObject parent, string sEvent = "")
	{
		Button3D b = World.Button(name, new Vector3(x, y, z), parent == null ? null : parent.transform);
		b.sEventFired = sEvent;
		return b;
	}

	static TextAsset Data(string file)
	{
		// Walks upward from the test binaries to the first folder that holds 001_part. If no
		// ancestor has one, dir becomes null, Path.Combine throws and the test fails.
		string dir = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "001_part"))) dir = Path.GetDirectoryName(dir);
		return new TextAsset(File.ReadAllText(Path.Combine(dir, "001_part", "data", "WordGame", file)));
	}

	static Renderer Art(string name, GameObject parent = null) { return World.Object(name, Vector3.zero, parent == null ? null : parent.transform).AddComponent<MeshRenderer>(); }
	/// <summary>
	/// Builds fifteen fresh WordLetter entries on each call, so WORDGAME and MyDictionary each get
	/// their own array.
	/// </summary>
	static WordLetter[] Tally() { return Enumerable.Range(0, 15).Select(i => Host.Serialized<WordLetter>()).ToArray(); }

	/// <summary>
	/// A letter block has a collider for hit tests and a Button3D that sends both press and release
	/// messages; the press shows the magnifier, as W3 checks. It also has a tile renderer with its
	/// letter text and the two shuffle particle systems that W7 checks.
	/// </summary>
	static GameObject LetterPrefab()
	{
		return Host.MakePrefab(() =>
		{
			GameObject go = new GameObject("Letter");
			go.AddComponent<BoxCollider>();
			RootLetter rl = go.AddComponent<RootLetter>();
			rl.TouchButton = go.AddComponent<Button3D>();
			rl.TouchButton.bSendMessage = rl.TouchButton.bSendMessageDown = true;
			rl.goLetter = Art("Tile", go).gameObject;
			rl.tmLetter = World.Text("Text", rl.goLetter.transform);
			rl.psShuffle0 = World.Add<ParticleSystem>("Shuffle0", go.transform);
			rl.psShuffle1 = World.Add<ParticleSystem>("Shuffle1", go.transform);
			rl.goShatter = new GameObject("Shatter");
			rl.maYellow = new Material((Shader)null);
			rl.goPlusPoint = new GameObject("PlusPoint");
			rl.goPlusPoint.AddComponent<PlusPoint>().goShatter = rl.goShatter;
			return go;
		});
	}

	/// <summary>
	/// A guess slot whose locked-letter and score texts start hidden. W4 reads the locked letter
	/// once a slot is revealed.
	/// </summary>
	static GameObject SpacePrefab()
	{
		return Host.MakePrefab(() =>
		{
			GameObject go = new GameObject("GuessSpace");
			GuessSpace gs = Art("Space", go).gameObject.AddComponent<GuessSpace>();
			gs.tmLockedLetter = World.Text("Locked", gs.transform);
			gs.tmScore = World.Text("Points", gs.transform);
			gs.tmLockedLetter.renderer.enabled = gs.tmScore.renderer.enabled = false;
			gs.txTexure = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
			return go;
		});
	}

	/// <summary>
	/// Wires the scene's objects. Buttons are found later by name, so names must stay unique among
	/// active objects, apart from the per-page "Next" buttons.
	/// </summary>
	static void Scene()
	{
		World.Camera();
		World.Add<E>("E");
		World.Add<MyGameCenter>("GameCenter");
		QuestHelperWindow qhw = World.Add<QuestHelperWindow>("QuestHelper");
		qhw.goWindow = World.Hidden("QhwWindow");
		qhw.goStartText = World.Object("QhwStart", Vector3.zero, qhw.goWindow.transform);
		qhw.goEndText = World.Hidden("QhwEnd", qhw.goWindow.transform);
		qhw.goBlack = World.Hidden("QhwBlack");
		qhw.CloseButton = Btn("QhwClose", 3f, 8f, -4f, qhw.goWindow);
		qhw.YesButton = Btn("QhwYes", 20f, 0f, 0f, qhw.goWindow);
		qhw.NoButton = Btn("QhwNo", 30f, 0f, 0f, qhw.goWindow);

		Windows_WORDGAME w = World.Add<Windows_WORDGAME>("Windows");
		GameObject level = w.goLevelSelect = World.Object("LevelSelect", Vector3.zero);
		GameObject game = w.goGame = World.Hidden("Game");
		w.goStart = World.Hidden("Start"); w.goTimesUp = World.Hidden("TimesUp"); w.goRewardsMenu = World.Hidden("Rewards");
		w.goPlayGame = World.Hidden("PlayGame", game.transform);
		w.goLettersTutorial = World.Hidden("LettersTutorial");
		w.goResults = World.Hidden("Results");
		Results_WORDGAME res = w.goResults.AddComponent<Results_WORDGAME>();
		res.tmScore = World.Text("ResultScore", w.goResults.transform); res.tmHighScore = World.Text("ResultBest", w.goResults.transform);

		UI_WORDGAME ui = World.Add<UI_WORDGAME>("UI");
		ui.StartGameButton = Btn("Easy", -3f, 0f, 0f, level);
		ui.StartGameButtonHard = Btn("Hard", 3f, 0f, 0f, level);
		ui.goHardModeLock = World.Object("HardLock", Vector3.zero, level.transform);
		ui.goHardModeGroup = World.Hidden("HardGroup", level.transform);
		ui.PlayGameButton = Btn("Play", 0f, 6f, 0f, w.goPlayGame);
		GameObject bottom = ui.goBottomButtons = World.Object("BottomButtons", Vector3.zero, game.transform);
		// Check, Shuffle and Reset carry the event names CheckWord, ShuffleLetters and
		// ResetLetters, and the tests reach them only by name.
		Btn("Check", -3f, -6f, 0f, bottom, "CheckWord"); Btn("Shuffle", 3f, -6f, 0f, bottom, "ShuffleLetters"); Btn("Reset", -3f, -9f, 0f, bottom, "ResetLetters");
		ui.PauseButton = Btn("Pause", 3f, -9f, 0f, bottom);
		GameObject pause = ui.goPauseMenu = World.Hidden("PauseMenu");
		ui.ResumeButton = Btn("Resume", 0f, 4f, -2f, pause);
		ui.ReplayGameButton_Pause = Btn("PauseReplay", 0f, 1f, -2f, pause);
		ui.MainMenuButton_Pause = Btn("PauseMainMenu", 0f, -2f, -2f, pause);
		ui.TutorialButton = Btn("Help", 0f, -5f, -2f, pause);
		ui.ReplayGameButton = Btn("Replay", 0f, -2f, -2f, w.goResults);
		ui.MainMenuButton = Btn("MainMenu", 0f, -5f, -2f, w.goResults);
		ui.LettersTutorialButton = Btn("LettersOK", 0f, 0f, -3f, w.goLettersTutorial);

		TutorialManager tm = World.Add<TutorialManager>("Tutorial");
		tm.goTutorial = new[] { World.Hidden("Tutorial1"), World.Hidden("Tutorial2") };
		// Each tutorial page gets its own Next button, and iPage starts at -1 before any page is
		// open.
		tm.NextButton = tm.goTutorial.Select(p => Btn("Next", 0f, -4f, -3f, p)).ToArray();
		tm.iTotalPages = 2; tm.iPage = -1;

		WORDGAME wg = World.Add<WORDGAME>("WordGame");
		wg.goUnlockedLetters = new GameObject[15];
		wg.wl = Tally();
		wg.iGoal_easy = 5; wg.iGoal_hard = 7;
		wg.goLetter = LetterPrefab(); wg.goGuessSpace = SpacePrefab();
		wg.trLetterGroup = World.Object("Letters", new Vector3(0f, -3f, 0f), game.transform).transform;
		wg.trGuessGroup = World.Object("Guesses", new Vector3(0f, 1f, 0f), game.transform).transform;
		wg.fSpacing = 0.2f;
		// Five guess indexes, all -1. The Reveal and RootWord tests replace this with an empty
		// array.
		wg.iGuessIndexes = new[] { -1, -1, -1, -1, -1 };
		wg.taEQWords = Data("EQWords.txt"); wg.taEQWordsHard = Data("EQWordsHard.txt");
		// Twenty empty guess slots; W4 reads the first accepted word from index 0.
		wg.sGuesses = Enumerable.Repeat("", 20).ToArray();
		wg.tmScore = World.Text("Score", game.transform); wg.tmGoal = World.Text("Goal", game.transform); wg.tmEQWords = World.Text("Words", game.transform);
		wg.tmHighScore = World.Text("Best", level.transform); wg.tmHighScoreHard = World.Text("BestHard", ui.goHardModeGroup.transform);
		wg.tmAlert = World.Text("Alert", game.transform); wg.tmAlert.gameObject.SetActive(false);
		wg.tmDebugRootWord = World.Text("DebugWord");
		wg.goAnimateInPos = World.Object("AnimateIn", new Vector3(0f, -12f, 0f), game.transform);
		wg.DebugNextWordButton = Btn("DebugNextWord", 20f, -5f, 0f, null);
		// Runs after all the defaults above, so a test's overrides win.
		if (dSet != null) dSet(wg);

		Clock c = World.Add<Clock>("Clock");
		// Splits iRound into minutes and seconds; for example, 20 gives 0 and 20.
		c.iMinutes = iRound / 60; c.iSeconds = iRound % 60;
		c.tmTime = World.Text("Time", game.transform);
		BackgroundImages bi = World.Add<BackgroundImages>("Background");
		bi.myTimer = bi.gameObject.AddComponent<Timer>();
		// Twelve background textures, each paired with a used flag.
		bi.txTexture = Enumerable.Range(0, 12).Select(i => (Texture)new Texture2D(1, 1)).ToArray(); bi.bUsed = new bool[12];
		bi.reMain = Art("Main"); bi.reLayer1 = new[] { Art("A1"), Art("A2") }; bi.reLayer2 = new[] { Art("B1"), Art("B2") };
		bi.fPictureTime = 10f; bi.fFadeTime = 2f; bi.cInitialColor = Color.white;
		World.Add<GuessList>("GuessList").tmColumn1 = World.Text("GuessedWords", game.transform);
		ScoreGrow sg = World.Text("ScoreGrow").gameObject.AddComponent<ScoreGrow>();
		sg.reFlash = Art("Flash"); sg.renderer.enabled = sg.reFlash.enabled = false; sg.v3EndScale = Vector3.one * 2f;
		LetterMagnifier lm = World.Add<LetterMagnifier>("Magnifier");
		lm.goLetterMagnifier = World.Hidden("Magnified", lm.transform);
		lm.tmLetter = World.Text("MagnifiedLetter", lm.goLetterMagnifier.transform);

		MyDictionary md = World.Add<MyDictionary>("Dictionary");
		md.taDictionary = Data("Dictionary.txt");
		// Fills taAWords through taZWords from AWords.txt through ZWords.txt by reflection. If a
		// field were missing, GetField would return null and SetValue would throw.
		foreach (char ch in "ABCDEFGHIJKLMNOPQRSTUVWXYZ") typeof(MyDictionary).GetField("ta" + ch + "Words").SetValue(md, Data(ch + "Words.txt"));
		// Sixty empty slots for possible words; W9 filters out the unused "" entries.
		md.wl = Tally(); md.sPossibleWords = Enumerable.Repeat("", 60).ToArray();
	}

	// The word game opened from the main menu's game list: no quest round, the scene loaded.
	static void Open(int seconds = 60)
	{
		// -1 marks that no quest round is in progress.
		GLOBAL.iPlayARoundQuest = -1;
		GLOBAL.CurrentQuest = new Quests { type = "0", quest_id = "0" };
		Load(seconds);
	}

	static void Load(int seconds)
	{
		iRound = seconds;
		Host.RegisterScene("12_WordGame", Scene);
		Host.LoadLevel("12_WordGame");
		// Cleared once the scene is built, so an override applies to a single load.
		dSet = null;
		Host.Step();
	}

	// A returning player's easy round, once its word's blocks are out.
	static void Round(int seconds = 60)
	{
		// Because the tutorial is recorded as shown, Play leads straight to the start window. The
		// 3 s wait lets that window close and the blocks deal out, as W2 shows.
		PlayerPrefs.SetInt("ShowedTutorial_WORDGAME", 1);
		Open(seconds);
		Tap("Easy");
		Tap("Play");
		Host.Seconds(3f);
	}

	/// <summary>
	/// Ordered by iArrayPosition, so an index into the result matches both the board position and
	/// the guess-space index.
	/// </summary>
	static RootLetter[] Blocks() { return UnityEngine.Object.FindObjectsOfType(typeof(RootLetter)).Cast<RootLetter>().OrderBy(l => l.iArrayPosition).ToArray(); }
	/// <summary>
	/// Returns the first unused block showing that letter. First throws if none is left, which
	/// fails the test.
	/// </summary>
	static RootLetter Free(char c) { return Blocks().First(l => l.LS_Current == LetterState.NotUsed && l.sLetter == c.ToString()); }

	static void Spell(string word)
	{
		// Eight frames after each tap let the block settle into its guess space before the next
		// tap.
		foreach (char c in word) { Host.Tap(Free(c).gameObject); Host.Frames(8); }
	}

	/// <summary>
	/// A multiset check: each letter of word must occur no more often than it does in letters.
	/// "RESET" fits "TREASURE" (E 2 of 2, R 1 of 2), but "TEETER" does not (E 3 of 2). SubWord uses
	/// this to find a dictionary word other than the root.
	/// </summary>
	static bool Spells(string word, string letters) { return word.All(c => word.Count(x => x == c) <= letters.Count(x => x == c)); }

	// A dictionary word other than the hidden one that its letters spell.
	static string SubWord() { return MyDictionary.MD.lDictionary.First(x => x.Length >= 3 && x != WG.sInitialRootWord && Spells(x, WG.sInitialRootWord)); }

	/// <summary>
	/// Returned unordered, so tests rely only on counts, a single match, or a value every slot
	/// shares.
	/// </summary>
	static GuessSpace[] Spaces() { return UnityEngine.Object.FindObjectsOfType(typeof(GuessSpace)).Cast<GuessSpace>().ToArray(); }

	[Fact]
	public void W1_StartScreen_ShowsTheBestScoreHardStaysLockedEasyOpensTheGame()
	{
		World.Fresh();
		// A saved best of 7 shows on the start screen. Hard mode stays locked because it was never
		// unlocked, so tapping Hard leaves the level select up.
		PlayerPrefs.SetInt("WordGameHighScore", 7);
		Open();

		Assert.NotNull(Find("LevelSelect"));
		Assert.Equal("7", WG.tmHighScore.text);
		Assert.NotNull(Find("HardLock"));
		Assert.Null(Find("HardGroup"));
		Tap("Hard");
		Assert.NotNull(Find("LevelSelect"));

		// Easy hides the level select and shows the Play window, while the game's buttons stay
		// hidden.
		Tap("Easy");
		Assert.Null(Find("LevelSelect"));
		Assert.NotNull(Find("Play"));
		Assert.Null(Find("BottomButtons"));
		Assert.Equal(GameMode.Easy, WG.GM_Current);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void W2_FirstRound_TutorialPagesThenTheStartWindowThenCentredBlocksAndTheClock()
	{
		World.Fresh();
		// Without the tutorial flag, Play opens two tutorial pages. The second Next ends the
		// tutorial, shows Start and records the flag, with the easy goal of 5.
		Open();
		Tap("Easy");
		Tap("Play");
		Assert.NotNull(Find("Tutorial1"));
		Tap("Next");
		Assert.NotNull(Find("Tutorial2"));
		Tap("Next");

		Assert.Null(Find("Tutorial2"));
		Assert.NotNull(Find("Start"));
		Assert.Equal(1, PlayerPrefs.GetInt("ShowedTutorial_WORDGAME"));
		Assert.Equal("5", WG.tmGoal.text);
		Host.Seconds(3f);

		Assert.Null(Find("Start"));
		Assert.NotNull(Find("BottomButtons"));
		RootLetter[] blocks = Blocks();
		string root = WG.sInitialRootWord;
		Assert.Contains(root, WG.taEQWords.text.Split(','));
		// The blocks hold the root's letters in some order, so both sides are compared sorted.
		Assert.Equal(root.OrderBy(c => c), string.Concat(blocks.Select(l => l.tmLetter.text)).OrderBy(c => c));
		Assert.Equal(root.Length, Spaces().Length);
		// In a centred row the first block's x mirrors the last's. Blocks sit at the letter
		// group's y of -3 and spaces at the guess group's y of 1.
		Assert.Equal(-blocks[0].transform.position.x, blocks[blocks.Length - 1].transform.position.x, 3);
		Assert.Equal(-3f, blocks[0].transform.position.y, 3);
		Assert.Equal(1f, Spaces()[0].transform.position.y, 3);
		// The 60-second clock has started counting down.
		Assert.Equal("0:59", Clock.C.tmTime.text);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void W3_Guess_TappedLettersFillTheGuessRowTheMagnifierShowsTheLetterTheLastTakesBack()
	{
		World.Fresh();
		Round();
		RootLetter a = Blocks()[0], b = Blocks()[1];

		// Pressing a block shows the magnifier with its letter; the release hides it and enters
		// the letter.
		Host.Press(Host.ScreenPoint(a.gameObject));
		Assert.NotNull(Find("Magnified"));
		Assert.Equal(a.sLetter, Find("MagnifiedLetter").GetComponent<TextMesh>().text);
		Host.Release();
		Assert.Null(Find("Magnified"));
		// b becomes the second guess letter, and its block moves onto the second space.
		Host.Tap(b.gameObject);
		Host.Frames(10);
		Assert.Equal(a.sLetter + b.sLetter, WG.sGuessWord);
		Assert.True(Vector3.Distance(WG.goGuessSpaces[1].transform.position, b.transform.position) < 0.01f);

		// Tapping a, which is not the last letter entered, changes nothing. Tapping b, the last
		// one, sends it back to the letter row at y -3.
		Host.Tap(a.gameObject);
		Host.Tap(b.gameObject);
		Host.Frames(10);
		Assert.Equal(a.sLetter, WG.sGuessWord);
		Assert.Equal(LetterState.Used, a.LS_Current);
		Assert.Equal(-3f, b.transform.position.y, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void W4_Submit_ADictionaryWordIsListedTheLettersGoHomeAndOneLetterIsRevealed()
	{
		World.Fresh();
		Round();
		string word = SubWord();
		Spell(word);
		Tap("Check");

		// The accepted word goes into the first guess slot and onto the guessed-words list.
		Assert.Equal(word, WG.sGuesses[0]);
		Assert.Equal(word, Find("GuessedWords").GetComponent<TextMesh>().text);
		// After 1.5 s the guess clears and every block is unused again. Exactly one space is
		// revealed, showing the root letter at its index, and the block at that index is marked
		// unlocked as well.
		Host.Seconds(1.5f);
		Assert.Equal("", WG.sGuessWord);
		Assert.All(Blocks(), l => Assert.Equal(LetterState.NotUsed, l.LS_Current));
		GuessSpace shown = Assert.Single(Spaces(), s => s.bUnlocked);
		Assert.Equal(WG.sInitialRootWord[shown.iIndex].ToString(), shown.tmLockedLetter.text);
		Assert.True(Blocks()[shown.iIndex].bUnlocked);

		// Submitting the same word again is refused.
		Spell(word);
		Tap("Check");
		Assert.Equal("Already Guessed!", WG.tmAlert.text);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void W5_HiddenWord_ScoresAPointPerLetterThenTheNextWordComes()
	{
		World.Fresh();
		Round();
		string root = WG.sInitialRootWord;
		Spell(root);
		Tap("Check");

		// Guessing the hidden word switches to ShowScore, and play resumes once the count of found
		// words reaches 1.
		Assert.Equal(WordGameState.ShowScore, WG.WGS_Current);
		Assert.True(Host.Until(() => WG.iEQWords == 1));
		// The word scores one point per letter, shown in the score and in a "+n" popup; a 6-letter
		// root gives "6" and "+6".
		Assert.Equal(root.Length.ToString(), WG.tmScore.text);
		Assert.Equal("+" + root.Length, Find("ScoreGrow").GetComponent<TextMesh>().text);
		Assert.Equal("1", WG.tmEQWords.text);
		Assert.Equal(WordGameState.PlayGame, WG.WGS_Current);
		// The next word starts with an empty guessed-words list. After a Step, its blocks and
		// spaces match its length.
		Assert.Equal("", Find("GuessedWords").GetComponent<TextMesh>().text);
		Host.Step();
		Assert.NotEqual(root, WG.sInitialRootWord);
		Assert.Equal(WG.sInitialRootWord.Length, Blocks().Length);
		Assert.Equal(WG.sInitialRootWord.Length, Spaces().Length);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void W6_QuestRound_TimeUpShowsResultsUnlocksHardReportsScoresAndCompletesTheQuest()
	{
		World.Fresh();
		using (Server server = new Server())
		{
			Session.Road("Everguess");
			// Both tutorial flags are set so the round starts without any tutorial window.
			PlayerPrefs.SetInt("ShowedTutorial_WORDGAME", 1);
			PlayerPrefs.SetInt("ShowedTutorial_WORDGAME_Letters", 1);
			// Set directly because the quest, not Load, loads the scene; registering the scene
			// lets the quest's Start open it.
			iRound = 20;
			Host.RegisterScene("12_WordGame", Scene);
			Host.Tap(Session.Quest("MiniGame").gameObject);
			Host.Frames(2);
			Tap("Start");
			Host.Step();
			Assert.Equal("12_WordGame", Application.loadedLevelName);
			Assert.NotNull(Find("QhwStart"));
			// The quest helper window opens with its start text and must be closed before the
			// level select can be used.
			Tap("QhwClose");
			Tap("Easy");
			Tap("Play");
			Host.Seconds(2.5f);
			string root = WG.sInitialRootWord;
			Spell(root);
			Tap("Check");

			// The 20-second round ends on its own. Up to 30 s is allowed for TimesUp, and Results
			// follows.
			Assert.True(Host.Until(() => Find("TimesUp") != null, 30f));
			Assert.True(Host.Until(() => Find("Results") != null));
			// The only word scored was the root, so the score, best and saved high score all equal
			// its length. This first result also unlocks hard mode.
			Assert.Equal(root.Length.ToString(), Find("ResultScore").GetComponent<TextMesh>().text);
			Assert.Equal(root.Length.ToString(), Find("ResultBest").GetComponent<TextMesh>().text);
			Assert.Equal(root.Length, PlayerPrefs.GetInt("WordGameHighScore"));
			Assert.Equal(1, PlayerPrefs.GetInt("HardModeAvailable_WORDGAME"));
			// The round's score is reported under "2" and the total game score under "100".
			Assert.Equal(new long[] { root.Length }, Host.ReportedScores["2"]);
			Assert.Equal(GLOBALSCORES.GetTotalGameScore(), Host.ReportedScores["100"][0]);
			Assert.True(Host.Until(() => Find("QhwEnd") != null));
			Assert.Contains("92", Session.Player(server).Completed);

			// Back at the menu, hard mode is open and Hard selects GameMode.Hard.
			Tap("MainMenu");
			Assert.NotNull(Find("HardGroup"));
			Assert.Null(Find("HardLock"));
			Tap("Hard");
			Assert.Equal(GameMode.Hard, WG.GM_Current);
			Assert.NotNull(Find("Play"));
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void W7_ShuffleDealsTheLettersAgainResetTakesTheGuessBackTheThirdResetOpensTheLettersTutorial()
	{
		World.Fresh();
		Round();
		// Records the sorted letters before shuffling. Afterwards every block plays its shuffle
		// particles and the same letters remain.
		string letters = string.Concat(Blocks().Select(l => l.sLetter).OrderBy(x => x));
		Tap("Shuffle");
		Assert.All(Blocks(), l => Assert.True(l.psShuffle0.isPlaying));
		Assert.Equal(letters, string.Concat(Blocks().Select(l => l.tmLetter.text).OrderBy(x => x)));

		Host.Tap(Blocks()[0].gameObject);
		Host.Tap(Blocks()[1].gameObject);
		// The first Reset returns both tapped letters, with every block back at y -3, and does not
		// open the letters tutorial.
		Tap("Reset");
		Host.Frames(10);
		Assert.Equal("", WG.sGuessWord);
		Assert.All(Blocks(), l => Assert.Equal(-3f, l.transform.position.y, 3));
		Assert.Null(Find("LettersTutorial"));

		// The third Reset of the round opens the letters tutorial and pauses the game. LettersOK
		// closes it, resumes play and records the flag.
		Tap("Reset");
		Tap("Reset");
		Assert.NotNull(Find("LettersTutorial"));
		Assert.Equal(WordGameState.Pause, WG.WGS_Current);
		Tap("LettersOK");
		Assert.Null(Find("LettersTutorial"));
		Assert.Equal(WordGameState.PlayGame, WG.WGS_Current);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowedTutorial_WORDGAME_Letters"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void W8_PauseHoldsTheClockResumeRunsItMainMenuEndsTheRound()
	{
		World.Fresh();
		Round();
		Tap("Pause");
		Assert.NotNull(Find("PauseMenu"));
		string time = Clock.C.tmTime.text;
		// While paused, the clock text stays the same over 3 s; after Resume it changes within 2
		// s.
		Host.Seconds(3f);
		Assert.Equal(time, Clock.C.tmTime.text);
		Tap("Resume");
		Assert.Null(Find("PauseMenu"));
		Host.Seconds(2f);
		Assert.NotEqual(time, Clock.C.tmTime.text);

		Tap("Pause");
		// Choosing Main menu from the pause menu returns to level select, hides the game and
		// destroys every block.
		Tap("PauseMainMenu");
		Host.Step();
		Assert.NotNull(Find("LevelSelect"));
		Assert.Null(Find("Game"));
		Assert.Empty(Blocks());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void W9_PossibleWords_EveryListedWordTheLettersSpellEachLetterAsOftenAsItComes()
	{
		World.Fresh();
		Open();
		// Should list every dictionary word spelt from TREASURE's letters, with each letter used
		// no more often than it occurs.
		MyDictionary.MD.GetPossibleWords("TREASURE");

		string[] expected = { "ART", "ATE", "EAR", "EASE", "EAT", "ERASE", "RAT", "RATE", "RESET", "REST", "SAT", "SEA", "SET", "STAR", "SUE", "SURE",
			"TAR", "TEA", "TEAR", "TEASE", "TREASURE", "TREE", "TREES", "TRUE", "USE", "USER" };
		// Unused slots hold "", and the ordinal sort keeps the order independent of culture.
		Assert.Equal(expected, MyDictionary.MD.sPossibleWords.Where(x => x != "").OrderBy(x => x, StringComparer.Ordinal));
	}

	[Fact]
	public void Clock_FiveIdleSecondsRevealALetterATappedLetterPutsTheCountBack()
	{
		World.Fresh();
		Round();
		// The tap comes after 3 idle seconds, and the 3 s after it reveal nothing. By 5.5 s after
		// the tap one space is revealed and the pending guess is cleared; 5 s later a second space
		// opens.
		Host.Seconds(3f);
		Host.Tap(Blocks()[0].gameObject);
		Host.Seconds(3f);
		Assert.DoesNotContain(Spaces(), s => s.bUnlocked);
		Assert.Equal(Blocks()[0].sLetter, WG.sGuessWord);

		Host.Seconds(2.5f);
		Assert.Single(Spaces(), s => s.bUnlocked);
		Assert.Equal("", WG.sGuessWord);
		Host.Seconds(5f);
		Assert.Equal(2, Spaces().Count(s => s.bUnlocked));
	}

	[Fact]
	public void Reveal_TheClockShowsTheLastLetterJustBeforeAGuessesRevealTheWordStillScores()
	{
		World.Fresh();
		PlayerPrefs.SetInt("ShowedTutorial_WORDGAME", 1);
		PlayerPrefs.SetInt("ShowedTutorial_WORDGAME_Letters", 1);
		// A single 3-letter root, "TEA", with no guess indexes configured.
		dSet = wg => { wg.taEQWords = new TextAsset("TEA"); wg.iGuessIndexes = new int[0]; };
		Open();
		Tap("Easy");
		Tap("Play");
		// The idle clock reveals letters until two of the three spaces are open, which must happen
		// within 15 s.
		Assert.True(Host.Until(() => Spaces().Count(s => s.bUnlocked) == 2, 15f));
		Spell("EAT");
		// Waits for the clock's next event and checks 0.5 s later. Submitting "EAT" must still
		// count a found word.
		Assert.True(Host.Until(() => Clock.C.iEventCount == 1));
		Host.Seconds(0.5f);
		Tap("Check");
		Assert.True(Host.Until(() => WG.iEQWords == 1));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LongRound_TheBackgroundKeepsChangingUntilTimeIsUp()
	{
		World.Fresh();
		PlayerPrefs.SetInt("ShowedTutorial_WORDGAME_Letters", 1);
		// A 90 s round with 10 s pictures and 2 s fades must still reach TimesUp within 100 s.
		Round(90);
		Assert.True(Host.Until(() => Find("TimesUp") != null, 100f));
	}

	[Fact]
	public void Tutorial_TheWindowsPagesEndInTheRound()
	{
		World.Fresh();
		Open();
		Tap("Easy");
		// Replaces the Windows_WORDGAME tutorial pages with three hidden pages, each with its own
		// NextTutorial button.
		GameObject[] pages = Windows_WORDGAME.WWG.goTutorial = new[] { World.Hidden("Page0"), World.Hidden("Page1"), World.Hidden("Page2") };
		foreach (GameObject p in pages) Btn("PageNext", 0f, -4f, -3f, p, "NextTutorial");
		// Opens the middle page. Next then shows the last page, and Next on the last page closes
		// it and shows Start in the PlayGame state.
		UI_WORDGAME.UIWG.OpenWindow(pages[1]);
		Tap("PageNext");
		Assert.True(pages[2].activeSelf);
		Tap("PageNext");
		Assert.False(pages[2].activeSelf);
		Assert.NotNull(Find("Start"));
		Assert.Equal(WordGameState.PlayGame, WG.WGS_Current);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void Check_ShortOrUnknownWordsAreRefused()
	{
		World.Fresh();
		Round();
		string root = WG.sInitialRootWord;
		// Two letters are refused with an alert that hides itself within 2.5 s.
		Spell(root.Substring(0, 2));
		Tap("Check");
		Assert.Equal("3 or more letters!", WG.tmAlert.text);
		Assert.NotNull(Find("Alert"));
		Host.Seconds(2.5f);
		Assert.Null(Find("Alert"));

		Tap("Reset");
		Host.Frames(10);
		// Tries up to 200 random three-letter arrangements of the root to find one that is not in
		// the dictionary. First throws if all of them are words.
		string odd = Enumerable.Range(0, 200).Select(i => root.Shuffle().Substring(0, 3)).First(x => !MyDictionary.MD.lDictionary.Contains(x));
		Spell(odd);
		Tap("Check");
		Assert.Equal("Word Not Found", WG.tmAlert.text);
		// A refused word is not recorded.
		Assert.Equal("", WG.sGuesses[0]);
	}

	[Fact]
	public void RootWord_EveryWordOfTheListComesUp()
	{
		World.Fresh();
		PlayerPrefs.SetInt("ShowedTutorial_WORDGAME", 1);
		// Two six-letter roots.
		dSet = wg => { wg.taEQWords = new TextAsset("CASTLE,PLANET"); wg.iGuessIndexes = new int[0]; };
		Open();
		Tap("Easy");
		Tap("Play");
		string seen = "";
		// Replays until both roots have come up, for at most 20 rounds. seen holds each distinct
		// root once, so 12 letters means both appeared.
		for (int i = 0; i < 20 && seen.Length < 12; i++)
		{
			Host.Seconds(2f);
			if (!seen.Contains(WG.sInitialRootWord)) seen += WG.sInitialRootWord;
			Tap("Pause");
			Tap("PauseReplay");
		}
		Assert.Equal(12, seen.Length);
	}
}

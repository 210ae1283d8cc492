/*
 * Builds the 4_BookOfMagic scene in code and plays it through host taps and timed waits. Scene
 * wires the pages, colour picker, chapter list, lore page and an eight-row code-breaking board,
 * and keeps handles in static fields that are refilled on every load, so they are only valid after
 * the scene loads. PlayChapter walks from the first page to the game, Guess fills and submits the
 * current row, Code reads the secret code as colour numbers, and PegsOf turns a row's pegs into
 * digits. Some tests run against a Server to check quest completion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GameServer;
using Xunit;

// B1-B4: the Book of Magic (4_BookOfMagic): pages and chapters, the code-breaking board, lore, bonus mode.
public class BookOfMagicTests
{
	static BOM_Pages pages;
	static BOM_Gameboard board;
	static GameObject[] chapter;
	static Hole[,] holes;
	static Button3D[] colors;
	/// <summary>
	/// Entry 0 is blank so colour numbers 1 to 6 index straight in; each name is both a picker
	/// button's object name and the gem colour its ButtonEvent sets.
	/// </summary>
	static readonly string[] sColors = { "", "Red", "Blue", "Green", "Orange", "Pink", "Purple" };
	static Texture txPlace, txColor;

	static GameObject Find(string name) { return GameObject.Find(name); }

	/// <summary>
	/// Creates the object at (x, y, 0), then applies the flag, so pages passed false start hidden.
	/// </summary>
	static GameObject Obj(string name, float x, float y, Transform parent, bool active = true)
	{
		GameObject go = World.Object(name, new Vector3(x, y, 0f), parent);
		go.SetActive(active);
		return go;
	}

	static Renderer Art(string name, Transform parent) { return Obj(name, 0f, 0f, parent).AddComponent<MeshRenderer>(); }

	/// <summary>
	/// A tappable box whose collider is size wide and 2 high and whose Button3D sends sEvent as a
	/// message; tests find buttons by object name, so names must stay unique.
	/// </summary>
	static Button3D Button(string name, float x, float y, Transform parent, string sEvent, float size = 4f)
	{
		GameObject go = World.Box(name, new Vector3(x, y, 0f), parent);
		go.GetComponent<BoxCollider>().size = new Vector3(size, 2f, 0.2f);
		Button3D b = go.AddComponent<Button3D>();
		b.sEventFired = sEvent;
		b.bSendMessage = true;
		return b;
	}

	// The 4_BookOfMagic scene as its scene file builds it.
	static void Scene()
	{
		World.Camera().orthographicSize = 20f;
		World.Add<E>("E");
		World.Add<MyGameCenter>("GameCenter");
		World.Add<Gem>("Gem");
		UI ui = World.Add<UI>("UI");
		ui.goLoading = World.Hidden("Loading");
		ui.goRewards = World.Hidden("Rewards");
		ui.goWinLoose = World.Hidden("WinLoose");
		ui.goColorChoice = World.Hidden("ColorChoice");
		colors = new Button3D[7];
		for (int c = 1; c <= 6; c++)
		{
			// Colour c sits at x = -10.5 + 3c, from -7.5 for 1 to 7.5 for 6, under the hidden
			// picker, then is moved to z -1, off the z 0 plane of the other buttons.
			colors[c] = Button(sColors[c], -10.5f + 3f * c, 0f, ui.goColorChoice.transform, "", 2f);
			colors[c].transform.position += new Vector3(0f, 0f, -1f);
			// Tapping a colour sets the gem colour by name and fires ColorPick.
			ButtonEvent be = colors[c].gameObject.AddComponent<ButtonEvent>();
			be.bSetGemColor = true; be.sGemColor = sColors[c];
			be.bFireEvents = true; be.sEvent = new[] { "ColorPick" };
		}

		pages = World.Add<BOM_Pages>("Pages");
		Transform p = pages.transform;
		pages.goCover = Obj("Cover", 0, 0, p);
		pages.goWindow = Obj("Window", 0, 0, p);
		pages.goWhyText = Obj("WhyText", 0, 0, p);
		pages.goTutorial = Obj("Tutorial", 0, 0, p);
		pages.goTutorial2 = Obj("Tutorial2", 0, 0, p);
		pages.goTutorial3 = Obj("Tutorial3", 0, 0, p);
		pages.goReward = Obj("Reward", 0, 0, p, false);
		// Next, NextTutorial and NextLore all fire NextPage, and ReturnChapters and ReturnGame
		// both fire ReturnPage, so the page shown depends on the page state, not the button.
		pages.goButtonBack = Button("Back", -8f, -17f, p, "BackPage").gameObject;
		pages.goButtonNext = Button("Next", 8f, -17f, p, "NextPage").gameObject;
		pages.goButtonNextTutorial = Button("NextTutorial", 3f, -17f, p, "NextPage").gameObject;
		pages.goButtonNextLore = Button("NextLore", -3f, -17f, p, "NextPage").gameObject;
		pages.goButtonReturn = Button("Return", -8f, 17f, p, "MenuScene").gameObject;
		pages.goButtonReturnChapters = Button("ReturnChapters", -8f, 14f, p, "ReturnPage").gameObject;
		pages.goButtonReturnGame = Button("ReturnGame", 8f, 14f, p, "ReturnPage").gameObject;
		pages.goReturnLore = Button("ReturnLore", 8f, 17f, p, "ReturnPage").gameObject;

		// The chapter list: 0 is the info button, 1-14 the chapters.
		pages.goChapterText = Obj("ChapterText", 0, 0, p);
		Chapters list = pages.goChapterText.AddComponent<Chapters>();
		chapter = new GameObject[15];
		for (int i = 0; i < 15; i++)
		{
			// Three columns at x -6, 0 and 6, rows at y 10, 6, 2, -2 and -6; chapter 7, for
			// example, sits at (0, 2).
			Button3D b = Button("Chapter" + i, -6f + 6f * (i % 3), 10f - 4f * (i / 3), pages.goChapterText.transform, "");
			chapter[i] = b.gameObject;
			if (i == 0) continue;
			b.bSendMessageDown = true; b.bSendMessageOff = true;
			ButtonEvent be = b.gameObject.AddComponent<ButtonEvent>();
			// Tapping a chapter button records its number as the chosen chapter.
			be.bSetBOMChapter = true; be.iBOMChapter = i;
			Chapter c = b.gameObject.AddComponent<Chapter>();
			c.iChapterNumber = i;
			c.tmLocked = World.Text("Locked", b.transform);
			c.reLocked = Art("Lock", b.transform);
			c.goButtonDown = Obj("Down", 0, 0, b.transform, false);
		}
		list.goChapter = chapter;

		// The lore page.
		pages.goLore = Obj("Lore", 0, 0, p, false);
		LoreChapters lore = pages.goLore.AddComponent<LoreChapters>();
		lore.tmChapter = World.Text("LoreChapter", lore.transform);
		lore.tmLore = World.Text("LoreText", lore.transform);
		lore.goBackButton = Button("LoreBack", -5f, -10f, lore.transform, "BackPage").gameObject;
		lore.goNextButton = Button("LoreNext", 5f, -10f, lore.transform, "NextPage").gameObject;
		// One text per chapter index 0 to 14, such as "Lore of chapter 1", which the lore test
		// reads back.
		lore.sLore = Enumerable.Range(0, 15).Select(i => "Lore of chapter " + i).ToArray();

		// The board page: 8 rows of 4 holes with their pegs and next buttons, the secret code above. The
		// game's logic sits on an object of its own that stays active.
		pages.goGameBoard = Obj("Board", 0, 0, p);
		pages.goGameBoard.AddComponent<MeshRenderer>();
		Transform t = pages.goGameBoard.transform;
		board = World.Add<BOM_Gameboard>("Gameboard");
		board.Code_GT = new GemType[4]; board.Row_GT = new GemType[4];
		board.bRightColor = new bool[4]; board.bRightPosition = new bool[4];
		board.iTooMany = new int[6]; board.iUsedNumbers = new int[4];
		board.tmWinLoose = World.Text("WinLooseText", ui.goWinLoose.transform);
		board.tmWhatNext = World.Text("WhatNext", ui.goWinLoose.transform);
		board.goNewReward = Obj("NewReward", 0, 0, t, false);
		board.trColorChoiceMenu = ui.goColorChoice.transform;
		board.CodeGems = new CodeHole[4];
		board.goRows = new GameObject[8]; board.goNextButtons = new GameObject[8]; board.Pegs = new Pegs[8];
		holes = new Hole[8, 4];
		// Two distinct textures, so PegsOf can tell a right-place peg from a right-colour peg by
		// reference.
		txPlace = new Texture2D(2, 2); txColor = new Texture2D(2, 2);
		for (int j = 0; j < 4; j++)
		{
			CodeHole ch = board.CodeGems[j] = Obj("Code" + j, -4.5f + 3f * j, 12f, t).AddComponent<CodeHole>();
			ch.reTexture = Art("Gem", ch.transform); ch.reQuestionMark = Art("Question", ch.transform);
		}
		for (int r = 0; r < 8; r++)
		{
			// Row r sits at y = -13 + 3r, from -13 for row 0 to 8 for row 7; only row 0 starts
			// active, and every next button starts hidden.
			float y = -13f + 3f * r;
			GameObject row = board.goRows[r] = Obj("Row" + r, 0f, y, t, r == 0);
			board.goNextButtons[r] = Button("NextRow" + r, 9f, y, row.transform, "NextRow", 2f).gameObject;
			board.goNextButtons[r].SetActive(false);
			Pegs pegs = board.Pegs[r] = Obj("Pegs" + r, 7f, y, row.transform).AddComponent<Pegs>();
			pegs.rePegs = new Renderer[4];
			for (int j = 0; j < 4; j++)
			{
				pegs.rePegs[j] = Art("Peg" + j, pegs.transform);
				Button3D b = Button("Hole" + j, -4.5f + 3f * j, y, row.transform, "ColorChoice", 2f);
				Hole h = holes[r, j] = b.gameObject.AddComponent<Hole>();
				h.Button3D = b; h.iPosNum = j;
				h.reTexture = Art("Gem", b.transform); h.reQuestionMark = Art("Question", b.transform);
			}
			pegs.txRightPlace = txPlace; pegs.txRightColor = txColor;
		}
		BonusMode bm = pages.goGameBoard.AddComponent<BonusMode>();
		bm.BOM_Gameboard = board;
		bm.goBonus = Obj("Bonus", 0, 0, t, false);
		bm.goPegs = board.Pegs.Select(x => x.gameObject).ToArray();
		// The bonus positions B4 checks: code gem to (0, 5, 0), win gem to (0, 7, 0), pegs to (0,
		// 3, 0), with a 30-second clock.
		bm.trCodeGem = Obj("CodeGem", 0, 12, t).transform; bm.v3CodeGemBonusPos = new Vector3(0f, 5f, 0f);
		bm.trWinGem = Obj("WinGem", 0, 14, t).transform; bm.v3WinGemBonusPos = new Vector3(0f, 7f, 0f);
		bm.v3PegBonusPos = new Vector3(0f, 3f, 0f);
		bm.tmTimer = World.Text("Timer", t);
		bm.iTimer = 30;
	}

	static void Open()
	{
		Host.RegisterScene("4_BookOfMagic", Scene);
		Host.LoadLevel("4_BookOfMagic");
		Host.Frames(2);
	}

	/// <summary>
	/// Taps the object found by name, then runs two frames before the caller goes on.
	/// </summary>
	static void Tap(string name) { Host.Tap(Find(name)); Host.Frames(2); }

	// Chapters page, then a chapter through both tutorial pages to the game.
	static void PlayChapter(int i)
	{
		Tap("Next");
		Host.Tap(chapter[i]); Host.Frames(2);
		// The first NextTutorial tap shows the second tutorial page; the second opens the game.
		Tap("NextTutorial");
		Tap("NextTutorial");
		Assert.Equal(PageState.Game, pages.PS_Current);
	}

	// Fills the current row with the colours (1-6) and taps its next button.
	static void Guess(params int[] code)
	{
		// The row index is read once, so all four holes and the next button belong to the row
		// being filled.
		int r = board.iRowIndex;
		for (int j = 0; j < 4; j++)
		{
			// Each hole tap opens the picker and the colour tap fills that hole, one frame apiece.
			Host.Tap(holes[r, j].gameObject); Host.Frames(1);
			Host.Tap(colors[code[j]].gameObject); Host.Frames(1);
		}
		Tap("NextRow" + r);
	}

	/// <summary>
	/// The tests treat these numbers as 1 to 6, the picker's numbering.
	/// </summary>
	static int[] Code() { return board.Code_GT.Select(g => Gem.gem.GetGemInt(g)).ToArray(); }

	static string PegsOf(int r)
	{
		// One digit per peg renderer in array order: 0 when disabled, 2 when showing txPlace, 1
		// when enabled with any other texture; "2000" is one gem in the right place and nothing
		// else.
		return string.Concat(board.Pegs[r].rePegs.Select(re => !re.enabled ? "0" : re.material.mainTexture == txPlace ? "2" : "1"));
	}

	[Fact]
	public void B1_BrowseCoverWhyChaptersTutorialsAndGame()
	{
		World.Fresh();
		Open();
		// The book opens on the Why page; Next shows the chapter list, where chapter 1, with lock
		// value 1, is visible and chapter 2 is not.
		Assert.Equal(PageState.Why, pages.PS_Current);
		Assert.True(pages.goWhyText.activeSelf && pages.goButtonNext.activeSelf);

		Tap("Next");
		Assert.True(pages.goChapterText.activeInHierarchy);
		Assert.True(chapter[1].activeInHierarchy);
		Assert.False(chapter[2].activeSelf);
		Assert.Equal(1, GLOBAL.BOM_ChapterLock[1]);

		// Opening a chapter shows the first tutorial with the board; Back returns to the list, and
		// ReturnGame leaves the game and hides the board.
		Host.Tap(chapter[1]); Host.Frames(2);
		Assert.True(pages.goTutorial.activeSelf && pages.goGameBoard.activeSelf);
		Tap("Back");
		Assert.Equal(PageState.Chapters, pages.PS_Current);
		Host.Tap(chapter[1]); Host.Frames(2);
		Tap("NextTutorial");
		Assert.True(pages.goTutorial2.activeSelf);
		Tap("NextTutorial");
		Assert.Equal(PageState.Game, pages.PS_Current);
		Assert.True(holes[0, 0].Button3D.bInput);
		Tap("ReturnGame");
		Assert.Equal(PageState.Chapters, pages.PS_Current);
		Assert.False(pages.goGameBoard.activeSelf);
		// Return from the second tutorial page leaves it behind.
		Host.Tap(chapter[1]); Host.Frames(2);
		Tap("NextTutorial");
		Tap("ReturnChapters");
		Assert.Equal(PageState.Chapters, pages.PS_Current);
		Assert.False(pages.goTutorial2.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void B1_CompletedBookShowsTheRewardAgainAfterARelaunch()
	{
		World.Fresh();
		// A saved BOMComplete of 2 makes Next show the reward page and the Rewards window instead
		// of the chapter list.
		PlayerPrefs.SetInt("BOMComplete", 2);
		Open();
		Tap("Next");
		Assert.True(pages.goReward.activeSelf);
		Assert.True(Find("Rewards").activeSelf);
		Assert.False(pages.goChapterText.activeSelf);
	}

	[Fact]
	public void B2_PlayAroundRoundWonUnlocksNextChapterReportsScoresAndQuest()
	{
		using (Server server = new Server())
		{
			Session.Road("Book Of Magic");
			Host.RegisterScene("4_BookOfMagic", Scene);
			// The scene is reached as a player reaches it, through quest 73's button and Start.
			Host.Tap(Object.FindObjectsOfType(typeof(QuestButton)).Cast<QuestButton>().First(q => q.myQuest.quest_id == "73").gameObject);
			Host.Frames(2);
			Host.Tap(Find("Start"));
			Host.Frames(2);
			Assert.Equal("4_BookOfMagic", Application.loadedLevelName);

			PlayChapter(1);
			int[] code = Code();
			// An exact guess gives four right-place pegs and reveals the code gems; after a second
			// the win window shows, 4000 is reported under key "4" and the server is polled until
			// quest 73 is complete.
			Guess(code);
			Assert.Equal("2222", PegsOf(0));
			Assert.Equal(code, board.CodeGems.Select(c => Gem.gem.GetGemInt(c.GT)));
			Host.Seconds(1f);
			Assert.True(Find("WinLoose").activeSelf);
			Assert.Equal("Congrats!", board.tmWinLoose.text);
			Assert.Equal("Chapter 1 lore unlocked!", board.tmWhatNext.text);
			Assert.Equal(new long[] { 4000 }, Host.ReportedScores["4"]);
			Assert.True(Host.Until(() => Session.Player(server).Completed.Contains("73")));

			// Three more seconds remove the window and return to the list, with chapter 1 at
			// ReadLore and chapter 2 shown and Unlocked.
			Host.Seconds(3f);
			Assert.Equal(PageState.Chapters, pages.PS_Current);
			Assert.False(Find("WinLoose") != null);
			Assert.Equal(ChapterState.ReadLore, chapter[1].GetComponent<Chapter>().CS);
			Assert.True(chapter[2].activeInHierarchy);
			Assert.Equal(ChapterState.Unlocked, chapter[2].GetComponent<Chapter>().CS);
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void B2_LevelQuestsChapterWonReportsTheQuestAndStillUnlocksScoresAndResets()
	{
		using (Server server = new Server())
		{
			Session.MainMenu();
			// A level quest instead of a round quest: no round quest, and the current quest is a
			// MiniGameLevel with url 7 and id 73.
			GLOBAL.iPlayARoundQuest = -1;
			GLOBAL.CurrentQuest = new Quests { type = "MiniGameLevel", url = "7", quest_id = "73" };
			Open();
			// The achievement window is added after the load, its buttons at x 30, 40 and 50,
			// clear of the book's buttons.
			Host.Build(() =>
			{
				AchievementHelperWindow ahw = World.Add<AchievementHelperWindow>("AchievementHelper");
				ahw.CloseButton = World.Button("AhwClose", new Vector3(30f, 0f, 0f)); ahw.YesButton = World.Button("AhwYes", new Vector3(40f, 0f, 0f)); ahw.ReplayButton = World.Button("AhwReplay", new Vector3(50f, 0f, 0f));
				ahw.goWindow = World.Hidden("AhwWindow"); ahw.goEndText = World.Hidden("AhwEnd"); ahw.goBlack = World.Hidden("AhwBlack");
			});
			PlayChapter(1);
			Guess(Code());
			// After quest 73 is complete and the window's end text exists, the round must still
			// report scores, return to the list and unlock chapter 2, whose win then names chapter
			// 2.
			Assert.True(Host.Until(() => Session.Player(server).Completed.Contains("73") && Find("AhwEnd") != null));
			Host.Seconds(4f);
			Assert.True(Host.ReportedScores.ContainsKey("4"));
			Assert.Equal(PageState.Chapters, pages.PS_Current);
			Assert.True(chapter[2].activeInHierarchy);
			Host.Tap(chapter[2]); Host.Frames(2);
			Tap("NextTutorial"); Tap("NextTutorial");
			Guess(Code());
			Host.Seconds(1f);
			Assert.Equal("Chapter 2 lore unlocked!", board.tmWhatNext.text);
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void B2_EightWrongRowsLoseWithPegsForPlaceColourAndRepeats()
	{
		World.Fresh();
		GLOBAL.iPlayARoundQuest = -1;
		Open();
		PlayChapter(1);
		int[] c = Code();
		// The test needs four different colours in the code, which leaves exactly two colours
		// absent.
		Assert.Equal(4, c.Distinct().Count());
		int[] absent = Enumerable.Range(1, 6).Except(c).ToArray();
		// Reversing four distinct colours moves each off its place (0 with 3, 1 with 2), so row 0
		// must read "1111".
		Guess(c[3], c[2], c[1], c[0]);
		// Four copies of one code colour match one place and give no extra colour pegs, so row 1
		// reads "2000".
		Guess(c[0], c[0], c[0], c[0]);
		// Rows 2 to 7 use only absent colours, read "0000", and the eighth wrong row loses.
		for (int r = 2; r < 8; r++) Guess(absent[0], absent[1], absent[0], absent[1]);
		Assert.Equal("1111", PegsOf(0));
		Assert.Equal("2000", PegsOf(1));
		Assert.Equal("0000", PegsOf(7));
		Host.Seconds(1f);
		Assert.True(Find("WinLoose").activeSelf);
		Assert.Equal("Try Again", board.tmWinLoose.text);
		// A loss leaves chapter 2 locked; three seconds later the board is back on row 0, with row
		// 1 hidden and row 0's pegs cleared.
		Assert.Equal(0, GLOBAL.BOM_ChapterLock[2]);

		Host.Seconds(3f);
		Assert.Null(Find("WinLoose"));
		Assert.Equal(0, board.iRowIndex);
		Assert.True(board.goRows[0].activeSelf && !board.goRows[1].activeSelf);
		Assert.Equal("0000", PegsOf(0));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void B2_LastChapterWonCompletesTheBookItsQuestAndShowsTheReward()
	{
		using (Server server = new Server())
		{
			Session.MainMenu();
			// Winning chapter 14 must complete quest 65, save BOMComplete as 2 and show the reward
			// after the return to the list.
			GLOBAL.BOM_ChapterLock[14] = 1;
			Open();
			PlayChapter(14);
			Guess(Code());
			Assert.True(Host.Until(() => Session.Player(server).Completed.Contains("65")));
			Assert.Equal(2, PlayerPrefs.GetInt("BOMComplete"));
			Host.Seconds(4f);
			Assert.Equal(PageState.Chapters, pages.PS_Current);
			Assert.True(pages.goReward.activeSelf);
			Assert.True(Find("Rewards").activeSelf);
		}
	}

	[Fact]
	public void B3_ReadLoreChapterPagesThroughReadExcerpts()
	{
		World.Fresh();
		// With lock value 2 on chapters 1 and 2, the test expects tapping chapter 1 to open its
		// lore instead of the tutorial.
		GLOBAL.BOM_ChapterLock[1] = 2; GLOBAL.BOM_ChapterLock[2] = 2;
		Open();
		Tap("Next");
		Host.Tap(chapter[1]); Host.Frames(2);
		TextMesh title = Find("LoreChapter").GetComponent<TextMesh>();
		Assert.Equal("Excerpt 1", title.text);
		Assert.Equal("Lore of chapter 1", Find("LoreText").GetComponent<TextMesh>().text);
		// A null Find is the test's sign that a button is not offered: no back on the first
		// excerpt, no next on excerpt 2.
		Assert.Null(Find("LoreBack"));
		Tap("LoreNext");
		Assert.Equal("Excerpt 2", title.text);
		Assert.Equal(PageState.Lore, pages.PS_Current);
		Assert.Null(Find("LoreNext"));
		Tap("LoreBack");
		Assert.Equal("Excerpt 1", title.text);
		Tap("ReturnLore");
		Assert.Equal(PageState.Chapters, pages.PS_Current);
		Assert.False(pages.goLore.activeSelf);
	}

	[Fact]
	public void B3_LoreButtonOpensTheScrollAreaOnAChapterSizedToIt()
	{
		World.Fresh();
		LoreController lc = null; RectTransform content = null; RectTransform[] rt = new RectTransform[3];
		Host.Build(() =>
		{
			World.Camera();
			lc = World.Add<LoreController>("Lore");
			lc.loreButton = World.Button("LoreButton", Vector3.zero);
			lc.goCanvas = World.Hidden("Canvas");
			lc.chapterText = World.Add<Text>("ChapterText", lc.goCanvas.transform);
			content = lc.rtScrollContent = World.Object("Content", Vector3.zero, lc.goCanvas.transform).AddComponent<RectTransform>();
			for (int i = 0; i < 3; i++)
			{
				rt[i] = World.Object("Chapter" + i, Vector3.zero, lc.transform).AddComponent<RectTransform>();
				// Chapter i is 600 wide and 400(i + 1) high: 400, 800 and 1200.
				rt[i].sizeDelta = new Vector2(600f, 400f * (i + 1));
			}
			lc.rtChapter = rt;
		});
		Host.Tap(lc.loreButton.gameObject);
		Assert.True(lc.goCanvas.activeSelf);
		Assert.False(lc.loreButton.gameObject.activeSelf);
		Assert.Equal("Chapters", lc.chapterText.text);
		Assert.Equal(content, rt[0].parent);
		// Opening the lore moves chapter 0 into the content, sizes the content to its height of
		// 400 and sets its local y to -200, half that height.
		Assert.Equal(400f, content.sizeDelta.y);
		Assert.Equal(-200f, content.localPosition.y);

		// The canvas's chapter buttons.
		lc.ShowChapter(2);
		lc.ChangeChapterText("Chapter 3");
		// Showing chapter 2 moves it into the content and chapter 0, inactive, back under the
		// controller; the content's y becomes -600, half of 1200.
		Assert.Equal(content, rt[2].parent);
		Assert.True(rt[2].gameObject.activeSelf && !rt[0].gameObject.activeSelf);
		Assert.Equal(lc.transform, rt[0].parent);
		Assert.Equal(-600f, content.localPosition.y);
		Assert.Equal("Chapter 3", lc.chapterText.text);
		// ShowLoreButton hides the canvas and brings the lore button back.
		lc.ShowLoreButton();
		Assert.False(lc.goCanvas.activeSelf);
		Assert.True(lc.loreButton.gameObject.activeSelf);
	}

	[Fact]
	public void B4_BonusModeGoesThroughItsTutorialToTheBonusBoardAndClock()
	{
		World.Fresh();
		Open();
		// A parentless bonus button firing BonusMode is added at y 17 after the load.
		Host.Build(() => Button("BonusButton", 0f, 17f, null, "BonusMode"));
		Tap("BonusButton");
		Assert.Equal(PageState.Tutorial3, pages.PS_Current);
		Assert.True(pages.goTutorial3.activeSelf && pages.goGameBoard.activeSelf);
		Tap("NextTutorial");
		Assert.Equal(PageState.Game, pages.PS_Current);
		Assert.True(Find("Bonus").activeSelf);
		// Only peg row 4 stays active, moved to the bonus peg position.
		Assert.Equal(new[] { 4 }, Enumerable.Range(0, 8).Where(i => board.Pegs[i].gameObject.activeSelf));
		Assert.Equal(new Vector3(0f, 3f, 0f), board.Pegs[4].transform.localPosition);
		Assert.Equal(new Vector3(0f, 5f, 0f), Find("CodeGem").transform.localPosition);
		Host.Seconds(2f);
		// The clock starts at 30 and must show ":28" after two seconds.
		Assert.Equal(":28", Find("Timer").GetComponent<TextMesh>().text);
		Assert.DoesNotContain(Host.Log, l => l.Contains("no event named"));
	}
}

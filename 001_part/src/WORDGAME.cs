/*
 * Runs a timed word game: a root word is drawn from a comma-separated list for the chosen mode,
 * its letters are shuffled and spawned as RootLetter objects with a matching row of guess spaces,
 * and the player builds a guess by moving letters into the first free guess slot. PlayGame resets
 * all state and, 1.5 s later, CloseStart starts the clock and spawns the first word. WordCheck
 * tests each guess against earlier guesses, the unshuffled root word and a per-letter dictionary;
 * accepted guesses are recorded and followed by a delayed random reveal. Clock events also reveal
 * letters, and once every slot of goUnlockedLetters is null the word counts as revealed and
 * StartScore fires. Most cross-object work goes through string events on E.e and the static
 * instances of Clock, UI_WORDGAME and Windows_WORDGAME.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WORDGAME : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; other scripts reach this component through it.
	/// </summary>
	public static WORDGAME WG;
	
	//Word Game States
	public WordGameState WGS_Current;
	public GameMode GM_Current;
	
	/// <summary>
	/// One slot per position of the spawned word, holding that letter's object until the position
	/// is revealed, then null. SpawnBlocks writes into it without resizing it, and ResetGame,
	/// NextWord and NextWordWeak replace it with 15 slots, so a root word longer than 15 letters
	/// does not fit.
	/// </summary>
	public GameObject[] goUnlockedLetters;
	
	//Word Letters
	public WordLetter[] wl;
	/// <summary>
	/// Handed through RootLetter.Shuffle to the other unrevealed copy of a letter when one position
	/// holding that letter is revealed.
	/// </summary>
	public string sLeftOverLetter;
	
	//Goals
	public int iGoal_easy;
	public int iGoal_hard;
	
	
	
	//Game Info
	public string sInitialRootWord;
	public string sRootWord;
	
	public GameObject goLetter;
	public GameObject goGuessSpace;
	
	public GameObject[] goGuessSpaces;
	
	/// <summary>
	/// Indexed by spawn position; UseLetter nulls an entry when its letter moves into the guess
	/// area, and Shuffle skips null entries.
	/// </summary>
	public RootLetter[] Letters;
	/// <summary>
	/// Guess slots in order; a letter always goes into the first null slot, and null marks an empty
	/// slot.
	/// </summary>
	public RootLetter[] GuessLetters;
	
	public Transform trLetterGroup;
	public Transform trGuessGroup;
	
	
	/// <summary>
	/// Set in Awake from the letter prefab's x scale; fOffset + fSpacing is the step between
	/// neighbouring letters and guess spaces.
	/// </summary>
	public float fOffset;
	public float fSpacing;
	
	public string sGuessWord;
	public int iEQWordIndex;
	/// <summary>
	/// Indexes of root words already used, with -1 marking a free slot. SetRootWord records each
	/// new word in the first free slot; when none is left, the index is not recorded.
	/// </summary>
	public int[] iGuessIndexes;
	
	
	public TextAsset taEQWords;
	public TextAsset taEQWordsHard;
	
	/// <summary>
	/// Filled in Awake by splitting on commas only, so any spaces or line breaks in the text asset
	/// stay part of the entries.
	/// </summary>
	public string[] sEQWords;
	public string[] sEQWordsHard;
	/// <summary>
	/// Accepted guesses for the current word; "" marks a free slot that Score fills.
	/// </summary>
	public string[] sGuesses;
	
	//Score
	public int iScore;
	public int iWordScore;
	public TextMesh tmScore;
	
	//Goal
	public TextMesh tmGoal;
	
	//High Score
	public TextMesh tmHighScore;
	public TextMesh tmHighScoreHard;
	
	
	//EQ Words
	public int iEQWords;
	public TextMesh tmEQWords;
	
	//Alert
	public TextMesh tmAlert;
	
	//Debug Root Word
	public TextMesh tmDebugRootWord;
	
	public GameObject goAnimateInPos;
	public Button3D DebugNextWordButton;
	
	/// <summary>
	/// Counts reset-letters events; the letters tutorial opens on the third.
	/// </summary>
	public int iShowResetTutorial = 0;
	
	/// <summary>
	/// Compared with the root word length in CheckCountedWord; this class only ever sets it to 0.
	/// </summary>
	public int iCountedWordLength;
	
	/// <summary>
	/// Reset and LettersTutorial both listen to the reset event, so one reset clears the guess area
	/// and counts toward the tutorial. OnDisable must remove exactly the same handlers, or a
	/// disabled object keeps receiving events.
	/// </summary>
	void OnEnable()
	{
		E.OnCheckWordEvent += this.WordCheck;
		E.OnResetLettersEvent += this.Reset;
		E.OnResetLettersEvent += this.LettersTutorial;
		E.OnShuffleLettersEvent += this.ShuffleButton;
		
		Clock.OnClockEnd += this.GameOver;
		Clock.OnClockEvent += this.ResetLetters;
	}
	
	
	void OnDisable()
	{
		E.OnCheckWordEvent -= this.WordCheck;
		E.OnResetLettersEvent -= this.Reset;
		E.OnResetLettersEvent -= this.LettersTutorial;
		E.OnShuffleLettersEvent -= this.ShuffleButton;
		
	
		Clock.OnClockEnd -= this.GameOver;
		Clock.OnClockEvent -= this.ResetLetters;
	}
	
	
	/// <summary>
	/// Runs before any Start, so the word lists and fOffset are ready before StartScreen or any
	/// game setup.
	/// </summary>
	void Awake()
	{
		WG = this;
		
		fOffset = goLetter.transform.localScale.x;
		
		sEQWords = taEQWords.text.Split(new char[]{','});
		sEQWordsHard = taEQWordsHard.text.Split (new char[]{','});
	}
	
	
	void Start()
	{
		StartScreen();
		
		DebugNextWordButton.dButtonUp += this.NextWord;
	}
	
	
	public void StartScreen()
	{
		WGS_Current = WordGameState.StartScreen;
		
		UI_WORDGAME.UIWG.OpenState(Windows_WORDGAME.WWG.goLevelSelect);
		UI_WORDGAME.UIWG.goBottomButtons.SetActive(false);
		
		tmHighScore.text = "" + GLOBAL.IWordGameHighScore;
		if (GLOBAL.BHardModeAvailable_WORDGAME)
		{
			tmHighScoreHard.text = "" + GLOBAL.IWordGameHighScoreHard;
		}
	}
	
	
	public void StartGame()
	{
		// Restores normal time so the Invoke delays used by the game run at normal speed.
		Time.timeScale = 1;
		
		WGS_Current = WordGameState.StartGame;
		
		UI_WORDGAME.UIWG.OpenState(Windows_WORDGAME.WWG.goGame);
		Windows_WORDGAME.WWG.goPlayGame.SetActive (true);
	}
	
	
	public void PlayGame()
	{
		print ("PlayGame()");
		WGS_Current = WordGameState.PlayGame;
		
		UI_WORDGAME.UIWG.OpenWindow(Windows_WORDGAME.WWG.goStart);
		UI_WORDGAME.UIWG.goBottomButtons.SetActive(true);
		
		// ResetGame runs first so the clock, score and slots are clean before the ClearWord event
		// and the delayed start.
		ResetGame();
		E.e.EventCheck("ClearWord");
		
		iCountedWordLength = 0;
		
		switch (GM_Current)
		{
			case GameMode.Easy:
				tmGoal.text = "" + iGoal_easy;
				break;
			case GameMode.Hard:
				tmGoal.text = "" + iGoal_hard;
				break;
		}
		
		
		// The clock and the first word start only after the start window has been shown for 1.5 s.
		Invoke ("CloseStart", 1.5f);
	
	}
	
	void CloseStart()
	{
		print ("CloseStart()");
		
		UI_WORDGAME.UIWG.CloseWindow();
		
		Clock.C.StartClock();
		
		// SetRootWord must come first: SpawnBlocks sizes its arrays from sRootWord.
		SetRootWord();
		
		SpawnBlocks();
	}
	
	
	/// <summary>
	/// Called when the clock ends; each mode keeps its own high score and only a higher score
	/// replaces it. Results follows 1.5 s later.
	/// </summary>
	public void GameOver()
	{
		switch (GM_Current)
		{
			case GameMode.Easy:
				if (iScore > GLOBAL.IWordGameHighScore)
				{
					GLOBAL.IWordGameHighScore = iScore;
				}
				break;
			case GameMode.Hard:
				if (iScore > GLOBAL.IWordGameHighScoreHard)
				{
					GLOBAL.IWordGameHighScoreHard = iScore;
				}
				break;
		}
		
		WGS_Current = WordGameState.GameOver;
		
		UI_WORDGAME.UIWG.OpenWindow(Windows_WORDGAME.WWG.goTimesUp);
		UI_WORDGAME.UIWG.goBottomButtons.SetActive(false);
		
		
		Invoke("Results", 1.5f);
	}
	
	
	public void Pause()
	{
		WGS_Current = WordGameState.Pause;
	}
	
	
	public void Results()
	{
		if (GLOBAL.iPlayARoundQuest != -1) // If there is a PlayARound quest active, check to see if it was completed for this run
		{
			QuestHelperWindow.QHW.CheckForCompleted();
		}
		
		WGS_Current = WordGameState.Results;
		
		UI_WORDGAME.UIWG.OpenWindow(Windows_WORDGAME.WWG.goResults);
	}
	
	
	/// <summary>
	/// Draws random indexes until UsedWord rejects none, records the index, keeps the unshuffled
	/// word in sInitialRootWord for exact-match checks and letter counts, and leaves the shuffled
	/// order in sRootWord for SpawnBlocks.
	/// </summary>
	void SetRootWord()
	{
		int iIndex = 0;
		
		switch (GM_Current)
		{
			case GameMode.Easy:
				// Random.Range with ints excludes the upper bound, so every word in the list
				// can come out.
				iIndex = Random.Range(0, sEQWords.Length);
				break;
			case GameMode.Hard:
				iIndex = Random.Range (0, sEQWordsHard.Length);
				break;
		}
		
		// Redraws while the index is already recorded in iGuessIndexes.
		while (UsedWord(iIndex))
		{
			switch (GM_Current)
			{
				case GameMode.Easy:
					iIndex = Random.Range(0, sEQWords.Length);
					break;
				case GameMode.Hard:
					iIndex = Random.Range (0, sEQWordsHard.Length);
					break;
			}
		}

		
		iEQWordIndex = iIndex;	
		
		for (int i=0 ; i < iGuessIndexes.Length ; i++)
		{
			if (iGuessIndexes[i] == -1)
			{
				iGuessIndexes[i] = iEQWordIndex;
				break;
			}
		}
		
		switch (GM_Current)
		{
			case GameMode.Easy:
				sRootWord = sEQWords[iEQWordIndex];
				break;
			case GameMode.Hard:
				sRootWord = sEQWordsHard[iEQWordIndex];
				break;
		}
		sInitialRootWord = sRootWord;
		
		
		// Letter counts are taken from the unshuffled word, before sRootWord is reordered.
		SetWordLetters(sRootWord);
		
		sRootWord = sRootWord.Shuffle ();
	}
	
	
	/// <summary>
	/// True when the index is already recorded in iGuessIndexes or equals the list length. For
	/// example, with iGuessIndexes {4, -1, -1}, index 4 is used and index 2 is not.
	/// </summary>
	public bool UsedWord(int index)
	{
		print ("UsedWord() + " + index);
		switch (GM_Current)
		{		
			case GameMode.Easy:
				// An index equal to the list length is treated as used; SetRootWord never draws that
				// value.
				if (index != sEQWords.Length)
				{
					for (int i=0 ; i < iGuessIndexes.Length ; i++)
					{
						if (index == iGuessIndexes[i])
						{
							return true;
						}
					}
				}
					
				if (index == sEQWords.Length)
				{
					print ("Last EQ Word");
					
					return true;
				}
				break;
				
			case GameMode.Hard:
				if (index != sEQWordsHard.Length)
				{
					for (int i=0 ; i < iGuessIndexes.Length ; i++)
					{
						if (index == iGuessIndexes[i])
						{
							return true;
						}
					}
				}
					
				if (index == sEQWordsHard.Length)
				{
					print ("Last EQ Word");
					
					return true;
				}
				break;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Builds one RootLetter per character of the shuffled word and one guess space per character,
	/// each placed (fOffset + fSpacing) * i along its group by the SetLocalPosition extension, and
	/// tells each letter and space its index.
	/// </summary>
	void SpawnBlocks()
	{
		Letters = new RootLetter[sRootWord.Length];
		GuessLetters = new RootLetter[sRootWord.Length];
		goGuessSpaces = new GameObject[sRootWord.Length];
		
		print ("sRootWord = " + sRootWord);
		print ("sRootWord.length = " + sRootWord.Length);
		
		
		//Initial Letters
		for (int i=0 ; i < sRootWord.Length ; i++)
		{
			GameObject go = Instantiate (goLetter, transform.position, goLetter.transform.rotation) as GameObject;
			
			RootLetter rl = go.GetComponent<RootLetter>();
			rl.sLetter = "" + sRootWord[i];
			rl.iArrayPosition = i;
			
			Letters[i] = rl;
			
			// Fills position i; the array must already hold at least as many slots as the word has
			// letters.
			goUnlockedLetters[i] = go;
			
			go.transform.parent = trLetterGroup;
			go.transform.localPosition = Vector3.zero;
			go.transform.SetLocalPosition (0, (fOffset + fSpacing) * i);
		}
		
		
		//Guess Spaces
		for (int i=0 ; i < sRootWord.Length ; i++)
		{
			GameObject goSpace = Instantiate (goGuessSpace, transform.position, goGuessSpace.transform.rotation) as GameObject;
			
			goGuessSpaces[i] = goSpace;
			
			goSpace.GetComponentInChildren<GuessSpace>().iIndex = i;
			
			goSpace.transform.parent = trGuessGroup;
			goSpace.transform.localPosition = Vector3.zero;
			goSpace.transform.SetLocalPosition (0, (fOffset + fSpacing) * i);
		}
		
		
		
		// Both groups are moved by minus half of the last letter's local x, so if the last letter
		// sits at x 4.8 each group moves by -2.4.
		trGuessGroup.SetLocalPosition (0, (Letters[Letters.Length - 1].gameObject.transform.localPosition.x / 2) * -1);
		trLetterGroup.SetLocalPosition (0, (Letters[Letters.Length - 1].gameObject.transform.localPosition.x / 2) * -1);
	}
	
	
	/// <summary>
	/// Puts the letter into the first empty guess slot, clears its entry in Letters, stores the
	/// slot index on the letter and moves it toward that slot's space. With every slot full nothing
	/// moves, but the guess word is still rebuilt.
	/// </summary>
	public void UseLetter(RootLetter letter)
	{
		for (int i=0 ; i < GuessLetters.Length ; i++)
		{
			if (GuessLetters[i] == null)
			{
				GuessLetters[i] = letter;
				
				Letters[letter.iArrayPosition] = null;
				
				letter.iGuessArrayPos = i;
				
				letter.StartLerp(letter.gameObject, letter.gameObject.transform.position, goGuessSpaces[i].transform.position, 5f);
				break;
			}
		}
		
		
		UpdateGuessWord();
	}
	
	
	/// <summary>
	/// Joins the letters of non-empty slots in slot order, skipping gaps: slots C, null, T give
	/// "CT".
	/// </summary>
	public void UpdateGuessWord()
	{
		sGuessWord = "";
		
		for (int i=0 ; i < GuessLetters.Length ; i++)
		{
			if (GuessLetters[i] != null)
			{
				if (GuessLetters[i].sLetter != "")
				{
					sGuessWord = sGuessWord + GuessLetters[i].sLetter;
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Opens the letters tutorial once per install flag, on the third reset, and pauses the game
	/// state.
	/// </summary>
	public void LettersTutorial()
	{
		iShowResetTutorial ++;
		
		if (iShowResetTutorial >= 3 && !GLOBAL.BShowedTutorial_WORDGAME_Letters)
		{
			GLOBAL.BShowedTutorial_WORDGAME_Letters = true;
			
			UI_WORDGAME.UIWG.OpenWindow(Windows_WORDGAME.WWG.goLettersTutorial);
			WGS_Current = WordGameState.Pause;
		}
	}
	
	
	/// <summary>
	/// Clears only the guess slots and the guess string; Letters and the letter objects are not
	/// touched here.
	/// </summary>
	public void Reset()
	{
		for (int i=0 ; i < GuessLetters.Length ; i++)
		{
			GuessLetters[i] = null;
		}
		
		UpdateGuessWord();
	}
	
	
	/// <summary>
	/// Collects the characters of root letters that are present and not unlocked, shuffles them,
	/// and hands them back in the same array order, so count rises once per matching letter and
	/// never passes the collected length. Passes false to RootLetter.Shuffle, while ShuffleButton
	/// passes true.
	/// </summary>
	public void Shuffle()
	{
		string sRootLettersLeft = "";
		
		//Get Remaining Root Letters
		for (int i=0 ; i < Letters.Length ; i++)
		{
			if (Letters[i] != null && !Letters[i].bUnlocked)
			{
				sRootLettersLeft = sRootLettersLeft + Letters[i].sLetter;
			}
		}
		
		
		sRootLettersLeft = sRootLettersLeft.Shuffle();
		
		
		char[] letters = sRootLettersLeft.ToCharArray();
		int count = 0;
		
		for (int i=0 ; i < Letters.Length ; i++)
		{
			if (Letters[i] != null && !Letters[i].bUnlocked)
			{
				Letters[i].Shuffle(letters[count] + "", false);
				
				count++;

			}
		}
	}
	
	/// <summary>
	/// Same walk as Shuffle but passes true; this one runs from the shuffle event, Shuffle runs
	/// after a reveal.
	/// </summary>
	public void ShuffleButton()
	{
		string sRootLettersLeft = "";
		
		//Get Remaining Root Letters
		for (int i=0 ; i < Letters.Length ; i++)
		{
			if (Letters[i] != null && !Letters[i].bUnlocked)
			{
				sRootLettersLeft = sRootLettersLeft + Letters[i].sLetter;
			}
		}
		
		
		sRootLettersLeft = sRootLettersLeft.Shuffle();
		
		
		char[] letters = sRootLettersLeft.ToCharArray();
		int count = 0;
		
		for (int i=0 ; i < Letters.Length ; i++)
		{
			if (Letters[i] != null && !Letters[i].bUnlocked)
			{
				Letters[i].Shuffle(letters[count] + "", true);
				
				count++;

			}
		}
	}
	
	
	
	
	/// <summary>
	/// Empties every slot that holds rl without moving later letters down; UpdateGuessWord then
	/// closes the gap in the string.
	/// </summary>
	public void RemoveLetter (RootLetter rl)
	{
		
		for (int i=0 ; i < GuessLetters.Length ; i++)
		{
			if (rl == GuessLetters[i])
			{
				GuessLetters[i] = null;
			}
		}
		
		UpdateGuessWord();
	}
	
	
	/// <summary>
	/// True when rl is in the last filled slot before an empty one, or in the final slot. With
	/// slots A, B, null: B gives true, A gives false because slot 1 is filled.
	/// </summary>
	public bool LastLetter(RootLetter rl)
	{
		int last = -1;
		
		for (int i=0 ; i < GuessLetters.Length ; i++)
		{
			if (rl == GuessLetters[i])
			{
				last = i;
			}
		}
		
		if (last > -1)
		{
			if (last + 1 < GuessLetters.Length)
			{
				if (GuessLetters[last] != null && GuessLetters[last + 1] == null)
				{
					return true;
				}
			}
			else if (last + 1 == GuessLetters.Length)
			{
				if (GuessLetters[last] != null)
				{
					return true;
				}
			}
			
		}
		
		return false;
	}

	
	/// <summary>
	/// Runs on every clock event: fires the ResetLetters event, then reveals one random position.
	/// </summary>
	public void ResetLetters()
	{
		E.e.EventCheck("ResetLetters");
		
		
		LockRandomLetter();
	}
	
	
	
	
	
	/// <summary>
	/// Reveals the given position the same way LockRandomLetter does; goUnlockedLetters[index] must
	/// still hold its object.
	/// </summary>
	public void LockChosenLetter(int index)
	{
		
		goUnlockedLetters[index].GetComponent<RootLetter>().Unlock();
		goGuessSpaces[index].GetComponentInChildren<GuessSpace>().ShowLockedLetter(goUnlockedLetters[index].GetComponent<RootLetter>().sLetter);
		
		// Lowers the remaining count of that letter in the first matching wl entry.
		for (int i=0 ; i < wl.Length ; i++)
		{
			if (wl[i].sLetter == "" + sInitialRootWord[index])
			{
				wl[i].iCount = wl[i].iCount - 1;
				
				break;
			}
		}

		
		//Leftover letter used
		for (int i=0 ; i < Letters.Length ; i++)
		{
			if (Letters[i] != null && !Letters[i].bUnlocked) // Find a letter that is not hidden
			{
				if ("" + sInitialRootWord[index] == Letters[i].sLetter) // Look for the matching letter for chosen spot
				{
					if (Letters[i] != goUnlockedLetters[index].GetComponent<RootLetter>())
					{
						Letters[i].Shuffle(sLeftOverLetter, false);
						
						break;
						
					}
				}
			}
		}
		
		// A null slot marks the position as revealed for EntireWordRevealedCheck and
		// LetterUnlocked.
		goUnlockedLetters[index] = null;
		
		bool bCheckEntireWord = EntireWordRevealedCheck();
	
		// Remaining letters are reshuffled after each reveal; once nothing is left, scoring
		// starts.
		if (!bCheckEntireWord)
		{
			Shuffle();
		}
		else if (bCheckEntireWord == true) // if entire word has been uncovered, go to Score screen
		{
			StartScore();
		}
	}
	
	
	
	
	void LockRandomLetter()
	{
		
		// A clock tick or a delayed reveal can come after the whole word is shown; then there is
		// nothing left to reveal.
		if (EntireWordRevealedCheck())
		{
			return;
		}
		
		// Draws only within the spawned word's length, so the unused slots past it are never
		// picked.
		int length = sRootWord.Length;
		int i = Random.Range (0, length);
		
		
		
		// Draws until it finds an unrevealed position.
		while(goUnlockedLetters[i] == null)
		{
			i = Random.Range (0, length);
		}
		
		// Same steps as LockChosenLetter, applied to the randomly drawn position i.
		goUnlockedLetters[i].GetComponent<RootLetter>().Unlock();
		
		goGuessSpaces[i].GetComponentInChildren<GuessSpace>().ShowLockedLetter(goUnlockedLetters[i].GetComponent<RootLetter>().sLetter);
		
		for (int j=0 ; j < wl.Length ; j++)
		{
			if (wl[j].sLetter == "" + sInitialRootWord[i])
			{
				wl[j].iCount = wl[j].iCount - 1;
				
				break;
			}
		}
		

		//Leftover letter used
		for (int j=0 ; j < Letters.Length ; j++)
		{
			if (Letters[j] != null && !Letters[j].bUnlocked) // Find a letter that is not hidden
			{
				if ("" + sInitialRootWord[i] == Letters[j].sLetter) // Look for the matching letter for chosen spot
				{
					if (Letters[j] != goUnlockedLetters[i].GetComponent<RootLetter>())
					{
						Letters[j].Shuffle(sLeftOverLetter, false);
						
						break;
						
					}
				}
			}
		}
		
		goUnlockedLetters[i] = null;
		
		
		bool bCheckEntireWord = EntireWordRevealedCheck();
	
		if (!bCheckEntireWord)
		{
			Shuffle();
		}
		else if (bCheckEntireWord == true) // if entire word has been uncovered, go to Score screen
		{
			StartScore();
		}
	}
	
	
	
	/// <summary>
	/// True when every slot is null. The slots past the word length are never filled, so only the
	/// word's own positions decide the result.
	/// </summary>
	public bool EntireWordRevealedCheck()
	{
		for (int i=0 ; i < goUnlockedLetters.Length ; i++)
		{
			if (goUnlockedLetters[i] != null)
			{
				return false;
			}
		}
		
		return true;
	}
	
	
	/// <summary>
	/// True when position i has been revealed.
	/// </summary>
	public bool LetterUnlocked(int i)
	{
		if (goUnlockedLetters[i] == null)
		{
			return true;
		}
		
		return false;
	}
	
	
	
	
	/// <summary>
	/// Tests in order: already guessed, at least 3 letters, equal to the unshuffled root word
	/// (which starts scoring), then the dictionary (which records the guess and reveals a letter
	/// 0.75 s later). Any other case shows an alert.
	/// </summary>
	public void WordCheck()
	{
		
		bool B_PreviousGuess = PreviousGuess();
		
		
		if (!B_PreviousGuess)
		{
		
			if (sGuessWord.Length >= 3)
			{
				bool B_EverquestWord = EverquestWord();
				
				if (!B_EverquestWord)
				{
					
					if (!EverquestWord())
					{
						
						// The length check above guarantees a first character exists.
						string letter = "" + sGuessWord[0];
						
						bool B_FoundWord = FoundWord(letter);
						
					
						if (!B_FoundWord)
						{
							Alert ("Word Not Found");
						}
						else if (B_FoundWord == true)
						{
							Score();
						
							Invoke ("LockRandomLetter", 0.75f);
						}
					}
				}
				else if (B_EverquestWord == true)
				{
					StartScore();
				}
			}
			else
			{
				Alert ("3 or more letters!");
			}
		}
		else if (B_PreviousGuess == true)
		{
			Alert ("Already Guessed!");
		}
	}
	
	public void StartScore()
	{
		E.e.EventCheck("NextWord");
		WGS_Current = WordGameState.ShowScore;
	}
	
	public bool EverquestWord()
	{
		if (sGuessWord == sInitialRootWord)
		{
			return true;
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Picks the list for the guess's first letter; only uppercase A to Z match a case, and any
	/// other character falls back to lDictionary. Comparison is exact and case-sensitive, scanning
	/// the list in order.
	/// </summary>
	public bool FoundWord(string letter)
	{
		IList<string> words = MyDictionary.MD.lDictionary;
		
		
		switch (letter)
		{
			case "A":
				words = MyDictionary.MD.AWords;
				break;
			case "B":
				words = MyDictionary.MD.BWords;
				break;
			case "C":
				words = MyDictionary.MD.CWords;
				break;
			case "D":
				words = MyDictionary.MD.DWords;
				break;
			case "E":
				words = MyDictionary.MD.EWords;
				break;
			case "F":
				words = MyDictionary.MD.FWords;
				break;
			case "G":
				words = MyDictionary.MD.GWords;
				break;
			case "H":
				words = MyDictionary.MD.HWords;
				break;
			case "I":
				words = MyDictionary.MD.IWords;
				break;
			case "J":
				words = MyDictionary.MD.JWords;
				break;
			case "K":
				words = MyDictionary.MD.KWords;
				break;
			case "L":
				words = MyDictionary.MD.LWords;
				break;
			case "M":
				words = MyDictionary.MD.MWords;
				break;
			case "N":
				words = MyDictionary.MD.NWords;
				break;
			case "O":
				words = MyDictionary.MD.OWords;
				break;
			case "P":
				words = MyDictionary.MD.PWords;
				break;
			case "Q":
				words = MyDictionary.MD.QWords;
				break;
			case "R":
				words = MyDictionary.MD.RWords;
				break;
			case "S":
				words = MyDictionary.MD.SWords;
				break;
			case "T":
				words = MyDictionary.MD.TWords;
				break;
			case "U":
				words = MyDictionary.MD.UWords;
				break;
			case "V":
				words = MyDictionary.MD.VWords;
				break;
			case "W":
				words = MyDictionary.MD.WWords;
				break;
			case "X":
				words = MyDictionary.MD.XWords;
				break;
			case "Y":
				words = MyDictionary.MD.YWords;
				break;
			case "Z":
				words = MyDictionary.MD.ZWords;
				break;
		}


		for (int j=0 ; j < words.Count ; j++)
		{
			if (sGuessWord == words[j])
			{
				return true;
			}
		}

		return false;
	}
	
	
	/// <summary>
	/// An empty guess matches a free "" slot, so it reports "Already Guessed!" before the length
	/// check runs.
	/// </summary>
	public bool PreviousGuess()
	{
		bool used = false;
		
		for (int i=0 ; i < sGuesses.Length ; i++)
		{
			if (sGuessWord == sGuesses[i])
			{
				used = true;
				break;
			}
		}
		
		return used;
	}
	
	
	/// <summary>
	/// Fires the NextWord event 0.5 s later through ScoreFX.
	/// </summary>
	public void AddUpScore()
	{
		Invoke ("ScoreFX", 0.5f);
	}
	
	
	public void ScoreFX()
	{
		print ("ScoreFX");
		
		E.e.EventCheck("NextWord");
	}
	
	
	/// <summary>
	/// Records the guess in the first free slot; when all slots are full it is not recorded and can
	/// be accepted again. Then shows it in the guess list, fires ScoreLetters and clears the guess
	/// area.
	/// </summary>
	public void Score()
	{
		for (int i=0 ; i < sGuesses.Length ; i++)
		{
			if (sGuesses[i] == "")
			{
				sGuesses[i] = sGuessWord;
				break;
			}
		}
		

		GuessList.G.DisplayGuess(sGuessWord);
		
		
		E.e.EventCheck("ScoreLetters");
		Reset();
	}
	
	
	/// <summary>
	/// Each call adds one point to both the word score and the total, and passes the word score to
	/// ScoreGrow.
	/// </summary>
	public void ShowAddUpScore()
	{
		print ("iCountedWordLength1 = " + iCountedWordLength);
		
		iWordScore++;
		iScore++;
		tmScore.text = "" + iScore;
		
		ScoreGrow.SG.Score(iWordScore);
		
		print ("iCountedWordLength2 = " + iCountedWordLength);
	}

	
	/// <summary>
	/// When the counted length equals the root word length, both counters go back to 0 and the next
	/// word loads 0.5 s later.
	/// </summary>
	public void CheckCountedWord()
	{
		print ("iCountedWordLength3 = " + iCountedWordLength);
		
		if (iCountedWordLength == sRootWord.Length)
		{
			iWordScore =0 ;
			iCountedWordLength = 0;
			
			Invoke ("NextWord", 0.5f);
		}
	}
	
	
	
	
	public void NextWord()
	{
		print ("NextWord()");
		
		
		// Sets the clock's event count to 5 for the new word.
		Clock.C.iEventCount = 5;
		
		E.e.EventCheck("ClearWord");
		
		
		WGS_Current = WordGameState.PlayGame;
		
		
		iEQWords++;
		tmEQWords.text = "" + iEQWords;
		
		
		for (int i=0 ; i < sGuesses.Length ; i++)
		{
			sGuesses[i] = "";
		}
		
		// Fresh slots are needed before SpawnBlocks fills positions for the new word.
		goUnlockedLetters = new GameObject[15];
		
		GuessList.G.ResetList();
		
		
		SetRootWord();
		
		SpawnBlocks();
	}
	
	
	/// <summary>
	/// Loads a new word like NextWord, but fires NextWord instead of ClearWord, refreshes the score
	/// text, and leaves the game state and the clock's event count unchanged.
	/// </summary>
	public void NextWordWeak()
	{
		print ("NextWordWeak()");
		
		iEQWords++;
		tmEQWords.text = "" + iEQWords;
		tmScore.text = "" + iScore;
		
		E.e.EventCheck("NextWord");
		
		for (int i=0 ; i < sGuesses.Length ; i++)
		{
			sGuesses[i] = "";
		}
		
		goUnlockedLetters = new GameObject[15];
		
		GuessList.G.ResetList();
		
		SetRootWord();
		
		SpawnBlocks();
	}
	
	
	
	public void Alert(string alert)
	{
		tmAlert.gameObject.SetActive(true);
		tmAlert.text = alert;
		
		// Each alert schedules its own AlertOff, so a second alert within 2 s is hidden when the
		// first one's timer ends.
		Invoke ("AlertOff", 2f);
	}
	
	
	public void AlertOff()
	{
		tmAlert.gameObject.SetActive(false);
	}
	
	
	/// <summary>
	/// Resets the clock, the backgrounds, the word count, the score, the recorded guesses, the
	/// guess slots and the reveal slots, and fires NextWord then ClearWord.
	/// </summary>
	public void ResetGame()
	{
		Clock.C.Reset();
		BackgroundImages.BI.Reset();
		
		E.e.EventCheck("NextWord");
		E.e.EventCheck("ClearWord");
		
		
		iEQWords = 0;
		tmEQWords.text = "" + iEQWords;
		
		
		iScore = 0;
		tmScore.text = "" + iScore;
		
		
		//Guesses
		for (int i=0 ; i < sGuesses.Length ; i++)
		{
			sGuesses[i] = "";
		}
		
		GuessList.G.ResetList();
		
		
		//GuessingArea
		for (int i=0 ; i < GuessLetters.Length ; i++)
		{
			GuessLetters[i] = null;
		}
		
		goUnlockedLetters = new GameObject[15];
	}
	
	
	/// <summary>
	/// Fills wl with one entry per distinct letter and how many times it appears. For "LETTER": L
	/// 1, E 2, T 2, R 1. Entries past the last filled one keep what they held before; a repeated
	/// letter is looked for only in the entries filled for this word.
	/// </summary>
	void SetWordLetters(string word)
	{
		char[] letters = word.ToCharArray();
		int count = 0;
		
		
		for (int i=0 ; i < letters.Length ; i++)
		{
			string letter = "" + letters[i];
			
			int times = 1;
			
			// Counts matches at every other position, so both Es in "LETTER" get 2; the look-back
			// below keeps the second E from adding a second entry.
			for (int j=0 ; j < letters.Length ; j++)
			{
				if (i != j)
				{
					if (letters[i] == letters[j])
					{
						times ++;
					}
					
				}
			}
			
			if (times == 1)
			{
				wl[count].sLetter = letter;
				wl[count].iCount = times;
				wl[count].iTotalCount = times;
				
				count ++;
			}
			
			
			if (times > 1)
			{
				bool found = false;
				
				
				for (int k=0 ; k < count ; k++)
				{
					if (letter == wl[k].sLetter)
					{
						found = true;
					}
				}
				
				if (!found)
				{
					wl[count].sLetter = letter;
					wl[count].iCount = times;
					wl[count].iTotalCount = times;

					count ++;
				}
			}
		}
	}
}

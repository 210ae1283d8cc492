/*
 * Runs a code-breaking board game. NewCode draws a hidden colour code, AddGemToRow records the
 * player's picks for the current row, and the next-row event scores that row into v4, where 2
 * means an exact match, 1 the right colour elsewhere and 0 a miss; Pegs then shows the score. A
 * fully exact row starts a timed chain through WinLoose, WinLoose2 and WinLoose3 via Invoke, and
 * the first win also runs WinGame to unlock chapters and report scores. The per-colour guess and
 * code counters, iRowIndex and v4 are shared across these steps, so scoring depends on the
 * counters matching the current row.
 */
using UnityEngine;

public class BOM_Gameboard : MonoBehaviour
{
	/// <summary>
	/// Static handle set in Awake; the last board to wake replaces any earlier one.
	/// </summary>
	public static BOM_Gameboard bom_gameboard;
	public PageState PS;
	public GemType GT;
	public GemType[] Code_GT;
	public GemType[] Row_GT;
	public bool[] bRightColor;
	public bool[] bRightPosition;
	public Renderer[] reDebugCode;
	public Pegs[] Pegs;
	/// <summary>
	/// Score of the row being checked: x, y, z and w hold slots 0 to 3, each 0, 1 or 2.
	/// </summary>
	public Vector4 v4;
	public CodeHole[] CodeGems;
	public GameObject[] goRows;
	public GameObject[] goNextButtons;
	public Transform trColorChoiceMenu;
	public int iRowIndex;
	public bool bRowFull;
	public int iWinIndex;
	public TextMesh tmWinLoose;
	public TextMesh tmWhatNext;
	public bool bWin;
	public bool bBonus;
	/// <summary>
	/// Surplus of guessed over coded gems per colour, in the order red, blue, green, orange, pink,
	/// purple.
	/// </summary>
	public int[] iTooMany;
	public GemType[] gtTooMany;
	
	public int iReds_Guess;
	public int iBlues_Guess;
	public int iGreens_Guess;
	public int iPinks_Guess;
	public int iOranges_Guess;
	public int iPurples_Guess;
	
	public string __________________________________;
	
	public int iReds_Code;
	public int iBlues_Code;
	public int iGreens_Code;
	public int iPinks_Code;
	public int iOranges_Code;
	public int iPurples_Code;
	
	public GameObject goNewReward;
	/// <summary>
	/// Colours already drawn for the code; NewCode fills it only in chapters below 3, to keep those
	/// code colours distinct.
	/// </summary>
	public int[] iUsedNumbers;
	
	void Awake ()
	{
		bom_gameboard = this;
	}
	
	void Start ()
	{
		GLOBAL.GemSelected = "No";
	}
	
	public void StartGame ()
	{
		NewCode ();
		SetColorMenuPosition ();
	}
	
	void ResetGame ()
	{
		bBonus = false;
		ResetBoard ();
		iWinIndex = 0;
		GLOBAL.GemSelected = "No";
	}
	
	void WinLoose (bool winloose)
	{
		bWin = winloose;
		RevealCode ();
		// The result text follows half a second after the code is revealed.
		Invoke ("WinLoose2", 0.5f);
	}
	
	void WinLoose2 ()
	{
		E.e.EventCheck ("WinLoose");
		if (bWin == true) {
			iWinIndex++;
			tmWinLoose.text = "Win!";
			// Example: after the first win iWinIndex is 1 and the text reads "3 more for reward",
			// though WinGame replaces it in this same call.
			if (4 - iWinIndex != 0)
			{	
				tmWhatNext.text = "" + (4 - iWinIndex) + " more for reward";
			}
			
			// The reward path runs on the first win; WinGame schedules WinGame2, whose ResetGame
			// sets iWinIndex back to 0.
			if (iWinIndex == 1) {
				print("Bonus on");
				WinGame ();
				NewCode ();
			}
		}
		if (bWin != true) {
			tmWinLoose.text = "Try Again";
			tmWhatNext.text = "You didn't guess the code";
		}
		
		// Quests 73 and 123 complete whenever a round ends, won or lost, while a play-around quest
		// is active.
		if(GLOBAL.iPlayARoundQuest != -1) {
			if(GLOBAL.CurrentQuest.quest_id == "73") {
				if( QuestHelperWindow.QHW != null )	{QuestHelperWindow.QHW.CheckForCompleted ();}
				GLOBAL.IQuestNumber = 73;
				JSON.J.CompleteQuest (73);
			}
			if(GLOBAL.CurrentQuest.quest_id == "123") {
				if( QuestHelperWindow.QHW != null )	{QuestHelperWindow.QHW.CheckForCompleted ();}
				GLOBAL.IQuestNumber = 123;
				JSON.J.CompleteQuest (123);
			}
		}
		// Three seconds later WinLoose3 clears the board and closes the window.
		Invoke ("WinLoose3", 3);
	}
	
	void WinLoose3 ()
	{
		ResetBoard ();
		bWin = false;
		UI.ui.CloseWindow ();
		if (bBonus == true) {
			print ("Bonus Was Here");
		}
	}
	
	void WinGame ()
	{
		print ("BOM WinGame()");
		E.e.EventCheck ("WinLoose");
		
		int iCurrentLevel = GLOBAL.BOMChapter;
		
		tmWinLoose.text = "Congrats!";
		tmWhatNext.text = "Chapter " + iCurrentLevel + " lore unlocked!";
		goNewReward.SetActive (true);
		
		#region QUEST CHECK
		if (GLOBAL.CurrentQuest.type == "MiniGameLevel") {
			if (iCurrentLevel == 1) {
				if (GLOBAL.CurrentQuest.url == "7") {
					print ("Completed Achievement level 7 of BOM");
					AchievementHelperWindow.AHW.CheckForCompleted ();
				}
			}
			if (JSON.J.CheckIfAQuestIsCompleted ("138")) {
			}
		}
		if(iCurrentLevel == 14) {
			print ("BOM Reward Unlocked!");
			GLOBAL.BBOMComplete = 2;
			GLOBAL.IQuestNumber = 65;
			JSON.J.CompleteQuest ();
		}
		#endregion
		#region JSON CHAPTER UNLOCK
		// Marks the finished chapter as 2 and unlocks the next one as 1, so BOM_ChapterLock needs
		// an entry at iCurrentLevel + 1.
		GLOBAL.BOM_ChapterLock[iCurrentLevel] = 2;
		GLOBAL.BOM_ChapterLock[iCurrentLevel + 1] = 1;
		#endregion
		
		Invoke ("WinGame2", 3);
		
		#region Game Center
		MyGameCenter.MGC.ReportScore ("4", GLOBALSCORES.GetHighScoreTotal_BookOfMagic ());
		MyGameCenter.MGC.ReportScore ("100", GLOBALSCORES.GetTotalGameScore ());
		print ("TotalGameScore = " + GLOBALSCORES.GetTotalGameScore ());
		#endregion
	}
	
	void WinGame2 ()
	{
		ResetGame ();
		E.e.EventCheck ("ReturnPage");	
	}
	
	void ResetBoard ()
	{
		E.e.EventCheck ("ResetBoard");
		ResetiPegState ();
		// NewCode also zeroes the guess and code counters, so the board restarts with every count
		// at zero.
		NewCode ();
		goNewReward.SetActive (false);
		for (int i = 0; i < Row_GT.Length; i++) {
			Row_GT [i] = GemType.None;
		}
		
		for (int i = 0; i < goRows.Length; i++) {
			goRows [i].SetActive (false);
		}
		// In bonus mode no row is shown after the reset.
		if (bBonus == false) {
			goRows [0].SetActive (true);
		}
		
		// The guard keeps the index below 8 before touching goNextButtons.
		if (iRowIndex < 8) {
			goNextButtons [iRowIndex].SetActive (false);
		}
		iRowIndex = 0;
		v4 = new Vector4 (0, 0, 0, 0);
		ResetPegs ();
		bRowFull = false;
		
		SetColorMenuPosition ();
	}
	
	void NewCode ()
	{
		ClearUsedNumbers ();
		ResetColorAmounts ();
		ResetColorCodeAmounts ();
		int chapter = GLOBAL.BOMChapter;
		
		for (int i = 0; i < Row_GT.Length; i++) 
		{
			int iColor = 0;
			bool bTrueRandom = false;
			// Below chapter 3 the draw repeats until it finds a colour 1 to 6 not yet in
			// iUsedNumbers, so every slot differs; this needs no more slots than the six colours.
			// From chapter 3 on, colours may repeat and iUsedNumbers stays zero.
			if (chapter < 3) {
				while (bTrueRandom == false) {
					iColor = UnityEngine.Random.Range (1, 7);
					bTrueRandom = SameColorCheck (iColor);
				}
				iUsedNumbers [i] = iColor;
			} else if (chapter >= 3) {
				iColor = UnityEngine.Random.Range (1, 7);
			}

			AddCodeColors (iColor);
			Code_GT [i] = Gem.gem.GetGemType (iColor);
			CodeGems [i].QuestionMark (true);
		}
	}
	
	/// <summary>
	/// Maps 1 to red, 2 to blue, 3 to green, 4 to orange, 5 to pink and 6 to purple; any other
	/// value counts nothing.
	/// </summary>
	void AddCodeColors (int icolor) {
		switch (icolor) {
		case 1:
			iReds_Code++;
			break;
		case 2:
			iBlues_Code++;
			break;
		case 3:
			iGreens_Code++;
			break;
		case 4:
			iOranges_Code++;
			break;
		case 5:
			iPinks_Code++;
			break;
		case 6:
			iPurples_Code++;
			break;
		}
	}
	
	void ResetColorCodeAmounts ()
	{
		iReds_Code = 0;
		iBlues_Code = 0;
		iGreens_Code = 0;
		iOranges_Code = 0;
		iPinks_Code = 0;
		iPurples_Code = 0;
	}
	
	void ResetColorAmounts ()
	{
		iReds_Guess = 0;
		iBlues_Guess = 0;
		iGreens_Guess = 0;
		iOranges_Guess = 0;
		iPinks_Guess = 0;
		iPurples_Guess = 0;
		
		for (int i = 0; i < iTooMany.Length; i++)
		{
			iTooMany [i] = 0;
		}
	}
	
	void ClearUsedNumbers ()
	{
		for (int i = 0; i < iUsedNumbers.Length; i++)
		{
			iUsedNumbers [i] = 0;
		}
	}
	
	bool SameColorCheck (int iColor)
	{
		// Zero marks an empty entry, so any colour 1 to 6 that is not yet stored passes.
		for (int i = 0; i < iUsedNumbers.Length; i++) {
			if (iColor == iUsedNumbers [i]) {
				return false;
			}
		}
		return true;
	}
	
	void RevealCode ()
	{
		for (int i = 0; i < CodeGems.Length; i++) {
			
			string sColor = Gem.gem.GetGemString(Code_GT [i]);
			
			CodeGems [i].ColorSwitch (sColor);
			CodeGems [i].QuestionMark (false);
		}
	}
	
	void CompareCode ()
	{
		ResetiPegState ();
		for (int i = 0; i < Row_GT.Length; i++) // Compare Row Position
		{
			if (Row_GT [i] == Code_GT [i])
			{
				bRightPosition [i] = true;
				bRightColor [i] = true;
				Setv4 (i, 2);
			}
			
			
			// A slot without an exact match scores 1 if its gem appears anywhere in the code.
			// Matches are not used up here, and TooManyCheck later trims the surplus 1s. Example:
			// code R B G P against guess R R O O gives 2,1,0,0 before trimming.
			if (Row_GT [i] != Code_GT [i])
			{
				for (int j = 0; j < Row_GT.Length; j++)
				{
					if (Row_GT [i] == Code_GT [j])
					{
						bRightColor [i] = true;
						Setv4 (i, 1);
					}
				}
			}
		}
		// TooManyCheck reads the guess counters built by AddGemToRow, so it must run before
		// ResetColorAmounts clears them.
		TooManyCheck ();
		ResetColorAmounts ();
		SetPegs ();
	}
	
	void TooManyCheck ()
	{
		// Each entry is the guessed count minus the coded count for one colour; a negative value
		// means the code holds more of that colour.
		iTooMany [0] = iReds_Guess - iReds_Code;
		iTooMany [1] = iBlues_Guess - iBlues_Code;
		iTooMany [2] = iGreens_Guess - iGreens_Code;
		iTooMany [3] = iOranges_Guess - iOranges_Code;
		iTooMany [4] = iPinks_Guess - iPinks_Code;
		iTooMany [5] = iPurples_Guess - iPurples_Code;
		
		for (int i = 0; i < iTooMany.Length; i++) 
		{
			if (i == 0) {
				print ("TooMany Reds = " + iTooMany [i]);
				// iTooMany differs from the guess count only when the code contains that colour,
				// so colours absent from the code are never trimmed.
				if (iTooMany [i] != iReds_Guess) {
					TooMany2 (i);
				}
			}
			if (i == 1) {
				print ("TooMany Blues = " + iTooMany [i]);
				if (iTooMany [i] != iBlues_Guess) {
					TooMany2 (i);
				}
			}
			if (i == 2) {
				print ("TooMany Greens = " + iTooMany [i]);
				if (iTooMany [i] != iGreens_Guess) {
					TooMany2 (i);
				}
			}
			if (i == 3) {
				print ("TooMany Oranges = " + iTooMany [i]);
				if (iTooMany [i] != iOranges_Guess) {
					TooMany2 (i);
				}
			}
			if (i == 4) {
				print ("TooMany Pinks = " + iTooMany [i]);
				if (iTooMany [i] != iPinks_Guess) {
					TooMany2 (i);
				}
			}
			if (i == 5) {
				print ("TooMany Purples = " + iTooMany [i]);
				if (iTooMany [i] != iPurples_Guess) {
					TooMany2 (i);
				}
			}
		}
		ResetColorAmounts ();
	}
	
	/// <summary>
	/// Clears up to three slots valued 1, one for each unit of surplus, each time taking the lowest
	/// such index whatever colour sits there; setting j to 100 ends each scan after one clear.
	/// Example: code R B G P against guess R R O O gives a red surplus of 1, which clears slot 1
	/// and leaves 2,0,0,0.
	/// </summary>
	void TooMany2(int i) {
		if (iTooMany [i] >= 1) {
			print ("TooManyCheck 1");
			for (int j = 0; j < 4; j++) {
				if (v4 [j] == 1) {
					v4 [j] = 0;
					j = 100;
				}
			}
		}
		if (iTooMany [i] >= 2) {
			print ("TooManyCheck 2");
			for (int j = 0; j < 4; j++) {
				if (v4 [j] == 1) {
					v4 [j] = 0;
					j = 100;
				}
			}
		}
		if (iTooMany [i] >= 3) {
			print ("TooManyCheck 3");
			for (int j = 0; j < 4; j++) {
				if (v4 [j] == 1) {
					v4 [j] = 0;
					j = 100;
				}
			}
		}
	}

	/// <summary>
	/// Indices 0 to 3 map to x, y, z and w; any other index leaves v4 unchanged.
	/// </summary>
	void Setv4 (int i, int amount)
	{
		switch (i)
		{
		case 0:
			v4.x = amount;
			break;
		case 1:
			v4.y = amount;
			break;
		case 2:
			v4.z = amount;
			break;
		case 3:
			v4.w = amount;
			break;
		}
		print (v4);
	}
	
	void SetPegs ()
	{
		Pegs [iRowIndex].SetPegs (v4);
		// Only a row of four exact matches wins, and the bonus flag suppresses the win.
		if (v4 == new Vector4 (2, 2, 2, 2)) {
			if (bBonus == false) {
				WinLoose (true);
			}
		}
	}
	
	void ResetPegs ()
	{
		for (int i = 0; i < Pegs.Length; i++) {
			Pegs [i].ResetPegs ();
		}
	}
	
	void ResetiPegState ()
	{
		v4 = new Vector4 (0, 0, 0, 0);
		// The loop covers four slots, so bRightColor and bRightPosition need at least four
		// entries.
		for (int i = 0; i < 4; i++) {
			bRightColor [i] = false;
			bRightPosition [i] = false;
		}
	}
	
	public void AddGemToRow (int pos, GemType gt)
	{
		print ("pos = " + pos + "   gt = " + gt);
		// Replacing a gem first takes its old colour off the guess counters, so the counts match
		// what the row holds now.
		if (Row_GT [pos] != GemType.None) {
			//Subtrack One From Last Color
			print (Row_GT [pos]);
			switch (Row_GT [pos]) {
			case GemType.Red:
				iReds_Guess--;
				break;
			case GemType.Green:
				iGreens_Guess--;
				break;
			case GemType.Blue:
				iBlues_Guess--;
				break;
			case GemType.Orange:
				iOranges_Guess--;
				break;
			case GemType.Pink:
				iPinks_Guess--;
				break;
			case GemType.Purple:
				iPurples_Guess--;
				break;
			}
		}
		
		switch (gt)
		{
		case GemType.Red:
			iReds_Guess++;
			break;
		case GemType.Green:
			iGreens_Guess++;
			break;
		case GemType.Blue:
			iBlues_Guess++;
			break;
		case GemType.Orange:
			iOranges_Guess++;
			break;
		case GemType.Pink:
			iPinks_Guess++;
			break;
		case GemType.Purple:
			iPurples_Guess++;
			break;
		}
		
		Row_GT [pos] = gt;
		int iEmptySlots = 0;
		for (int j = 0; j < Row_GT.Length; j++) {
			if (Row_GT [j] == GemType.None) {
				iEmptySlots++;
			}
		}
		// The next button for this row appears only once every slot holds a gem, and never in
		// bonus mode.
		if (iEmptySlots == 0) {
			bRowFull = true;
			if (iRowIndex < goRows.Length) {
				if (bBonus == false) {
					goNextButtons [iRowIndex].SetActive (true);
				}
			}
		}
	}
	
	void NewRow ()
	{
		goNextButtons [iRowIndex].SetActive (false);
		// WinLoose(true) runs inside CompareCode through SetPegs, so bWin is already set when it
		// is checked below, and a winning row is not advanced past.
		if (iRowIndex < goRows.Length) {
			CompareCode ();					// compares current guessRow to code
			TurnOffColliders ();			// Turns off colliders of this row
			if (bWin == false) {					// If not win, moves on
				for (int i = 0; i < Row_GT.Length; i++) {
					Row_GT [i] = GemType.None;
				}
				
				// On the last row this makes iRowIndex equal to goRows.Length, the loss case
				// checked below; with eight rows, a miss on row 7 gives 8.
				iRowIndex++;
				
				if (iRowIndex < goRows.Length) {
					goRows [iRowIndex].SetActive (true);
				}
			}
			
				SetColorMenuPosition ();
			
		}
		
		if (iRowIndex == goRows.Length) {
			WinLoose (false);
		}
		if (iRowIndex < 8) {
			goNextButtons [iRowIndex].SetActive (false);
		}
	}
	
	void SetColorMenuPosition ()
	{
		// Rows 0 to 4 put the colour menu 3.5 units above the row, and rows 5 to 7 put it the same
		// distance below.
		if (iRowIndex < 8 && goRows [iRowIndex] != null ) {
			if (iRowIndex < 5) {
				trColorChoiceMenu.position = new Vector3 (trColorChoiceMenu.position.x, goRows [iRowIndex].transform.position.y + 3.5f, trColorChoiceMenu.position.z);
			}
			if (iRowIndex >= 5) {
				trColorChoiceMenu.position = new Vector3(trColorChoiceMenu.position.x, goRows[iRowIndex].transform.position.y - 3.5f, trColorChoiceMenu.position.z);
			}
		}
	}
	
	void TurnOffColliders ()
	{
		// This uses iRowIndex before NewRow advances it, so the row just scored stops taking
		// input.
		Collider[] col = goRows[iRowIndex].GetComponentsInChildren<Collider>();
		foreach (Collider col_sub in col) {
			col_sub.enabled = false;
		}
	}
	
	void OnEnable ()
	{
		// Subscribing on enable and removing on disable keeps the static events from calling a
		// disabled board.
		E.OnNextRowEvent += OnNextRowEvent;
		E.OnResetGameEvent += OnResetGameEvent;
	}
	
	void OnDisable ()
	{
		E.OnNextRowEvent -= OnNextRowEvent;	
		E.OnResetGameEvent -= OnResetGameEvent;
	}
	
	void OnNextRowEvent ()
	{
		print ("BOM NextRow Event Recieved");
		NewRow ();
	}
	
	void OnResetGameEvent ()
	{
		ResetGame ();
	}
}

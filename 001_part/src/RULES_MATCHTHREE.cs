/*
 * Holds the match-three round state behind the static RM3 instance: level, score, countdown,
 * move-mode count and per-gem chain counts. StartGame shows the first-run tutorial or resets the
 * round and starts the clock, which ticks each second until Times Up. EndScores settles a round in
 * order: quest checks, level unlock, stored high score, results window, score reports.
 */
using UnityEngine;

public class RULES_MATCHTHREE : MonoBehaviour {

	public static RULES_MATCHTHREE RM3;
	
	public int iLevel;
	public int iTimeCurrent;
	public int iScore;
	public int[] iHighScores;
	
	public int[] iChainTypes;
	public bool[] bChainTypes;
	
	public bool bMoveMode;
	public int iMoveModeCurrent;	
	
	public TextMesh tmLevel;
	public TextMesh tmTimeLimit;
	public TextMesh tmScore;
	public TextMesh tmGoal;

	public TextMesh tmMoveModeCurrent;
	public TextMesh tmSuperMoveModeCurrent;
	
	public Texture[] txGems;
	public string[] sGemNames;
	
	public LevelSelect_MATCHTHREE[] LevelSelectButton;
	
	public bool bTutorial;
	
	public bool bPaused;
	public bool bClockOn;

	public Button3D debugClockButton;
	public Button3D debugScoreButton;
	
	public int iAmountOfFullRowChains;
	
	

	
	// Use this for initialization
	void Awake () {
		RM3 = this;
	
		// Runs before any level is chosen, so it loads the stored score of whatever iLevel holds
		// at startup.
		SetHighScores();
	}
	
	void OnEnable () {
		JSON.J.dOnQuestComplete += ShowCompletion;
	}

	void OnDisable() {
		JSON.J.dOnQuestComplete -= ShowCompletion;
		AchievementHelperWindow.AHW.dOnReplayLevel -= ReplayGame;
	}
	
	void Start() {
		// A replay request from the achievement window restarts the current level as a replay,
		// which skips restarting the music.
		AchievementHelperWindow.AHW.dOnReplayLevel += ReplayGame;
	}
	
	public void Reset(int level) {
		Debug.Log("Reset()");
		
		iAmountOfFullRowChains = 0;
		
		iScore = 0;
		
		iTimeCurrent = GameBalance_MATCHTHREE.GBM3.iTime[level];
		
		
		
		tmTimeLimit.text = "" + iTimeCurrent;
		tmScore.text = "" + 0;
		
		bClockOn = false;
		CancelInvoke("Clock");
		CancelInvoke();
		
		// The goal shown is the next level's unlock threshold: resetting level 2 shows
		// iLevelLock[3], the value LevelUnlockCheck compares against, so the table needs an entry
		// past the last level.
		tmGoal.text = "" + GameBalance_MATCHTHREE.GBM3.iLevelLock[level+1];
		
		SelectionCross.SC.Reset();
		
		Block.iBlocksMoving = 0;
		
		
		// no move mode when starting round
		iMoveModeCurrent = GameBalance_MATCHTHREE.GBM3.iMoveModeLimit[level];
		// Setting the flag true makes the following toggle flip it to false and run MoveModeOff,
		// which resets the button, timer and counter color for the new round.
		bMoveMode = true;
		
		if (MoveMode.MM != null) {
			MoveMode.MM.reCountBlock.material.color = Color.white;
			MoveMode.MM.MoveModeToggle();
		}
		tmMoveModeCurrent.text = "" + iMoveModeCurrent;
		
		
		for (int i = 0; i < iChainTypes.Length; i++) {
			iChainTypes[i] = 0;
		}
	}
	
	
	
	public void ReplayGame() {
		StartGame(RM3.iLevel, true);
	}
	
	
	public void StartGame(int level, bool bReplay) {
		
		Debug.Log("StartGame() " + level);
		iLevel = level;
		
		tmLevel.text = "Level " + iLevel;
		

		// Exactly one branch runs per call: the unpaused branch never changes bPaused, and the
		// paused branch clears it only after its own check.
		if (!bPaused) {
		
			Debug.Log("Not paused");
			
			bool bShowedTutorial = GLOBAL.BShowedTutorial;
			
			// On the first run only the first tutorial page opens; the round starts when the last
			// tutorial page calls StartGame again.
			if (!bShowedTutorial) {
				bTutorial = true;
				GLOBAL.BShowedTutorial = true;
				UI_MATCHTHREE.UIM3.OpenWindow(Windows_MATCHTHREE.WM3.goTutorial[1]);
			} else if (bShowedTutorial) {
				Debug.Log("Tutorial has been shown");
			
				Reset(level);
			
				MATCHTHREE.M3.GSM3_Current = GameStateM3.Play;
				UI_MATCHTHREE.UIM3.OpenState(Windows_MATCHTHREE.WM3.goGame);
				UI_MATCHTHREE.UIM3.OpenWindow(Windows_MATCHTHREE.WM3.goStart);
				
				// StartClock comes after ChangeState and sets the state back to Play, which it
				// does because Reset left the clock off.
				MATCHTHREE.M3.ChangeState(GameStateM3.Setup, 0);
				
				StartClock();
				
				if (!bReplay) Sound.S.PlayMusic(Sound.S.acGameMusic);
			}
		
		}
		
		// Resuming restores the time scale PauseGame set to zero and closes the pause window,
		// which is tutorial page 0.
		if (bPaused) {
			Debug.Log("Is Paused");
			
			bPaused = false;
			
			Time.timeScale = 1;
			
			MATCHTHREE.M3.GSM3_Current = GameStateM3.Play;
			
			UI_MATCHTHREE.UIM3.CloseWindow();
		}

	}
	
	public void PauseGame() {
		
		bPaused = true;
		
		Time.timeScale = 0;
			
		MATCHTHREE.M3.GSM3_Current = GameStateM3.Pause;

		UI_MATCHTHREE.UIM3.OpenWindow(Windows_MATCHTHREE.WM3.goTutorial[0]);
		
		
	}
	
	public void StartClock() {
		// The guard keeps a second call from adding another repeating Clock, which would make the
		// countdown drop twice a second.
		if (!bClockOn) {
			bClockOn = true;
			
			Debug.Log("StartClock()");
			MATCHTHREE.M3.GSM3_Current = GameStateM3.Play;
			InvokeRepeating("Clock", 1, 1);
			
			// close the starting banner
			Invoke("TurnStartOff", 2.0f);
		}
	}
	
	public void TurnStartOff() {
		UI_MATCHTHREE.UIM3.CloseWindow();
	}
	
	void Clock() {
		iTimeCurrent--;
		tmTimeLimit.text = "" + iTimeCurrent;
		
		// Example: starting at 60, sixty ticks later the time reaches 0, all pending Invokes are
		// cancelled, the Times Up window opens and the game is marked over.
		if (iTimeCurrent <= 0) {
			Debug.Log("Cancel Invoke");
			bClockOn = false;
			
			CancelInvoke("Clock");
			CancelInvoke();
			
			UI_MATCHTHREE.UIM3.OpenWindow(Windows_MATCHTHREE.WM3.goTimesUp);	
			MATCHTHREE.M3.bGameOver = true;
		}
	}
	
	void DebugClockToggle() {
	}
	
	void FixedUpdate() {
	}
	
	/// <summary>
	/// Only the Clock tick is cancelled here, so a pending TurnStartOff still closes the start
	/// banner.
	/// </summary>
	public void PauseClock() {
		bClockOn = false;
		CancelInvoke("Clock");
	}
	

	public bool bDebugClock;
	public bool bDebugScore;
	public GameObject goAchievementCompleteWindow;
	
	public void EndScores() {
		Debug.Log("EndScores()" + GLOBAL.iPlayARoundQuest);

		if (GLOBAL.iPlayARoundQuest != -1) QuestHelperWindow.QHW.CheckForCompleted();
		
		Debug.Log("GLOBAL.CurrentQuest.url = " + GLOBAL.CurrentQuest.url);
		// check for achievment 1 of the mission
		if (GLOBAL.CurrentQuest.type == "MiniGameTest" && GLOBAL.CurrentQuest.url == "1") {
			if (iAmountOfFullRowChains >= 1) {
				Debug.Log("Completed Achievement 1 of Mineral Match");
				AchievementHelperWindow.AHW.CheckForCompleted();
			} else if (JSON.J.CheckIfAQuestIsCompleted("142")) {}
		}
		
		if (GLOBAL.CurrentQuest.type == "MiniGameScore") {
			// For score quests the url field holds the target score: with url "500", a score of
			// 620 completes the achievement.
			if (iScore >= int.Parse(GLOBAL.CurrentQuest.url)) {
				Debug.Log("Completed high score of Mineral Match");
				AchievementHelperWindow.AHW.CheckForCompleted();
			} else if (JSON.J.CheckIfAQuestIsCompleted("131")) {}
		}
		
		// Unlock and high-score checks run before SetResults, so the results window shows a high
		// score that already includes this round.
		LevelUnlockCheck();
		HighScoreCheck();
		
		Results_MATCHTHREE.RM3.SetResults(iScore, iHighScores[iLevel]);
		
		MyGameCenter.MGC.ReportScore("0", GLOBALSCORES.GetHighScoreTotal_MineralMatch());
		MyGameCenter.MGC.ReportScore("100", GLOBALSCORES.GetTotalGameScore());
		
		
		Debug.Log("TotalGameScore = " + GLOBALSCORES.GetTotalGameScore());
	}
	
	void LevelUnlockCheck() {
		
		// A pass means reaching the next level's lock value. Levels below 5 unlock the next
		// button; at level 5 a pass completes quest 91 if it is not yet done, setting the reward
		// flag.
		if (iScore >= GameBalance_MATCHTHREE.GBM3.iLevelLock[iLevel+1]) {
		
			if (iLevel != 5) {
				Debug.Log("Unlocked Level " + (iLevel + 1));
				LevelSelectButton[iLevel+1].Unlocked();
			}
			
			// if on the mini game level pass level to get 2nd achievement
			if (GLOBAL.CurrentQuest.type == "MiniGameLevel" && iLevel == int.Parse(GLOBAL.CurrentQuest.url)) {
				Debug.Log("Completed Achievement 1 of Mineral Match");
				AchievementHelperWindow.AHW.CheckForCompleted();
			}
			
			if (GLOBAL.CurrentQuest.type != "MiniGameLevel" || 
				GLOBAL.CurrentQuest.type != "MiniGameScore" || 
				GLOBAL.CurrentQuest.type != "MiniGameTest") {
				
				// if reach level 6 for completing round
				if (iLevel == 5) {
					if (!JSON.J.IsQuestCompleted("91")) {
						Debug.Log("Win Entire Game");
						GLOBAL.BNewRewardMatch3 = true;
						CompleteQuest();
					}
				}
			}
		} else {
			// completed level quest
			if (GLOBAL.CurrentQuest.type == "MiniGameLevel" && JSON.J.CheckIfAQuestIsCompleted("129")) {}
		}
	}
	
	void CompleteQuest() {
		// Only when the current quest id is "0" does this open the reward menu and complete quest
		// 91.
		if (GLOBAL.CurrentQuest.quest_id == "0") {
			Windows_MATCHTHREE.WM3.goRewardMenu.SetActive(true);
			GLOBAL.IQuestNumber = 91;
			JSON.J.CompleteQuest(91);
		}
	}
	
	void ShowCompletion() {
		Debug.Log("SHOW COMPLETION");
		
		switch (GLOBAL.CurrentQuest.quest_id) {
			case "91":
				Windows_MATCHTHREE.WM3.goRewardMenu.SetActive(true);
				break;
		}
	}
	
	/// <summary>
	/// Only levels 1 to 5 have stored scores. It loads the slot of the current iLevel.
	/// </summary>
	void SetHighScores() {
		switch (iLevel) {
			case 1 : iHighScores[iLevel]=GLOBAL.IMatch3HighScore1; break;
			case 2 : iHighScores[iLevel]=GLOBAL.IMatch3HighScore2; break;
			case 3 : iHighScores[iLevel]=GLOBAL.IMatch3HighScore3; break;
			case 4 : iHighScores[iLevel]=GLOBAL.IMatch3HighScore4; break;
			case 5 : iHighScores[iLevel]=GLOBAL.IMatch3HighScore5; break;
		}
	}
	
	void HighScoreCheck() {
		SetHighScores();
		// The stored score is reloaded first; only a strictly higher score replaces it, and only
		// levels 1 to 5 write it back to GLOBAL.
		if (iScore > iHighScores[iLevel]) {
			iHighScores[iLevel] = iScore;
			
			switch (iLevel) {
				case 1 : GLOBAL.IMatch3HighScore1 = iScore; break;
				case 2 : GLOBAL.IMatch3HighScore2 = iScore; break;
				case 3 : GLOBAL.IMatch3HighScore3 = iScore; break;
				case 4 : GLOBAL.IMatch3HighScore4 = iScore; break;
				case 5 : GLOBAL.IMatch3HighScore5 = iScore; break;
			}
		}
	}
	
	public int GetScore(int iChainLength, int iPowerUpCount, int iGemNumber) {
		bool bIsGemRare = false;
		// Gem numbers 5 and up count as rare. With iScoreReward[3] = 30, multiplier 2, power-up
		// reward 10 and one power-up, a rare chain of 3 scores 70 and a common one 40.
		if (iGemNumber >= 5) bIsGemRare= true;
		
		if (bIsGemRare) return (GameBalance_MATCHTHREE.GBM3.iScoreReward[iChainLength] * GameBalance_MATCHTHREE.GBM3.iRareMultiplier + GameBalance_MATCHTHREE.GBM3.iPoweredUpReward * iPowerUpCount);
		if (!bIsGemRare) return (GameBalance_MATCHTHREE.GBM3.iScoreReward[iChainLength] + GameBalance_MATCHTHREE.GBM3.iPoweredUpReward * iPowerUpCount);

		return 0;
	}
	
	/// <summary>
	/// iGemNumber must index iChainTypes.
	/// </summary>
	public void AddPoints(int iChainLength, int iPowerUpCount, int iGemNumber) {
		
		// add a chain
		iChainTypes[iGemNumber]++;
		
		// add the points
		int iPointsWon = GetScore(iChainLength, iPowerUpCount, iGemNumber);
		
		iScore += iPointsWon;
		tmScore.text = "" + iScore;
	}
	
	void DebugAddPoints() {
		iScore = 100000;
		tmScore.text = "" + iScore;
	}
	
	public void WinLoose() {
		// Only logs, comparing against the current level's lock value rather than the next level's
		// used by LevelUnlockCheck.
		if (iScore >= GameBalance_MATCHTHREE.GBM3.iLevelLock[iLevel]) {
			Debug.Log("Win");
		} else {
			Debug.Log("Try Again");
		}
	}
	
	public void UseMove() {
		Debug.Log("UseMove() Rules");
		
		// if we have only 1 move and we use it, we'll have 0 moves remaining
		iMoveModeCurrent--;
		tmMoveModeCurrent.text = "" + iMoveModeCurrent;
		
		Sound.S.Play(Sound.S.acUseMove);
		
		// Spending the last move starts the hint wait and forces move mode off through the toggle.
		if (iMoveModeCurrent == 0) {
			MATCHTHREE.M3.WaitToShowHints();
			TurnMoveModeOff();
			
		}
	}
	
	public void TurnMoveModeOff() {
		MoveMode.MM.MoveModeToggle();
	}
	

	public void AddMove() {
		++iMoveModeCurrent;
		tmMoveModeCurrent.text = "" + iMoveModeCurrent;
		MoveMode.MM.reCountBlock.material.color = Color.white;
		
	}
	
	public void UseSuperMove() {}
}

/*
 * Extends GameStates with a choice between numbered levels and endless mode, switching which
 * Health component is active and relabelling the level text. Level unlocks and high scores are
 * kept in PlayerPrefs under keys built from sGameName plus a number. Key 6 stands for endless
 * mode, and high scores are keyed by iLevel. Start wires the level and endless buttons, the win
 * handler that unlocks the next level, and the replay and level-select hooks.
 */
using UnityEngine;

public class GameStates_RESCUER : GameStates {

    public static GameStates_RESCUER GSR;

    // used for endless mode
    public bool bEndlessMode;
    public bool bResetLevelLocks;

    // used for level select buttons, show the levels that are unlocked
    public Button3D[] LevelButton;
    public Button3D EndlessButton;

    public Health levelHealth;
    public Health endlessHealth;
    
    public TextMesh[] tmLevel;

    public override void Start() {
        GSR = this;
        // A level button selects its level (health, mode) before the base class's StartGame runs.
        for(int i = 1; i < LevelButton.Length; i++) {
            if(LevelButton[i] != null) { LevelButton[i].dButtonUpValue += SelectLevel; }
        }
        // Refreshes button visibility from saved unlocks before the base Start runs.
        LevelSelection();
        base.Start();
		print ("Start Rescuer");
        EndlessButton.dButtonUp += StartEndlessMode;
        Results.R.dOnWin += UnlockNextLevel;
        AchievementHelperWindow.AHW.dOnReplayLevel += Reset;
        dOnLevelSelect += LevelSelection;
    }

    public void StartEndlessMode() {
        SelectMode();
        StartGame();
    }

    public override void StartGame(float level) {
		print ("StartGame Rescuer float");
        base.StartGame(level);
        Music.M.Play("eq_kelethin");
        if(PauseMenuButton != null) { PauseMenuButton.gameObject.SetActive(false); }
    }
    /// <summary>
    /// Does not call the base version. It sets the state, restores the time scale to 1, opens the
    /// start windows and raises dOnStartGame itself, then hooks both health objects' death to
    /// ResultsState.
    /// </summary>
    public override void StartGame() {
		print ("StartGame Rescuer()");
        CurrentState = GameState.StartGame;
        Time.timeScale = 1f;
        Windows.W.OpenState("StartGame");
        Windows.W.OpenWindow("PlayGameButton");
        if(dOnStartGame != null) { dOnStartGame(); }
        // Taken off before it is added, so repeated games keep one ResultsState handler, after
        // Results' Lose.
        Health.H.dOnDie -= ResultsState;
        Health.H.dOnDie += ResultsState;
        HealthEndless.HE.dOnDie -= ResultsState;
        HealthEndless.HE.dOnDie += ResultsState;
        Music.M.Play("eq_kelethin");
        if(PauseMenuButton != null) { PauseMenuButton.gameObject.SetActive(false); }
    }
    
    /// <summary>
    /// Moves iLevel up and relabels before restarting; the mode and the active health stay as they
    /// were.
    /// </summary>
    public override void NextLevel() {
        iLevel++;
        for(int i = 0; i < tmLevel.Length; i++) { tmLevel[i].text = "Level " + iLevel; }
        StartGame();
    }

    /// <summary>
    /// Only shows buttons for unlocked levels and never hides one. The endless button follows key 6
    /// both ways.
    /// </summary>
    private void LevelSelection() {

        if(GetLevelLock(6) == 0) { EndlessButton.gameObject.SetActive(false); }
        if(GetLevelLock(6) == 1) { EndlessButton.gameObject.SetActive(true); }
        
        // Index 0 is skipped: button i belongs to level i.
        for(int i = 1; i < LevelButton.Length; i++) {
            if(GetLevelLock(i) == 1) { LevelButton[i].gameObject.SetActive(true); }
        }
    }

    /// <summary>
    /// The button passes the level as a float. It is truncated to the int level number, and
    /// level-mode health is enabled in place of endless health.
    /// </summary>
    public void SelectLevel(float level) {
        iLevel = (int)level;

        for(int i = 0; i < tmLevel.Length; i++) { tmLevel[i].text = "Level " + iLevel; }

        // turn off endless mode
        bEndlessMode = false;
        levelHealth.Enable(true);
        endlessHealth.Enable(false);
    }

    /// <summary>
    /// Endless mode uses iLevel 0, so its high score is stored under the Score0 key.
    /// </summary>
    public void SelectMode() {
        for(int i = 0; i < tmLevel.Length; i++) { tmLevel[i].text = "Endless"; }
        iLevel = 0;
        bEndlessMode = true;
        levelHealth.Enable(false);
        endlessHealth.Enable(true);
    }

    /// <summary>
    /// Example: winning level 3 stores 1 under sGameName + 4 and shows button 4. Winning level 5
    /// unlocks key 6, the endless button. Winning any higher level unlocks nothing.
    /// </summary>
    public void UnlockNextLevel() {
        print("UnlockNextLevel()");
        if(iLevel < 5) {
            SetLevelLock(iLevel + 1, 1);
            // LevelButton at i is level i's button, as in LevelSelection.
            LevelButton[iLevel + 1].gameObject.SetActive(true);
        }

        if(iLevel == 5) {
            SetLevelLock(6, 1);
            EndlessButton.gameObject.SetActive(true);
        }

    }

    // SET AND GET VARS (level locked)

    public int GetLevelLock(int level) {
        // PlayerPrefs.GetInt returns 0 for a key never set, so a level that was never unlocked
        // reads as 0, locked.
        print( "GetLevelLock = " + PlayerPrefs.GetInt(sGameName + level) + " level = " + level);
        return PlayerPrefs.GetInt(sGameName + level);
    }
    public void SetLevelLock(int level, int onoff) {
        print("SetLevelLock = " + sGameName + level + " = " + onoff);
        PlayerPrefs.SetInt(sGameName + level, onoff);
    }

    /// <summary>
    /// Stores the score only when it beats the saved best for the current iLevel; an equal score
    /// leaves it unchanged.
    /// </summary>
    public void SetScores(int score) {
        if(score > GetHighScores()) {
            print("Set High Score level " + iLevel + " = " + score);
            SetHighScores(score);
        }
    }

    public int GetHighScores() { return PlayerPrefs.GetInt(sGameName + "Score" + iLevel); }
    public void SetHighScores(int score) { PlayerPrefs.SetInt(sGameName + "Score" + iLevel, score); }


}

/*
 * Buttons wired in Start and one timed Invoke drive a single FROGGER state machine. Each state
 * change sets CurrentState, the time scale and which of four windows shows, then calls that
 * state's delegate for listeners such as enemies.
 */
using UnityEngine;

/// <summary>
/// Level flow: Menu (level buttons) -> PreLoadEnemies (lanes fill for fPreLoadTime) -> Play, with
/// Pause, and GameOver showing the win or lose window. Resuming fires dOnPlay again.
/// </summary>
public class GameState_FROGGER : MonoBehaviour
{
    public static GameState_FROGGER GSF;

    public delegate void DOnStateChange();

    public DOnStateChange dOnStart;
    public DOnStateChange dOnPlay;
    public DOnStateChange dOnPause;
    public DOnStateChange dOnMenu;

    public FROGGER_State CurrentState;

    public float fPreLoadTime;

    // Each level button's value is its level
    public Button3D[] LevelButtons;
    public Button3D[] MenuButtons;
    public Button3D PauseButton;
    public Button3D ResumeButton;

    public GameObject goMenu;
    public GameObject goPause;
    public GameObject goWin;
    public GameObject goLose;

    void Awake()
    {
        // Assigned in Awake, so objects that read GSF in Start find it set.
        GSF = this;
    }

    void Start()
    {
        for (int i = 0; i < LevelButtons.Length; i++)
        {
            // A level button passes its float value; StartGame truncates it to the level number.
            LevelButtons[i].dButtonUpValue += StartGame;
        }

        for (int i = 0; i < MenuButtons.Length; i++)
        {
            MenuButtons[i].dButtonUp += Menu;
        }

        PauseButton.dButtonUp += Pause;
        ResumeButton.dButtonUp += Play;

        // The scene always opens on the level menu with time running.
        Menu();
    }

    void ShowWindow(GameObject goWindow)
    {
        // Exactly one window shows; passing null hides all four.
        goMenu.SetActive(goWindow == goMenu);
        goPause.SetActive(goWindow == goPause);
        goWin.SetActive(goWindow == goWin);
        goLose.SetActive(goWindow == goLose);
    }

    public void Menu()
    {
        CurrentState = FROGGER_State.Menu;
        // Pause sets timeScale to 0, so leaving for the menu from a pause must restart time.
        Time.timeScale = 1;
        // Leaving during the preload cancels the pending Play, so a level never starts behind the
        // menu.
        CancelInvoke("Play");
        ShowWindow(goMenu);

        if (dOnMenu != null)
        {
            dOnMenu();
        }
    }

    public void StartGame(float level)
    {
        // The cast truncates, so a button value of 2.0 (or 2.9) gives level 2.
        Global_FROGGER.iLevel = (int)level;

        CurrentState = FROGGER_State.PreLoadEnemies;
        Time.timeScale = 1;
        ShowWindow(null);

        if (dOnStart != null)
        {
            dOnStart();
        }

        // Invoke counts scaled time, so Play follows fPreLoadTime seconds after dOnStart.
        Invoke("Play", fPreLoadTime);
    }

    public void Play()
    {
        CurrentState = FROGGER_State.Play;
        Time.timeScale = 1;
        ShowWindow(null);

        if (dOnPlay != null)
        {
            dOnPlay();
        }
    }

    public void Pause()
    {
        // Only a running level can pause, so the preload, menu and game over ignore the button.
        if (CurrentState != FROGGER_State.Play)
        {
            return;
        }

        CurrentState = FROGGER_State.Pause;
        Time.timeScale = 0;
        ShowWindow(goPause);

        if (dOnPause != null)
        {
            dOnPause();
        }
    }

    /// <summary>
    /// "win" or "lose"; only a level in Play can end. The level's best score is kept for the total score.
    /// </summary>
    public void GameOver(string sResult)
    {
        // Hits during the preload or after the level has ended change nothing.
        if (CurrentState != FROGGER_State.Play)
        {
            return;
        }

        CurrentState = FROGGER_State.GameOver;

        // Keys are per level, e.g. "Frogger_BestScore3" for level 3; GetInt gives 0 for a missing
        // key, so a level's first positive score is stored.
        if (Score_FROGGER.SF.iScore > PlayerPrefs.GetInt("Frogger_BestScore" + Global_FROGGER.iLevel))
        {
            PlayerPrefs.SetInt("Frogger_BestScore" + Global_FROGGER.iLevel, Score_FROGGER.SF.iScore);
        }

        if (sResult == "win")
        {
            ShowWindow(goWin);
        }
        else
        {
            ShowWindow(goLose);
        }
    }
}

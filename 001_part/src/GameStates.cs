/*
 * Drives a mini-game through level select, start, tutorial, play, pause and results. Each
 * transition sets CurrentState, Time.timeScale and the open Windows state, then raises the
 * matching optional delegate so game code can react. Start connects the buttons, the bundle loader
 * and the tutorial to these transitions, so Tutorial.T, BundleLoader.BL and Windows.W must exist,
 * and StartGameButton and LevelSelectionButton must be non-null arrays. The most recent Awake sets
 * the static GS reference.
 */
using UnityEngine;

public class GameStates : MonoBehaviour 
{
	public delegate void DGameState();
	
	public static GameStates GS;
	public string sGameName;
	public int iLevel;
	public int iTotalLevels;
	
	// Events
	public DGameState dOnLevelSelect;
	public DGameState dOnStartGame;
	public DGameState dOnTutorial;
	public DGameState dOnPlay;
	public DGameState dOnPause;
	public DGameState dOnResume;
	public DGameState dOnResults;
	public DGameState dOnReset;
	public DGameState dOnPowerUp;
	
	// Windows
	public GameState CurrentState;
	
	public Button3D[] StartGameButton;
	public Button3D[] LevelSelectionButton;
	public Button3D PlayGameButton;
	public Button3D NextLevelButton;
	public Button3D PauseMenuButton;
	public Button3D RetryButton;
	public Button3D ResumeButton;
	public Button3D RestartButton;
	public Button3D TutorialButton;
	
	void Awake()
	{
		GS = this;
	}
	
	public virtual void Start()
	{
		if(Tutorial.T != null)
		{
			Tutorial.T.dOnEndOfTutorial += StartGame;
		}
		
		if(PlayGameButton != null)
		{
			PlayGameButton.dButtonUp += StartTutorial;
		}
		
		if(NextLevelButton != null)
		{
			NextLevelButton.dButtonUp += NextLevel;
		}
		
		if(RetryButton != null)
		{
			RetryButton.dButtonUp += Reset;
		}
		
		if(PauseMenuButton != null)
		{
			PauseMenuButton.dButtonUp += Pause;
		}
		
		if(ResumeButton != null)
		{
			ResumeButton.dButtonUp += Resume;
		}
		
		if(RestartButton != null)
		{
			RestartButton.dButtonUp += Reset;
		}
		
		// Finishing the asset download opens level selection.
		BundleLoader.BL.dOnDoneDownloading += LevelSelect;
		
		for(int i = 0; i < StartGameButton.Length; i++)
		{
			if(StartGameButton[i] != null)
			{
				// These buttons pass a value, which StartGame(float) truncates to the level index.
				StartGameButton[i].dButtonUpValue += StartGame;
			}
		}
		
		for(int i = 0; i < LevelSelectionButton.Length; i++)
		{
			if(LevelSelectionButton[i] != null)
			{
				LevelSelectionButton[i].dButtonUp += LevelSelect;
			}
		}
		
		
		// Subscribes Play after StartGame on the same event, so ending the tutorial starts the level
		// afresh and then plays it.
		Tutorial.T.dOnEndOfTutorial += Play;
	}
	
	public virtual void LevelSelect()
	{
		CurrentState = GameState.LevelSelect;
		
		Time.timeScale = 1;

		Windows.W.OpenState("LevelSelect");
		
		if(dOnLevelSelect != null)
		{
			dOnLevelSelect();
		}
	}
	
	public virtual void Reset()
	{
		if(dOnReset != null)
		{
			dOnReset();
		}
		
		// Listeners of dOnReset run before the level restarts at the current iLevel.
		StartGame(iLevel);
	}
	
	/// <summary>
	/// Unlike StartGame(float), this overload keeps iLevel and leaves the pause button's active
	/// state unchanged.
	/// </summary>
	public virtual void StartGame()
	{
		print("StartGame()");
		
		CurrentState = GameState.StartGame;
		
		Time.timeScale = 1;
		
		Windows.W.OpenState("StartGame");
		
		Windows.W.OpenWindow("PlayGameButton");
		
		if(dOnStartGame != null)
		{
			dOnStartGame();
		}
	}
	
	public virtual void StartGame(float level)
	{
		// The cast truncates toward zero, so a value of 2.9 starts level 2.
		iLevel = (int) level;
		
		print("StartGame()");
		
		CurrentState = GameState.StartGame;
		
		Time.timeScale = 1;
		
		Windows.W.OpenState("StartGame");
		
		Windows.W.OpenWindow("PlayGameButton");
		
		if(dOnStartGame != null)
		{
			dOnStartGame();
		}
		
		if(PauseMenuButton != null)
		{
			PauseMenuButton.gameObject.SetActive(false);
		}
	}
	
	public virtual void StartTutorial()
	{
		print("Tutorial()");
		
		// A tutorial that was already shown goes straight to Play. Otherwise it is marked as shown
		// and the tutorial runs, and it ends through the StartGame and Play subscriptions made in
		// Start.
		if(Tutorial.T.SShowedTutorial == "true")
		{
			Play();
			return;
		}
		
		if(Tutorial.T.SShowedTutorial != "true")
		{
			Tutorial.T.SShowedTutorial = "true";
		}
		
		CurrentState = GameState.Tutorial;
		
		Windows.W.CloseWindow();
		
		if(dOnTutorial != null)
		{
			dOnTutorial();
		}
	}
	
	public virtual void Play()
	{
		CurrentState = GameState.Play;
		
		Time.timeScale = 1;
		
		Windows.W.OpenState("Play");
		
		Windows.W.CloseWindow();
		
		if(dOnPlay != null)
		{
			dOnPlay();
		}
		
		if(PauseMenuButton != null)
		{
			PauseMenuButton.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Advances by one from iLevel. For example, level 3 goes to StartGame(4).
	/// </summary>
	public virtual void NextLevel()
	{
		StartGame(iLevel+1);
	}
	
	public virtual void Pause()
	{
		CurrentState = GameState.Pause;
		
		// A time scale of 0 stops scaled time until Resume or another transition sets it back to
		// 1.
		Time.timeScale = 0;
		
		Windows.W.OpenWindow("Pause");
		
		if(dOnPause != null)
		{
			dOnPause();
		}
	}
	
	/// <summary>
	/// Matches Play except that it fires dOnResume and does not re-show the pause button.
	/// </summary>
	public virtual void Resume()
	{
		print("Resume()");
		
		CurrentState = GameState.Play;
		
		Time.timeScale = 1;
		
		Windows.W.OpenState("Play");
		
		Windows.W.CloseWindow();
		
		if(dOnResume != null)
		{
			dOnResume();
		}
	}
	
	public virtual void ResultsState()
	{
		// Repeated calls while already in Results are ignored, so dOnResults fires once per entry
		// into that state.
		if(CurrentState == GameState.Results) return;
		
		CurrentState = GameState.Results;
		
		if(dOnResults != null)
		{
			dOnResults();
		}
	}
}

using UnityEngine;

public class Game_SHOOTER : MonoBehaviour
{
	public static Game_SHOOTER GS;
	
	public delegate void DShooterState();
	public DShooterState dOnLevelSelect;
	public DShooterState dOnStartGame;
	public DShooterState dOnTutorial;
	public DShooterState dOnPlay;
	public DShooterState dOnPause;
	public DShooterState dOnResults;
	public DShooterState dOnReset;
	public DShooterState dOnPowerUp;
	
	
	
	public ShooterState SS_Current;
	
	public HealthBar HB;
	public TextMesh tmHealth;
	public int iTotalHealth = 0;
	public int iHealth = 0;
	
	public int iScore = 0;
	public TextMesh tmScore;
	
	public float fTime = 0;
	public TextMesh tmTime;
	
	public Animation animTakeDamage;
	
	public GameObject goLevelSelect;
	
	public GameObject goRewardScreen;
	
	public GameObject goGame;
	
	public GameObject goPauseMenu;
	public GameObject goResultsMenu;
	public GameObject goPauseMenuButton;
	
	public GameObject[] goLevel;
	public GameObject[] goPowerUpInfo;
	
	public Button3D[] StartGameButton;
	public Button3D PlayGameButton;
	
	public Button3D RetryButton;
	public Button3D ResumeButton;
	public Button3D RestartButton;
	
	public Button3D TutorialButton;
	
	public Button PauseMenuButton;
	public Button NextLevelButton;
	
	public Button3D[] LevelSelectionButton;
	public GameObject goNextLevelButton;
	public GameObject goRetryButton;
	
	public TextMesh tmStatus;
	
	public bool bSetLevelManually;
	public int iManualLevel;
	
	public PowerIcon piChargeShot;
	
	public int iAmountOfLandMinesUsed;
	
	
	void Awake()
	{
		GS = this;
		GLOBAL_SHOOTER.iLevel = 1;
	}
	
	void OnEnable()
	{
		JSON.J.dOnQuestComplete += QuestComplete;
		JSON.J.dOnQuestFailed += QuestError;
	}
	
	void OnDisable()
	{
		JSON.J.dOnQuestComplete -= QuestComplete;
		JSON.J.dOnQuestFailed -= QuestError;
	}
	
	void Start()
	{
		GS = this;
		
		SetHealth();
		
		PlayGameButton.dButtonUp += Tutorial;
		NextLevelButton.dButtonUp += StartGame;
		
		
		RetryButton.dButtonUp += Reset;
		PauseMenuButton.dButtonUp += Pause;
		ResumeButton.dButtonUp += Play;
		RestartButton.dButtonUp += Reset;
		
		AchievementHelperWindow.AHW.dOnReplayLevel += Reset;
		
		
		for(int i = 0; i < LevelSelectionButton.Length; i++)
		{
			LevelSelectionButton[i].dButtonUp += LevelSelect;	
		}
		
		LevelSelect();
	}
	
	public void SetHealth()
	{
		iTotalHealth = GameBalance_SHOOTER.GBS.Health[GLOBAL_SHOOTER.iLevel];
		iHealth = iTotalHealth;
		HB.SetHealth((float)iHealth / iTotalHealth);
		tmHealth.text = "" + iHealth;
	}
	
	public void LevelSelect()
	{
		SS_Current = ShooterState.LevelSelect;
		
		goLevelSelect.SetActive(true);
		
		goGame.SetActive(false);
		goPauseMenu.SetActive(false);
		goResultsMenu.SetActive(false);
		
		if(dOnLevelSelect != null)
		{
			dOnLevelSelect();	
		}
		
	}
	
	public void Reset()
	{
		ResetHealth();
		ResetScore();
		if(dOnReset != null)
		{
			dOnReset();	
		}
		StartGame();
		SHOOTER_Mechanic.SM.ResetCharges();
		
		Waves_SHOOTER.WS.SetCurrentWave();
		
		iAmountOfLandMinesUsed = 0;
	}
	
	public void StartGame()
	{
		SS_Current = ShooterState.StartGame;
		ResetScore();
				
		goLevelSelect.SetActive(false);
		
		goGame.SetActive(true);
		goPauseMenu.SetActive(false);
		goResultsMenu.SetActive(false);
		PlayGameButton.gameObject.SetActive(true);
		
		Waves_SHOOTER.WS.NewLevel();
		for (int i = 1; i < goLevel.Length; i++)
		{
			goLevel[i].SetActive(false);	
		}
		goLevel[GLOBAL_SHOOTER.iLevel].SetActive(true);
		
		if(dOnStartGame != null)
		{
			dOnStartGame();	
		}
	}
	
	public void Tutorial()
	{
		goPauseMenuButton.SetActive(false);
		PlayGameButton.gameObject.SetActive(false);
		
		if(GLOBAL_SHOOTER.iLevel == 1)
		{
			bool bShowedTutorial = GLOBAL.BShowedTutorial_SHOOTER;
			
			if(bShowedTutorial == false)
			{	
				Tutorial_SHOOTER.TS.StartTutorial();
				SS_Current = ShooterState.Tutorial;
			}
			else if(bShowedTutorial == true)
			{
				Play();
			}
		}
		else
		{
			Play();
		}
		
		
		if(dOnTutorial != null)
		{
			dOnTutorial();		
		}
		
	}
	
	public void Play()
	{
		SS_Current = ShooterState.Play;
		goPauseMenu.SetActive(false);
		goPauseMenuButton.SetActive(true);
		if(dOnPlay != null)
		{
			dOnPlay();	
		}
	}
	
	void DevicePause()
	{
		if(SS_Current == ShooterState.Play)
		{
			Pause();	
		}
		
	}
	
	void DeviceResume()
	{
		if(SS_Current == ShooterState.Pause)
		{
			Play();
		}
	}
	
	public void Pause()
	{
		SS_Current = ShooterState.Pause;
		goPauseMenuButton.SetActive(false);
		goPauseMenu.SetActive(true);
		
		
		if(dOnPause != null)
		{
			dOnPause();	
		}
		
	}
	
	public void Results(string status)
	{
		goPauseMenuButton.SetActive(false);
		
		switch(status)
		{
		case "Win":
			ResultsController.RC.WinScore();
			switch(GLOBAL_SHOOTER.iLevel + 1)
			{
				
				case 1:
					PlayMusic.PM.Play("Qeynos_loop");
					break;
				case 2:
					PlayMusic.PM.Play("Akanon_loop");
					break;
				case 3:
					PlayMusic.PM.Play("Butcherblock_loop");
					break;
				case 4:
					PlayMusic.PM.Play("Freeport_loop");
					break;
			}
			if(GLOBAL.CurrentQuest.type == "MiniGameTest")
			{   
				//Level 2 Location
				if(GLOBAL_SHOOTER.iLevel == 2 && GLOBAL.CurrentQuest.url == "1")
				{
					
					if(iTotalHealth >= 0)
					{
						print("Completed Achievement 1 of Shooter");
						AchievementHelperWindow.AHW.CheckForCompleted();
					}
					else
					{
						if(JSON.J.CheckIfAQuestIsCompleted("143"))
						{
						}
					} 
				}
				//Level 3 Location
				if(GLOBAL_SHOOTER.iLevel == 3 && GLOBAL.CurrentQuest.url == "2")
				{
					
					if(iTotalHealth >= 0)
					{
						print("Completed Achievement 2 of Shooter");
						AchievementHelperWindow.AHW.CheckForCompleted();
					}
					else
					{
						if(JSON.J.CheckIfAQuestIsCompleted("144"))
						{
						}
					}
				}
			}
			
			if(GLOBAL.CurrentQuest.type == "MiniGameLevel" && GLOBAL_SHOOTER.iLevel == 3 && GLOBAL.CurrentQuest.url == "3")
			{
				if(iTotalHealth >= 0)
				{
					print("Completed level 3 of Shooter achievement");
					AchievementHelperWindow.AHW.CheckForCompleted();
				}
				else
				{
					if(JSON.J.CheckIfAQuestIsCompleted("134"))
					{
					}
				}
			}
			
			if(GLOBAL.CurrentQuest.type == "MiniGameScore")
			{
				if(iScore >= 0)
				{
					print("Completed level 3 of Shooter SCORE achievement");
					AchievementHelperWindow.AHW.CheckForCompleted();
				}
				else
				{
					if(JSON.J.CheckIfAQuestIsCompleted("135"))
					{
					}
				}
			}
			
			break;
		case "Lose":
			
			
			if(GLOBAL.CurrentQuest.type == "MiniGameTest")
			{
				//Level 2 Location
				if(GLOBAL_SHOOTER.iLevel == 2 && GLOBAL.CurrentQuest.url == "1")
				{
					if(JSON.J.CheckIfAQuestIsCompleted("143"))
					{
					}
					break;
				}
				//Level 3 Location
				if(GLOBAL_SHOOTER.iLevel == 3 && GLOBAL.CurrentQuest.url == "2")
				{
					if(JSON.J.CheckIfAQuestIsCompleted("144"))
					{
					}
					break;
				}
			}
			
			if(GLOBAL.CurrentQuest.type == "MiniGameLevel" && GLOBAL_SHOOTER.iLevel == 3 && GLOBAL.CurrentQuest.url == "3")
			{
				if(JSON.J.CheckIfAQuestIsCompleted("134"))
				{
				}
			}
			else if(GLOBAL.CurrentQuest.type == "MiniGameScore")
			{
				if(JSON.J.CheckIfAQuestIsCompleted("135"))
				{
				}

			}
			else
			{
				ResultsController.RC.Lose();
			}
			break;
		}
		
		
		
		//Quest Completion Check...
		
		if(GLOBAL.iPlayARoundQuest != -1)
		{
			print("Global Shooter level = " + GLOBAL_SHOOTER.iLevel);
			if(QuestHelperWindow.QHW != null)
			{
				QuestHelperWindow.QHW.CheckForCompleted();
			}
		}
		
		SS_Current = ShooterState.Results;
		goResultsMenu.SetActive(true);
		if(dOnResults != null)
		{
			dOnResults();	
		}
		
		MyGameCenter.MGC.ReportScore("3",GLOBALSCORES.GetHighScoreTotal_Shooter());
		MyGameCenter.MGC.ReportScore("100",GLOBALSCORES.GetTotalGameScore());
		print("TotalGameScore = " + GLOBALSCORES.GetTotalGameScore());
	}
	
	
	
	
	
	public void QuestComplete()
	{
		if(GLOBAL.CurrentQuest.quest_id == "128")
		{
			print("Shooter Quest Complete On Server!!!");
			if(GLOBAL.iPlayARoundQuest == -1)
			{
				goRewardScreen.SetActive(true);
			}
				
		}
	}
	
	public void QuestError()
	{
		print("Quest Not Complete");
	}
	
	
	
	public void PowerUp()
	{
		if(dOnPowerUp != null)
		{
			dOnPowerUp();	
		}
	}
	
	public void AddScore(int score)
	{
		iScore += (score*100);	
		tmScore.text = "" + iScore;
	}
	
	void ResetScore()
	{
		iScore = 0;	
		tmScore.text = "" + iScore;
	}
	
	
	void Update()
	{
		if(SS_Current != ShooterState.Play)
		{
			return;	
		}
		
		fTime += Time.deltaTime;
		
	}
	
	
	
	public void ResetHealth()
	{
		iHealth = iTotalHealth;
		HB.SetHealth((float)iTotalHealth / iTotalHealth);
		tmHealth.text = "" + iHealth;
	}
	
	
	
	public void TakeDamage(int iDamage)
	{
		iHealth -= iDamage;
		
		if(GLOBAL_OPTIONS.BVibrateOn)
		{
			#if UNITY_IPHONE || UNITY_ANDROID
			Handheld.Vibrate();
			#endif
		}
		
		animTakeDamage.Play();
		
		if(iHealth <= 0)
		{
			iHealth = 0;
			HB.SetHealth(0f / iTotalHealth);
			tmHealth.text = "" + 0;
			Results("Lose");
			
		}
		else
		{
			HB.SetHealth((float)iHealth / iTotalHealth);
			tmHealth.text = "" + iHealth;
		}
		
	}
	
}

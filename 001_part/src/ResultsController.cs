/*
 * Switches the end-of-round display between the lose, score and win panels, and moves to and
 * unlocks the next level when its button is released. Other code calls Lose and WinScore; Win is
 * also reached from the next-window button. At level 4, one quest completion is reported through
 * JSON.J when the score is shown and another when the win panel is shown.
 */
using UnityEngine;

public class ResultsController : MonoBehaviour {

	/// <summary>
	/// Static handle assigned in Awake, so the last instance to wake is the one used.
	/// </summary>
	public static ResultsController RC;	
	public GameObject goScore, goWin, goLose, goGrowingStronger;	
	public GameObject goContinue, goEndOfGame, goNextButton;
	public GameObject goLandMine, goTimeFreeze;	
	public TextMesh tmYouWon;
	public float fShowTime;	
	public int index;
	public bool bResetLevelLocks;
	public Button NextLevelButton, NextWindowButton;
	
		
	void Awake() {
		RC = this;
		
		if (bResetLevelLocks) {
			// Relocks levels 2, 3 and 4 when bResetLevelLocks is set. Level 1 is left untouched.
			for (int i = 2; i < 5; i++) {
				GLOBAL_SHOOTER.SetLevelLock(i, "Locked");
			}
		}
		
	}
	
	void Start() {
		NextLevelButton.dButtonUp += NextLevel;		
		NextWindowButton.dButtonUp += Win;				
	}
	
	public void Lose() {
		
		goLose.SetActive(true);
		goWin.SetActive(false);
		goScore.SetActive(false);		
		
	}
	
	public void WinScore() {
		
		goScore.SetActive(true);
		goWin.SetActive(false);
		goLose.SetActive(false);
		goLandMine.SetActive(false);
		goTimeFreeze.SetActive(false);
		
		if (GLOBAL_SHOOTER.iLevel == 4) {
			CompleteQuest();
		}
		
		
		
	}
	
	public void Win() {
		
		goScore.SetActive(false);
		goLose.SetActive(false);
		goLandMine.SetActive(false);
		goTimeFreeze.SetActive(false);
		goWin.SetActive(true);
		
		print("Win + "+GLOBAL_SHOOTER.iLevel);
		
		
		// Levels 1 and 2 also show the ability they unlock. Level 4 hides the next button, shows
		// the end-of-game panel and returns early. Every other level, including 3, falls through,
		// hiding the end panel and showing the next button.
		switch (GLOBAL_SHOOTER.iLevel) {
		case 1: 
			tmYouWon.text = "You Won and Unlocked:";
			goLandMine.SetActive(true);
			break;
		case 2: 
			tmYouWon.text = "You Won and Unlocked:";
			goTimeFreeze.SetActive(true);
			break;
		case 3: 
			tmYouWon.text = "You Won!";
			break;
		case 4: 
			tmYouWon.text = "You Won!";
			goEndOfGame.SetActive(true);
			goNextButton.SetActive(false);
			CompleteShooter();
			
			return;
		}
		goEndOfGame.SetActive(false);
		goNextButton.SetActive(true);
	}
	
	public void NextLevel() {
		
		// The increment comes before the unlock, so pressing next from level 2 sets and unlocks
		// level 3.
		GLOBAL_SHOOTER.iLevel++;
		GLOBAL_SHOOTER.SetLevelLock(GLOBAL_SHOOTER.iLevel, "Unlocked");
	}
	
	
	void CompleteQuest() {
		
		print ("Complete Quest!!!");
		
		GLOBAL.IQuestNumber = 116;
		JSON.J.CompleteQuest(116);	
		
	}
	
	void CompleteShooter() {
		
		print ("Complete Shooter!!!");
		
		GLOBAL.IQuestNumber = 128;
		JSON.J.CompleteQuest(128);	
		
	}
	
	
}

/*
 * Fills the result screen each time it is enabled. It shows the score and the high score for the
 * current GameMode and unlocks hard mode when the easy goal is reached. It also grants the
 * hard-mode reward once, runs the quest checks and reports the scores.
 */
using UnityEngine;

public class Results_WORDGAME : MonoBehaviour {
	public static Results_WORDGAME RWG;

	public TextMesh tmScore;
	public TextMesh tmHighScore;

	private void Awake(){
		RWG = this;
	}

	private void OnEnable()
	{
		ShowResults();
	}




	void ShowResults(){

		tmScore.text = ""+WORDGAME.WG.iScore;

		switch(WORDGAME.WG.GM_Current){
		case GameMode.Easy:
			tmHighScore.text = ""+GLOBAL.IWordGameHighScore;
			if(WORDGAME.WG.iScore >= WORDGAME.WG.iGoal_easy){
				UI_WORDGAME.UIWG.UnlockHardMode();
				if(GLOBAL.CurrentQuest.type == "MiniGameLevel"){
					print("Completed Level 1 of WordGame achievement");
					AchievementHelperWindow.AHW.CheckForCompleted();
				}
			}
			else{
				if(GLOBAL.CurrentQuest.type == "MiniGameLevel"){
					if(JSON.J.CheckIfAQuestIsCompleted("132")){
					}
				}
			}
			break;
		case GameMode.Hard:
			tmHighScore.text = ""+GLOBAL.IWordGameHighScoreHard;
			// The flag is set before the reward menu opens, so a later result with the flag
			// already true skips this reward.
			if(!GLOBAL.BNewRewardEverGuess){
				if(WORDGAME.WG.iScore >= WORDGAME.WG.iGoal_hard){
					if(GLOBAL.CurrentQuest.quest_id == "0"){
						print("Win Reward for Wordgame");
						GLOBAL.BNewRewardEverGuess = true;
						Windows_WORDGAME.WWG.goRewardsMenu.SetActive(true);
						GLOBAL.IQuestNumber = 92;
						JSON.J.CompleteQuest(92);
					}
				}

			}
			break;
		}
		if(GLOBAL.CurrentQuest.type == "MiniGameScore"){
			if(WORDGAME.WG.iScore >= 1){
				print("Completed High Score of Word Game");
				AchievementHelperWindow.AHW.CheckForCompleted();
			}
			else{
				if(JSON.J.CheckIfAQuestIsCompleted("133")){
				}
			}
		}
		// Both scores are reported on every showing, whatever the mode or outcome.
		MyGameCenter.MGC.ReportScore("2", GLOBALSCORES.GetHighScoreTotal_Everguess());
		MyGameCenter.MGC.ReportScore("100", GLOBALSCORES.GetTotalGameScore());
		print("TotalGameScore = "+GLOBALSCORES.GetTotalGameScore());
	}
}

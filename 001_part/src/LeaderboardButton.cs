/*
 * Shows one quest line's name and best score on a leaderboard button and opens its mini game scene
 * when pressed. Start hooks the play button's dButtonUp to OpenScene. GetScore then looks up the
 * stored high score for the quest line name and reports it to MyGameCenter.MGC, while Brell's
 * Forge hides the score. myQuestLine must be set before Start runs, which SpawnLeaderBoard does
 * right after instantiating.
 */
using UnityEngine;

public class LeaderboardButton : MonoBehaviour
{
	public QuestLine myQuestLine;
	public TextMesh tmTitle;
	public TextMesh tmHighScore;
	public Button3D playButton;
	
	void Start ()
	{
		if (playButton != null) {
			playButton.dButtonUp += OpenScene;
		}
		tmTitle.text = myQuestLine.quest_line_name;
		GetScore ();
	}
	
	/// <summary>
	/// A name without a case leaves score at 0, and the text still reads Best: 0.
	/// </summary>
	void GetScore ()
	{
		int score = 0;
		bool bScore = true;
		switch (myQuestLine.quest_line_name)
		{
		case "Trivia 1":
			score = GLOBAL.GetTriviaHighScore(1);
			MyGameCenter.MGC.ReportScore("LEADERBOARD_ID_TRIVIA_1",score);
			break;
		case "Trivia 2":
			score = GLOBAL.GetTriviaHighScore(2);
			MyGameCenter.MGC.ReportScore("LEADERBOARD_ID_TRIVIA_2",score);
			break;
		case "Mineral Match":
			score = GLOBALSCORES.GetHighScoreTotal_MineralMatch();
			MyGameCenter.MGC.ReportScore("LEADERBOARD_ID_MINERAL_MATCH",score);
			break;
		case "Everguess":
			score = GLOBALSCORES.GetHighScoreTotal_Everguess();
			MyGameCenter.MGC.ReportScore("LEADERBOARD_ID_EVERGUESS",score);
			break;
		case "Book Of Magic":
			score = GLOBALSCORES.GetHighScoreTotal_BookOfMagic();
			MyGameCenter.MGC.ReportScore("LEADERBOARD_ID_BOOK_OF_MAGIC",score);
			break;
		case "Defenders Of Norrath":
			score = GLOBALSCORES.GetHighScoreTotal_Shooter();
			MyGameCenter.MGC.ReportScore("LEADERBOARD_ID_SHOOTER",score);
			break;
		case "Hero of Kelethin":
			score = GLOBALSCORES.GetHighScoreTotal_Rescuer();
			MyGameCenter.MGC.ReportScore("LEADERBOARD_ID_RESCUER",score);
			break;
		case "Loremaster":
			score = GLOBAL.GetTriviaHighScore(3);
			MyGameCenter.MGC.ReportScore("LEADERBOARD_ID_LOREMASTER",score);
			break;
		case "Brell's Forge":
			bScore = false;
			break;
		}
		tmHighScore.renderer.enabled = bScore;
		tmHighScore.text = "Best: " + score;
	}
	
	/// <summary>
	/// Only the trivia and Loremaster lines set GLOBAL.CurrentQuestLine before loading, and
	/// Loremaster also fixes GLOBAL.IQuestNumber to 141. Every name then loads the line's
	/// mini_game_scene.
	/// </summary>
	public void OpenScene ()
	{
		if (Windows.W != null) {
			Windows.W.OpenWindow ("Loading");
		}
		
		switch (myQuestLine.quest_line_name)
		{
		case "Trivia 1":
			GLOBAL.CurrentQuestLine = GLOBAL.GetQuestLine ("Trivia 1");
			break;
		case "Trivia 2":
			GLOBAL.CurrentQuestLine = GLOBAL.GetQuestLine ("Trivia 2");
			break;
		case "Loremaster":
			GLOBAL.CurrentQuestLine = GLOBAL.GetQuestLine ("Loremaster");
			GLOBAL.IQuestNumber = 141;
			break;
		}

		
		Application.LoadLevel (myQuestLine.mini_game_scene);
	}
	
	/// <summary>
	/// Opens the leaderboard; when logged in with a play-around quest active, it also asks
	/// QuestHelperWindow to check for completion.
	/// </summary>
	void ButtonUpEvent ()
	{
		Debug.Log ("ButtonUpEvent()");
		MyGameCenter.MGC.ShowLeaderBoard ();
		if (MyGameCenter.bLoggedInToGameCenter) {
			if (GLOBAL.iPlayARoundQuest != -1) {
				QuestHelperWindow.QHW.CheckForCompleted ();
			}
		}
	}
}

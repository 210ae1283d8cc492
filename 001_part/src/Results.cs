/*
 * Ends a round and chooses what follows. Lose and Win both move GameStates into Results. In the
 * listed quest and level cases they query JSON or run the achievement check, hide the scores and
 * stop; otherwise they open a results window. Both health components' death delegates lead to
 * Lose, and JSON's completion event opens the reward menu for quest 140.
 */
using UnityEngine;

public class Results : MonoBehaviour {
	public static Results R;

	public int iQuestNumber;

	public delegate void DOnWin();
	public DOnWin dOnWin;

	void Awake()
	{
		R = this;
	}

	void Start () {
		Health.H.dOnDie += Lose;
		HealthEndless.HE.dOnDie += Lose;
		if(JSON.J != null)
		{
			JSON.J.dOnQuestComplete += QuestCompleted;
			JSON.J.dOnQuestNotComplete += NotCompleted;
		}
	}
	
	void OnDisable()
	{
		Health.H.dOnDie -= Lose;
		HealthEndless.HE.dOnDie -= Lose;
		if(JSON.J != null)
		{
			JSON.J.dOnQuestComplete -= QuestCompleted;
			JSON.J.dOnQuestNotComplete -= NotCompleted;
		}
	}

	public void Lose()
	{
		// Lose is hooked to two death delegates, so this check makes every call after results are
		// up return at once.
		if(GameStates.GS.CurrentState == GameState.Results)
		{
			return;
		}
		print("Lose()");
		GameStates.GS.ResultsState();

        // Quest cases: e.g. level 3 with quest url "1" asks JSON about quest "145", hides the
        // scores and returns before the lose window opens.
        if (GameStates_RESCUER.GSR.iLevel == 3 && GLOBAL.CurrentQuest.url == "1")
        {
            if (JSON.J.CheckIfAQuestIsCompleted("145"))
            {
            }
            print("check 145");
            Score.S.HideScores();
            return;
        }
        if (GameStates_RESCUER.GSR.iLevel == 4 && GLOBAL.CurrentQuest.url == "2")
        {
            if (JSON.J.CheckIfAQuestIsCompleted("146"))
            {
            }
            print("check 146");
            Score.S.HideScores();
            return;
        }
        if (GLOBAL.CurrentQuest.type == "MiniGameLevel" && GameStates_RESCUER.GSR.iLevel == 3 && GLOBAL.CurrentQuest.url == "3")
        {
            if (JSON.J.CheckIfAQuestIsCompleted("136"))
            {
            }
            Score.S.HideScores();
            return;
        }
        print("check open window");
		Windows.W.OpenWindow("ResultsLose");


        
    }

	public void Win()
	{
		print("Win()");
		GameStates.GS.ResultsState();

        // At level 4 the mini-game quest is completed here, before any of the branches below can
        // return.
        if(GameStates_RESCUER.GSR.iLevel == 4)
        {
            CompleteQuest();
        }

  
            
		if(GLOBAL.CurrentQuest.type == "MiniGameTest")
        {
            if (GameStates_RESCUER.GSR.iLevel == 3 && GLOBAL.CurrentQuest.url == "1" )
            {
                if (Health.H.iCurrentHealth >= 0)
                {
                    print("Completed Achievement 1 of Rescuer");
                    AchievementHelperWindow.AHW.CheckForCompleted();
                }
                else if(JSON.J.CheckIfAQuestIsCompleted("145"))
                {
                }
                Score.S.HideScores();
                return;
            }
            if (GameStates_RESCUER.GSR.iLevel == 4 && GLOBAL.CurrentQuest.url == "2")
            {
                if (Health.H.iCurrentHealth >=0)
                {
                    print("Completed Achievement 2 of Rescuer");
                    AchievementHelperWindow.AHW.CheckForCompleted();
                }
                else if(JSON.J.CheckIfAQuestIsCompleted("146"))
                {
                }
                Score.S.HideScores();
                return;
            }
		}

        if (GLOBAL.CurrentQuest.type == "MiniGameLevel" && GameStates_RESCUER.GSR.iLevel == 3 && GLOBAL.CurrentQuest.url == "3")
        {
            print("Completed Achievement level 3 of Rescuer");
            AchievementHelperWindow.AHW.CheckForCompleted();
            Score.S.HideScores();
            return;
        }

        // A score quest counts as done with any score of 1 or more, and the win window is then
        // skipped.
        if (GLOBAL.CurrentQuest.type == "MiniGameScore" && Score.S.iCurrentScore >= 1)
        {
            print("Completed Achievement level 3 of Rescuer");
            AchievementHelperWindow.AHW.CheckForCompleted();
            Score.S.HideScores();
            return;
        }


        // dOnWin fires only when none of the quest branches above has returned.
        if (dOnWin != null)
		{
			dOnWin();
		}
		// Reaching iTotalLevels opens the end-of-game window and completes the mini-game quest;
		// any other level opens the ordinary win window.
		if(GameStates.GS.iLevel == GameStates.GS.iTotalLevels)
		{
			print("End of Game");
			Windows.W.OpenWindow("ResultsEndOfGame");
			CompleteQuest();
		}else
		{
			Windows.W.OpenWindow("ResultsWin");
		}

        
    }

	private void CompleteQuest()
	{
		// Only a current quest id of "0" leads to completion, which records 140 as the quest
		// number and asks JSON to complete quest 140.
		if(GLOBAL.CurrentQuest.quest_id == "0")
		{
			print("Complete MiniGame!!!");
			GLOBAL.IQuestNumber = 140;
			JSON.J.CompleteQuest(140);
		}
	}

	void QuestCompleted()
	{
			
		// Only quest id "140" opens the reward menu, which replaces the open window.
		if(GLOBAL.CurrentQuest.quest_id == "140")
		{
			print("Quest 140 completed");
			Windows.W.OpenWindowAndReplace("RewardMenu");
		}
	}

	void NotCompleted()
	{
		print("Quest 140 NOT completed");
	}
}

/*
 * Computes score totals and per-game bests from values held in GLOBAL, GLOBAL_SHOOTER and
 * PlayerPrefs. GetTotalGameScore adds the totals of six games, and two of them are scaled: book
 * chapters are worth 2000 per stored point and trivia scores are multiplied by 10000. Each method
 * reads the stored values afresh on every call and keeps nothing between calls.
 */
using UnityEngine;

public class GLOBALSCORES : MonoBehaviour 
{
	public static int GetTotalGameScore()
	{
		int t_score;
		
		// The Rescuer total is not part of this sum.
		t_score = 
				  GetHighScoreTotal_BookOfMagic() + 
				  GetHighScoreTotal_MineralMatch() + 
				  GetHighScoreTotal_Everguess() + 
				  GetHighScoreTotal_Shooter() + 
				  GetAllTotalTriviaScores() + 
				  GetHighScoreTotal_Frogger();
		
		return t_score;
	}
	
	public static int GetHighScoreTotal_BookOfMagic()
	{
		int t_scores;
		
		t_scores = 0;
		
		// Index 0 is skipped, and only entries equal to 2 are added, so each one counts as 2. Two
		// such chapters give 4 times 2000, or 8000.
		for(int i = 1; i < GLOBAL.BOM_ChapterLock.Length; i++)
		{
			if(GLOBAL.BOM_ChapterLock[i] == 2)
			{
				t_scores += GLOBAL.BOM_ChapterLock[i];
			}
		}
		
		return t_scores*2000;
	}
	
	public static int GetHighScoreTotal_MineralMatch()
	{
		int t_total;
		
		t_total = GLOBAL.IMatch3HighScore1 + 
				  GLOBAL.IMatch3HighScore2 + 
				  GLOBAL.IMatch3HighScore3 + 
				  GLOBAL.IMatch3HighScore4 + 
				  GLOBAL.IMatch3HighScore5;
		
		return t_total;
	}
	
	public static int GetHighestScore_MineralMatch()
	{
		// Starts at 0, so if every stored score is zero or negative the result is 0.
		int t_highest = 0;
		
		if(GLOBAL.IMatch3HighScore1 > t_highest)
		{
			t_highest = GLOBAL.IMatch3HighScore1;
		}
		if(GLOBAL.IMatch3HighScore2 > t_highest)
		{
			t_highest = GLOBAL.IMatch3HighScore2;
		}
		if(GLOBAL.IMatch3HighScore3 > t_highest)
		{
			t_highest = GLOBAL.IMatch3HighScore3;
		}
		if(GLOBAL.IMatch3HighScore4 > t_highest)
		{
			t_highest = GLOBAL.IMatch3HighScore4;
		}
		if(GLOBAL.IMatch3HighScore5 > t_highest)
		{
			t_highest = GLOBAL.IMatch3HighScore5;
		}
		return t_highest;
	}
	
	public static int GetHighScoreTotal_Everguess()
	{
		int t_total = 0;
		
		t_total = GLOBAL.IWordGameHighScore + 
				  GLOBAL.IWordGameHighScoreHard;
		
		return t_total;
	}
	
	public static int GetHighestScore_Everguess()
	{
		int t_highest = 0;
		
		if(GLOBAL.IWordGameHighScore > t_highest)
		{
			t_highest = GLOBAL.IWordGameHighScore;
		}
		if(GLOBAL.IWordGameHighScoreHard > t_highest)
		{
			t_highest = GLOBAL.IWordGameHighScoreHard;
		}
		
		return t_highest;
	}
	
	public static int GetHighScoreTotal_Shooter()
	{
		int t_total;
		
		t_total = 0;
		
		for(int i = 1; i < 10; i++)
		{
			// Slots 1 to 9 are read. An empty string is skipped, and any other text must parse as
			// an int or int.Parse throws.
			if(GLOBAL_SHOOTER.GetBestScore(i) != string.Empty)
			{
				t_total += int.Parse(GLOBAL_SHOOTER.GetBestScore(i));
			}
		}
		
		return t_total;
	}
	
	public static int GetHighestScore_Shooter()
	{
		int t_highest;
		
		t_highest = 0;
		
		for(int i = 1; i < 10; i++)
		{
			print("i = " + i);
			
			if(GLOBAL_SHOOTER.GetBestScore(i) != string.Empty)
			{
				if(int.Parse(GLOBAL_SHOOTER.GetBestScore(i)) > t_highest)
				{
					t_highest = int.Parse(GLOBAL_SHOOTER.GetBestScore(i));
				}
			}
		}
		
		return t_highest;
	}
	
	public static int GetHighScoreTotal_Frogger()
	{
		int t_total;
		
		t_total = 0;
		
		for(int i = 1; i < 10; i++)
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so unsaved levels add nothing.
			t_total += PlayerPrefs.GetInt("Frogger_BestScore" + i);
		}
		
		return t_total;
	}
	
	public static int GetHighScoreTotal_Rescuer()
	{
		int t_total;
					
		t_total = 0;			
					
		for(int i = 1; i < 10; i++)
		{
			t_total += PlayerPrefs.GetInt("RescuerScore" + i);
		}
			
		return t_total;
	}
	
	public static int GetHighestScore_Rescuer()
	{
		int t_highest;
					
		t_highest = 0;			
					
		for(int i = 1; i < 10; i++)
		{
			if(PlayerPrefs.GetInt("RescuerScore" + i) > t_highest)
			{
				t_highest = PlayerPrefs.GetInt("RescuerScore" + i);
			}
		}
		
		print("highest = " + t_highest);
			
		return t_highest;
	}
	
	public static int GetAllTotalTriviaScores()
	{
		int t_scores;
		
		t_scores = 0;
		
		// Sums trivia high scores for indexes 0 to 99 before scaling. For example, a single stored
		// score of 3 gives 30000.
		for(int i = 0; i < 100; i++)
		{
			t_scores += GLOBAL.GetTriviaHighScore(i);
		}
		
		return t_scores*10000;
	}
	
}

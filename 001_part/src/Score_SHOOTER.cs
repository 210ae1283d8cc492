/*
 * Fills the results text from Game_SHOOTER's kills and remaining health, with each health point
 * worth 500, and saves the total as the level's best score when it beats the stored one. The score
 * is computed on enable and again on each results event while the object stays enabled.
 */
using UnityEngine;

public class Score_SHOOTER : MonoBehaviour {
	
	public TextMesh tmEnemyKills, tmHealthLeft, tmTotalScore, tmBestScore;
	public int iTotalScore;
	
	void OnEnable() {
		GetScore();
	
		Game_SHOOTER.GS.dOnResults += GetScore;
	}
	
	void OnDisable() {
		Game_SHOOTER.GS.dOnResults -= GetScore;
	}
	
	void GetScore() {
		tmEnemyKills.text = string.Empty+Game_SHOOTER.GS.iScore;
		tmHealthLeft.text = string.Empty+Game_SHOOTER.GS.iHealth*500;
		
		iTotalScore = Game_SHOOTER.GS.iScore + Game_SHOOTER.GS.iHealth*500;
		
		tmTotalScore.text = string.Empty+iTotalScore;
		
		int iBestScore = 0;
		
		// An empty stored best counts as 0. Example: a score of 1200 with 2 health gives 2200,
		// which is saved if it is above the stored best.
		if (GLOBAL_SHOOTER.GetBestScore(GLOBAL_SHOOTER.iLevel) != string.Empty) {			
			iBestScore = int.Parse(GLOBAL_SHOOTER.GetBestScore(GLOBAL_SHOOTER.iLevel));	
		}
		
		if (iTotalScore > iBestScore) {
			GLOBAL_SHOOTER.SetBestScore(GLOBAL_SHOOTER.iLevel, iTotalScore);
		}
		
		tmBestScore.text = string.Empty+GLOBAL_SHOOTER.GetBestScore(GLOBAL_SHOOTER.iLevel);
		
		print("GetScore() + BEST SCORE = "+GLOBAL_SHOOTER.GetBestScore(GLOBAL_SHOOTER.iLevel));
	}
	
}

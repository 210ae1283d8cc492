/*
 * Keeps the score for one game. AddScore adds to the running total and counts each value that
 * matches a ScoreHelper entry. On results, ShowScores works out a weighted total from those counts
 * and passes it to GameStates_RESCUER. Start hooks into the GameStates events, so GameStates.GS
 * must exist by then.
 */
using UnityEngine;

/// <summary>
/// Score.cs
/// 
/// Requires ScoreHelper class.
/// 
/// </summary>
public class Score : MonoBehaviour {
	
	// Singleton
	public static Score S;
	
	// GameName
	public string sGameName; 
	
	// Array of game score possibilities
	public ScoreHelper[] SH;
	
	
	public int iCurrentScore = 0;
	public TextMesh tmScore; 
	
	public TextMesh tmTotalScore;
	
	public GameObject goScoreResults;
	
	void Awake() {
		S = this;
	}
	
	void Start (){
		
		GameStates.GS.dOnStartGame 		+= this.Reset;
		GameStates.GS.dOnResults			+= this.ShowScores;
		GameStates.GS.dOnLevelSelect		+= this.HideScores;
		
	}
	
	void Reset () {
		this.iCurrentScore = 0;
		this.tmScore.text = string.Empty;
		for(int x = 0; x < this.SH.Length; x++){
			this.SH[x].iCount = 0;
		}
		this.goScoreResults.SetActive(false);
	}
	
	public void AddScore(int scr) {
		for(int x = 0; x < this.SH.Length; x++){
			// A score that matches several entries counts in each of them; a score that matches
			// none only adds to the total.
			if(scr == this.SH[x].fScore) {
				this.SH[x].iCount++;
			}
		}
		this.iCurrentScore += scr;
		this.tmScore.text = string.Empty + this.iCurrentScore;
	}
	
	public void ShowScores() {
		print("ShowScores()");
		this.goScoreResults.SetActive(true);
		float totalScore = 0f;
		for(int x = 0; x < this.SH.Length; x++){
			// Example: 3 hits worth 10 with multiplier 2 add 3 × 10 × 2 = 60.
			totalScore += this.SH[x].iCount * this.SH[x].fScore * this.SH[x].fMultiplier;
			this.SH[x].tmText.text = string.Empty + SH[x].iCount + SH[x].sDisplayText + SH[x].fScore;
		}
		this.tmTotalScore.text = "Total: " + totalScore;
		
		// The cast truncates, so 12.9 becomes 12.
		GameStates_RESCUER.GSR.SetScores((int) totalScore);
	}
	public void HideScores () {
		print("HideScores()");
		this.goScoreResults.SetActive(false);
		
	}
}

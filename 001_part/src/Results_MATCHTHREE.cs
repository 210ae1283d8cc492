/*
 * Shows a finished round's score and high score, points its level button at the current level and
 * opens the results window; the static RM3 is set in Start.
 */
using UnityEngine;

public class Results_MATCHTHREE : MonoBehaviour {

	public static Results_MATCHTHREE RM3;

	public TextMesh tmScore;
	public TextMesh tmHiScore;
	
	public TextMesh tmScoreLore;
	public TextMesh tmHiScoreLore;
	
	public TextMesh tmGemName;
	public TextMesh tmLore;
	
	public LevelSelect_MATCHTHREE LevelSelectButton;
	public LevelSelect_MATCHTHREE LevelSelectButton_Lore;
	
	void Start() {
		RM3 = this;
	}
	
	public void SetResults(int iScore, int iHiScore) {
		Debug.Log("SetResults()");

		tmScore.text = "" + iScore;
		tmHiScore.text = "" + iHiScore;	
		
		LevelSelectButton.iLevelNumber = RULES_MATCHTHREE.RM3.iLevel;
		
		UI_MATCHTHREE.UIM3.OpenWindow(Windows_MATCHTHREE.WM3.goResults);
	}
}

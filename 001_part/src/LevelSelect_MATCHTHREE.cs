/*
 * Drives one level-select button for the match-three mode. On Start it works out whether its level
 * is open from GLOBAL unlock flags, then Locked or Unlocked swaps the visible objects, toggles
 * Button3D input and shows either the unlock threshold or the high score. Unlocked writes the flag
 * back to GLOBAL, and ButtonUpEvent starts a game through RULES_MATCHTHREE only when the state is
 * Unlocked or None.
 */
using UnityEngine;

public class LevelSelect_MATCHTHREE : MonoBehaviour {

	public M3LevelState LS;
	public int iLevelNumber = 0;
	public int iHighScore = 0;
	public int iUnlockNumber = 0;
	public Texture[] txTexture;
	public Renderer reLock;
	public GameObject goUnlocked;
	public GameObject goLocked;
	public GameObject goJustUnlocked;

	public TextMesh tmHighScore;
	public TextMesh tmUnlockNumber;

	void Start () 
	{
		iHighScore = GetHighScore();

		// Indexes iLevelLock by level number, so the array needs an entry at iLevelNumber or Start
		// throws.
		iUnlockNumber = GameBalance_MATCHTHREE.GBM3.iLevelLock[iLevelNumber];
		// Only levels 2 to 5 are raised to Unlocked from a GLOBAL flag; level 1 and other numbers
		// keep the state set on the component.
		switch(iLevelNumber){
		case 2:
			if(GLOBAL.BUnlockedLevel2){
				LS = M3LevelState.Unlocked;
			}
			break;
		case 3: 
			if(GLOBAL.BUnlockedLevel3){
				LS = M3LevelState.Unlocked;
			}
			break;
		case 4: 
			if(GLOBAL.BUnlockedLevel4){
				LS = M3LevelState.Unlocked;
			}
			break;
		case 5: 
			if(GLOBAL.BUnlockedLevel5){
				LS = M3LevelState.Unlocked;
			}
			break;
		}


		// A None state applies neither layout, leaving the objects and input as they are.
		switch(LS){
		case M3LevelState.Locked:
			Locked();
			break;
		case M3LevelState.Unlocked:
			Unlocked();	
			break;
		}
	}

	#region onenable
	private void OnEnable(){
		if(LS == M3LevelState.Unlocked && RULES_MATCHTHREE.RM3 != null){
			
			iHighScore = GetHighScore();

			if(tmHighScore != null){
				tmHighScore.text = "" + iHighScore;
			}
			// A score of 0 counts as never played, so the just-unlocked marker shows.
			if(iHighScore == 0){
				if(goJustUnlocked != null){
					goJustUnlocked.SetActive(true);
				}
			}else{
				if(goJustUnlocked != null){
					goJustUnlocked.SetActive(false);
				}
			}
		}
	}
	#endregion


	#region highscore
	public int GetHighScore(){
		int iScore = 0;
		// Level numbers outside 1 to 5 fall through and yield 0.
		switch(iLevelNumber){
		case 1:
			iScore = GLOBAL.IMatch3HighScore1;
			break;
		case 2:
			iScore = GLOBAL.IMatch3HighScore2;
			break;
		case 3: 
			iScore = GLOBAL.IMatch3HighScore3;
			break;
		case 4: 
			iScore = GLOBAL.IMatch3HighScore4;
			break;
		case 5: 
			iScore = GLOBAL.IMatch3HighScore5;
			break;
		}
		return iScore;
	}
	#endregion

	#region locked unlocked
	public void Locked(){
		LS = M3LevelState.Locked;

		if(goUnlocked != null){
			goUnlocked.SetActive(false);
		}
		if(goLocked != null){
			goLocked.SetActive(true);
		}
		if(reLock != null){
			reLock.enabled = true;
		}		
		// Needs a Button3D on the same GameObject; turning off its input keeps a locked level from
		// being pressed.
		GetComponent<Button3D>().bInput = false;
		if(tmUnlockNumber != null){
			tmUnlockNumber.text = "" + iUnlockNumber;
		}

	}
	public void Unlocked(){
		LS = M3LevelState.Unlocked;

		if(goLocked != null){
			goLocked.SetActive(false);
		}
		if(goUnlocked != null){
			goUnlocked.SetActive(true);
		}
		if(reLock != null){
			reLock.enabled = false;
		}
		GetComponent<Button3D>().bInput = true;

		if(tmHighScore != null){
			tmHighScore.text = "" + iHighScore;
		}

		// Recording the flag makes later Start calls for this level come up unlocked.
		switch(iLevelNumber){
		case 2:
			GLOBAL.BUnlockedLevel2 = true;
			break;
		case 3: 
			GLOBAL.BUnlockedLevel3 = true;
			break;
		case 4: 
			GLOBAL.BUnlockedLevel4 = true;
			break;
		case 5: 
			GLOBAL.BUnlockedLevel5 = true;
			break;
		}
	}
	#endregion

	#region game interaction
	private void ButtonUpEvent()
	{
		switch(LS){
		case M3LevelState.Unlocked:
			RULES_MATCHTHREE.RM3.bPaused = false;
			RULES_MATCHTHREE.RM3.StartGame(iLevelNumber,false);
			break;
		// None replays RM3's current level with true instead of a chosen level; Locked does
		// nothing.
		case M3LevelState.None:
			RULES_MATCHTHREE.RM3.bPaused = false;
			RULES_MATCHTHREE.RM3.StartGame(RULES_MATCHTHREE.RM3.iLevel,true);
			break;
		}
	}
	#endregion

}

/*
 * Tracks the active screen state and active window of the match-three game; opening either first
 * closes what was tracked before. While enabled it answers the level-select, start and
 * close-window events, starting the current level or resetting back to the menu.
 */
using UnityEngine;

public class UI_MATCHTHREE : MonoBehaviour {

	public static UI_MATCHTHREE UIM3;
	
	public GameObject goCurrentState;
	public GameObject goCurrentWindow;


	// Use this for initialization
	void Awake () {
		UIM3 = this;
	
	}
	
	void OnEnable () {
		E.OnLevelSelectEvent += new E.LevelSelectEvent(LevelSelection);
		E.OnMatchThreeStartEvent += new E.MatchThreeStartEvent(StartGame);
		E.OnCloseWindowEvent_M3 += new E.CloseWindowEvent_M3(CloseWindow);
	}
	
	void OnDisable () {
		E.OnLevelSelectEvent -= new E.LevelSelectEvent(LevelSelection);
		E.OnMatchThreeStartEvent -= new E.MatchThreeStartEvent(StartGame);
		E.OnCloseWindowEvent_M3 -= new E.CloseWindowEvent_M3(CloseWindow);
	}
	

	
	void StartGame() {
		RULES_MATCHTHREE.RM3.StartGame(RULES_MATCHTHREE.RM3.iLevel, false);
	}
	
	void LevelSelection() {
		print("Recieved LevelSelection Event");
		MATCHTHREE.M3.GSM3_Current = GameStateM3.Setup;
		RULES_MATCHTHREE.RM3.Reset(RULES_MATCHTHREE.RM3.iLevel);
		E.e.EventCheck("RemoveBlocksEvent");
		OpenState(Windows_MATCHTHREE.WM3.goLevelSelect);
		// OpenState has just stopped the music for level select, so the menu track starts from the
		// beginning.
		Sound.S.PlayMusic(Sound.S.acMenuMusic);
	}
	
	public void OpenState(GameObject go) {
	
		CloseWindow();
		CloseState();
		
		// Setting the time scale back to 1 means any state change also ends a pause set by
		// PauseGame.
		Time.timeScale = 1;
		
		
		// if we go to the level select
		if (go == Windows_MATCHTHREE.WM3.goLevelSelect) {			
			
			Sound.S.StopMusic();
		}
		
		MATCHTHREE.M3.StopHintCheck();
		
		goCurrentState = go;
		goCurrentState.SetActive(true);
	}
	
	public void CloseState() {
		if (goCurrentState != null) {
			goCurrentState.SetActive(false);		
		}
	}
	
	public void OpenWindow(GameObject go) {
		CloseWindow();
		goCurrentWindow = go;
		goCurrentWindow.SetActive(true);		
	}
	
	public void CloseWindow() {
		if (goCurrentWindow != null) {
			goCurrentWindow.SetActive(false);		
		}
	}
	
}

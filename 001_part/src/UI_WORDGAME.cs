/*
 * A singleton that wires menu buttons to WORDGAME. Awake hooks each Button3D's dButtonUp to a
 * handler that sets the game mode or state and calls into WORDGAME. It tracks one open window and
 * one open state object, so opening either hides the previous one. Hard mode is unlocked at
 * startup from a GLOBAL flag.
 */
using UnityEngine;

public class UI_WORDGAME : MonoBehaviour {
	public static UI_WORDGAME UIWG;

	public Button3D StartGameButton;
	public Button3D StartGameButtonHard;
	public Button3D PlayGameButton;
	public Button3D ReplayGameButton;
	public Button3D ReplayGameButton_Pause;
	public Button3D MainMenuButton;
	public Button3D MainMenuButton_Pause;
	public Button3D PauseButton;
	public Button3D ResumeButton;
	public Button3D TutorialButton;
	public Button3D LettersTutorialButton;
	public Button3D LevelSelectionButton;

	public GameObject goCurrentState;
	public GameObject goCurrentWindow;

	public GameObject goBottomButtons;
	public GameObject goPauseMenu;

	public GameObject goHardModeGroup;
	public GameObject goHardModeLock;

	private void Awake() {
		UIWG = this;

		StartGameButton.dButtonUp += StartGame;
		StartGameButtonHard.dButtonUp += StartGameHard;
		ReplayGameButton.dButtonUp += PlayGame;
		ReplayGameButton_Pause.dButtonUp += PlayGame;
		PlayGameButton.dButtonUp += PlayGame;
		MainMenuButton.dButtonUp += MainMenu;
		MainMenuButton_Pause.dButtonUp += MainMenu;
		PauseButton.dButtonUp += PauseMenu;
		TutorialButton.dButtonUp += TutorialMenu;
		ResumeButton.dButtonUp += ResumeGame;
		// Finishing the tutorial resumes the game the same way as the resume button; the static
		// event lets go of this instance in OnDestroy.
		TutorialManager.OnTutorialEndEvent += ResumeGame;
		LettersTutorialButton.dButtonUp += ResumeGame;

		// Restores the unlocked hard mode UI when the flag is already set.
		if (GLOBAL.BHardModeAvailable_WORDGAME) {
			UnlockHardMode();
		}
	}

	private void OnDestroy() {
		TutorialManager.OnTutorialEndEvent -= ResumeGame;
	}

	public void UnlockHardMode() {
		goHardModeLock.SetActive(false);
		GLOBAL.BHardModeAvailable_WORDGAME = true;
		goHardModeGroup.SetActive(true);
	}

	public void TutorialMenu() {
		CloseWindow();
		TutorialManager.TM.NextPage();
	}

	public void PauseMenu() {
		// The state changes before the window opens, and leaving PlayGame freezes the letter
		// animations.
		WORDGAME.WG.WGS_Current = WordGameState.Pause;
		OpenWindow(goPauseMenu);
	}

	public void ResumeGame() {
		// From StartGame, reached when the tutorial ends, this starts play. From Pause it restores
		// play and closes the pause window, and other states do nothing.
		switch (WORDGAME.WG.WGS_Current) {
			case WordGameState.StartGame:
				WORDGAME.WG.PlayGame();
				break;
			case WordGameState.Pause:
				WORDGAME.WG.WGS_Current = WordGameState.PlayGame;
				CloseWindow();
				break;
		}
	}

	public void LevelSelectMenu() {
		
	}

	public void MainMenu() {
		WORDGAME.WG.ResetGame();
		WORDGAME.WG.StartScreen();
	}

	public void StartGame() {
		WORDGAME.WG.GM_Current = GameMode.Easy;
		WORDGAME.WG.StartGame();
	}

	public void StartGameHard() {
		// The hard button does nothing until hard mode is unlocked.
		if (GLOBAL.BHardModeAvailable_WORDGAME) {
			WORDGAME.WG.GM_Current = GameMode.Hard;
			WORDGAME.WG.StartGame();
		}
	}

	public void PlayGame() {
		print("PlayGame() + " + WORDGAME.WG.WGS_Current);
		switch (WORDGAME.WG.WGS_Current) {
			case WordGameState.StartGame:

				// The flag is set before the tutorial opens, so it shows only once. When it ends,
				// ResumeGame sees StartGame and starts play.
				if (!GLOBAL.BShowedTutorial_WORDGAME) {
					GLOBAL.BShowedTutorial_WORDGAME = true;
					TutorialMenu();
				} else if (GLOBAL.BShowedTutorial_WORDGAME) {
					WORDGAME.WG.PlayGame();
				}
				
				break;
			case WordGameState.Pause:
				WORDGAME.WG.PlayGame();
				break;
			case WordGameState.Results:
				WORDGAME.WG.PlayGame();
				break;
		}
	}

	public void OpenState(GameObject go) {
		// Any open window is closed too, so a state never shows with a window left over from the
		// old state.
		CloseWindow();

		CloseState();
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
		// The reference is kept after hiding, so a later CloseWindow just deactivates the same
		// object again.
		if (goCurrentWindow != null) {
			goCurrentWindow.SetActive(false);
		}
	}
}

using UnityEngine;

/// <summary>
/// Dialog inside a mini-game scene started from an achievement quest (MiniGameTest, MiniGameLevel, MiniGameScore).
/// CheckForCompleted reports the current quest to the server and shows the end text when it is completed; Replay
/// plays the level again and Yes returns to the quest road.
/// </summary>
public class AchievementHelperWindow : MonoBehaviour {

	public static AchievementHelperWindow AHW;
	public Button3D CloseButton;
	public Button3D YesButton;
	public Button3D ReplayButton;

	public GameObject goWindow;
	public GameObject goEndText;
	public GameObject goBlack;

	public bool bCompleted;
	bool bChecking;

	public delegate void DOnReplayLevel();
	public DOnReplayLevel dOnReplayLevel;

	void Awake() {
		AHW = this;

		CloseButton.dButtonUp = CloseWindow;
		YesButton.dButtonUp = BackToQuest;
		ReplayButton.dButtonUp = ReplayLevel;
	}

	void OnEnable() {
		if (JSON.J != null) {
			JSON.J.dOnQuestComplete += Completed;
		}
	}

	void OnDisable() {
		if (JSON.J != null) {
			JSON.J.dOnQuestComplete -= Completed;
		}
	}

	public void CheckForCompleted() {
		goBlack.SetActive(true);

		if (JSON.J != null) {
			bChecking = true;
			JSON.J.CompleteQuest();
		}
	}

	public void Completed() {
		// Only a completion this window asked for.
		if (bChecking) {
			bChecking = false;
			bCompleted = true;
			goWindow.SetActive(true);
			goEndText.SetActive(true);
		}
	}

	void CloseWindow() {
		goWindow.SetActive(false);
		goBlack.SetActive(false);
	}

	void ReplayLevel() {
		CloseWindow();
		if (dOnReplayLevel != null) {
			dOnReplayLevel();
		}
	}

	void BackToQuest() {
		GLOBAL.CurrentQuestLine = GLOBAL.ReturnToThisQuestLine;
		GLOBAL.MiniGameQuestLine = JSON.J.nullQuestLine;

		Application.LoadLevel("2_QuestRoad");
	}
}

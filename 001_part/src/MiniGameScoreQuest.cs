/*
 * Runs a quest window that loads the mini-game scene named by the current quest's type_extra. It
 * shows a loading bar while a completion request to JSON.J is outstanding. JSON.J's complete,
 * failed and not-complete events hide the bar, and only the complete event also calls
 * CompletedState.
 */
using UnityEngine;

public class MiniGameScoreQuest : SpawnedQuest {

    public GameObject goLoadingBar;

    #region Delegates
    private void OnEnable() {
        closeButton.dButtonUp += Close;
        startButton.dButtonUp += SceneButtonUp;

        JSON.J.dOnQuestComplete += Completed;
        // Failed and not-complete share one handler, because both leave the quest open and only
        // the loading bar needs to go.
        JSON.J.dOnQuestFailed += NotCompleted;
        JSON.J.dOnQuestNotComplete += NotCompleted;
    }

    private void OnDisable() {
        closeButton.dButtonUp -= Close;
        startButton.dButtonUp -= SceneButtonUp;

        JSON.J.dOnQuestComplete -= Completed;
        JSON.J.dOnQuestFailed -= NotCompleted;
        JSON.J.dOnQuestNotComplete -= NotCompleted;
    }
    #endregion

    // Use this for initialization
    void Start () {
        StartState();
    }

    #region Completion Methods
    void CheckCompleted() {
        print("CheckCompleted()");

        // The request is sent before the bar is shown, and one of the three subscribed events is
        // expected to hide the bar again.
        JSON.J.CompleteQuest();
        goLoadingBar.SetActive(true);
    }

    void Completed() {
        CompletedState();
        goLoadingBar.SetActive(false);
    }

    void NotCompleted() {
        print("Not Complete");
        goLoadingBar.SetActive(false);
    }
    #endregion

    void SceneButtonUp() {
        print("Go to Scene");

        Windows.W.OpenWindow("Loading");
        Application.LoadLevel(GLOBAL.CurrentQuest.type_extra);
    }
}

/*
 * Runs a quest window that sends the player into a mini-game scene. It shows a loading bar while a
 * completion check is pending. CheckCompleted asks JSON.J to complete the quest and shows the bar.
 * JSON.J's complete, failed and not-complete events then hide the bar, and only completion
 * switches the window to its completed state.
 */
using UnityEngine;

public class MIniGameLevelQuest : SpawnedQuest {

    public GameObject goLoadingBar;

    #region Delegates
    /// <summary>
    /// JSON.J is a shared object, so these handlers are removed in OnDisable; otherwise a closed
    /// window would still react to later quest results.
    /// </summary>
    private void OnEnable() {
        closeButton.dButtonUp += Close;
        startButton.dButtonUp += SceneButtonUp;

        JSON.J.dOnQuestComplete += Completed;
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
        // The scene name comes from the current quest's type_extra, and the Loading window is
        // opened first so it covers the scene switch.
        Application.LoadLevel(GLOBAL.CurrentQuest.type_extra);
    }
}

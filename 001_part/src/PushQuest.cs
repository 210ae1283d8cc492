/*
 * Runs a quest window whose start button asks the Push_SetUp component to enable push
 * notifications and shows a loading bar. JSON.J's complete, failed and not-complete events hide
 * the bar, and a completion also moves the window into its completed state.
 */
using UnityEngine;

public class PushQuest : SpawnedQuest {

    public GameObject goLoadingBar;
    public Push_SetUp push;

    #region Delegates
    private void OnEnable() {
        closeButton.dButtonUp += Close;
        startButton.dButtonUp += PushButtonUp;

        JSON.J.dOnQuestComplete += Completed;
        JSON.J.dOnQuestFailed += NotCompleted;
        JSON.J.dOnQuestNotComplete += NotCompleted;
    }

    private void OnDisable() {
        closeButton.dButtonUp -= Close;
        startButton.dButtonUp -= PushButtonUp;

        JSON.J.dOnQuestComplete -= Completed;
        JSON.J.dOnQuestFailed -= NotCompleted;
        JSON.J.dOnQuestNotComplete -= NotCompleted;
    }
    #endregion

    // Use this for initialization
    void Start () {
        StartState();
    }

    void PushButtonUp() {
        // The bar stays up until JSON.J raises one of the three events subscribed in OnEnable.
        push.EnablePush();
        goLoadingBar.SetActive(true);
    }

    #region Completion Methods
    void Completed() {
        CompletedState();
        goLoadingBar.SetActive(false);
    }

    /// <summary>
    /// Both failed and not-complete results land here, so the window stays in its current state and
    /// only the bar is hidden.
    /// </summary>
    void NotCompleted() {
        print("Not Complete");
        goLoadingBar.SetActive(false);
    }
    #endregion
}

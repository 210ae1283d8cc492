/*
 * Shows a help window in a scene entered from a quest. It tells the player the goal and, once
 * JSON.J reports the quest complete, shows the end text. The Yes button leads back to the saved
 * quest line. GLOBAL.iPlayARoundQuest links it to the quest: -1 means no quest is being played,
 * and any other value is the quest id that CheckForCompleted sends to JSON.J.
 */
using UnityEngine;

public class QuestHelperWindow : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so other code can reach the last awakened instance through
    /// QuestHelperWindow.QHW.
    /// </summary>
    public static QuestHelperWindow QHW;
    public Button3D CloseButton;
    public Button3D YesButton;
    public Button3D NoButton;

    public GameObject goWindow;
    public GameObject goStartText;
    public GameObject goEndText;
    public GameObject goEndText_QuizWin;
    public GameObject goBlack;

    public bool bCompleted;
    /// <summary>
    /// Setting BCompleted also redraws the window; Completed writes the field directly and then
    /// calls ShowWindow itself.
    /// </summary>
    public bool BCompleted {
        get { return bCompleted; }
        set { bCompleted = value; ShowWindow(); }
    }

    #region Startup
    void Awake() {
        QHW = this;

        // The handlers are assigned with =, which replaces anything already attached to these
        // buttons.
        CloseButton.dButtonUp = CloseWindow;
        YesButton.dButtonUp = BackToQuest;
        NoButton.dButtonUp = CloseWindow;
    }

    void OnEnable() {
        // JSON.J is checked for null here, so the window still works when no JSON object exists.
        if (JSON.J != null) {
            JSON.J.dOnQuestComplete += Completed;
        }

        if(GLOBAL.iPlayARoundQuest != -1) {
            ShowWindow();
        }
    }

    void OnDisable() {
        if (JSON.J != null) {
            JSON.J.dOnQuestComplete -= Completed;
        }
    }
    #endregion

    #region Completion State
    public void CheckForCompleted() {
        goBlack.SetActive(true);

        if(JSON.J != null) {
            // goBlack is switched on before the request and stays on; Completed only changes the
            // window text.
            JSON.J.CompleteQuest(GLOBAL.iPlayARoundQuest);
        }
    }

    public void Completed() {
        // A completion event is ignored unless a quest id is being played.
        if(GLOBAL.iPlayARoundQuest != -1) {
            bCompleted = true;
            ShowWindow();
        }
    }
    #endregion

    #region Window
    void ShowWindow() {
        goWindow.SetActive(true);

        if (!BCompleted) {
            goStartText.SetActive(true);
            goEndText.SetActive(false);
        }
        if (BCompleted == true) {
            goStartText.SetActive(false);
            goEndText.SetActive(true);
        }
    }

    void CloseWindow() {
        goWindow.SetActive(false);
    }

    void BackToQuest() {
        GLOBAL.CurrentQuestLine = GLOBAL.ReturnToThisQuestLine;
        GLOBAL.MiniGameQuestLine = JSON.J.nullQuestLine;
        // Resetting to -1 here stops the window from opening again on the next OnEnable.
        GLOBAL.iPlayARoundQuest = -1;

        Application.LoadLevel("2_QuestRoad");
    }
    #endregion
}

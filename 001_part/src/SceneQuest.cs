/*
 * Runs a quest window that loads the scene named by the current quest's type_extra. Before
 * loading, it stores the quest line to return to and the id of the quest being played, which
 * QuestHelperWindow reads in that scene.
 */
using UnityEngine;

public class SceneQuest : SpawnedQuest {

    #region Delegates
    private void OnEnable() {
        closeButton.dButtonUp += Close;
        startButton.dButtonUp += SceneButtonUp;
    }

    private void OnDisable() {
        closeButton.dButtonUp -= Close;
        startButton.dButtonUp -= SceneButtonUp;
    }
    #endregion

    // Use this for initialization
    void Start () {
        StartState();
    }

    void SceneButtonUp() {
        print("Go to Scene");

        GLOBAL.ReturnToThisQuestLine = GLOBAL.CurrentQuestLine;
        GLOBAL.iPlayARoundQuest = int.Parse(GLOBAL.CurrentQuest.quest_id);
        // No Loading window is opened before this load.
        Application.LoadLevel(GLOBAL.CurrentQuest.type_extra);
    }
}

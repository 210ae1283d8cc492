/*
 * Runs a quest window whose start button loads the scene named by the current quest's type_extra.
 * Before loading, it records on GLOBAL the quest line to return to and the quest being played,
 * which QuestHelperWindow later reads.
 */
using UnityEngine;

public class MiniGameQuest : SpawnedQuest {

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
        // int.Parse throws a FormatException if quest_id is not a whole number, and the scene load
        // below is then never reached.
        GLOBAL.iPlayARoundQuest = int.Parse(GLOBAL.CurrentQuest.quest_id);

        Windows.W.OpenWindow("Loading");
        Application.LoadLevel(GLOBAL.CurrentQuest.type_extra);
    }
}

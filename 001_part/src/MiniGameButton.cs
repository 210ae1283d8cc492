/*
 * Builds a menu button for one mini-game quest line. Start shows the line's name and a progress
 * mark, and a tap stores the name on GLOBAL and loads the 2_QuestRoad scene.
 */
using UnityEngine;

public class MiniGameButton : MonoBehaviour {

    public QuestLine myQuestLine;
    public Renderer reExclamation;
    public Renderer reCheck;
    public TextMesh tmTitle;

    // Use this for initialization
    void Start () {
        tmTitle.text = myQuestLine.quest_line_name;

        int completed = myQuestLine.iQuestsCompleted;
        int count = myQuestLine.iQuestCount;

        // For 0 of 0 quests neither branch runs, so both marks keep their prefab state; 2 of 5
        // shows the exclamation and 5 of 5 shows the check.
        if(completed != count) {
            reExclamation.enabled = true;
            reCheck.enabled = false;
        }
        if(completed == count && completed != 0) {
            reExclamation.enabled = false;
            reCheck.enabled = true;
        }
    }
	
	public void ButtonUpEvent() {
        print("ButtonUpEvent()");
        GLOBAL.SQuestLine = myQuestLine.quest_line_name;

        Application.LoadLevel("2_QuestRoad");
    }
}

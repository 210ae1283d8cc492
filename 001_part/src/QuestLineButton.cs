/*
 * Builds a menu button for one quest line. Start shows the line's progress, and a tap loads the
 * line's mini-game scene, its open scene, or the 2_QuestRoad scene, in that order of preference.
 */
using UnityEngine;

public class QuestLineButton : MonoBehaviour {

    public QuestLine myQuestLine;
    public Renderer reExclamation;
    public Renderer reCheck;
    public Renderer reIronBG;
    public TextMesh tmTitle;

    // Use this for initialization
    void Start () {
        tmTitle.text = myQuestLine.quest_line_name;

        int completed = myQuestLine.iQuestsCompleted;
        int count = myQuestLine.iQuestCount;

        if(completed != count) {
            reExclamation.enabled = true;
            reCheck.enabled = false;
        }
        if(completed == count && completed != 0) {
            reExclamation.enabled = false;
            reCheck.enabled = true;
        }
        // A line with 0 of 0 quests gets its background faded to 35% opacity, and neither mark is
        // changed.
        if(completed == 0 && count == 0) {
            reIronBG.material.color = new Color(1f, 1f, 1f, .35f);
        }
    }
	
	public void ButtonUpEvent() {
        print("ButtonUpEvent()");
        GLOBAL.SQuestLine = myQuestLine.quest_line_name;
        // Setting -1 marks that no quest is being played, so QuestHelperWindow stays closed in the
        // next scene.
        GLOBAL.iPlayARoundQuest = -1;

        Windows.W.OpenWindow("Loading");

        // A value of "0" means the line has no such scene; when both fields are set,
        // mini_game_scene wins.
        if(myQuestLine.mini_game_scene != "0") {

            Application.LoadLevel(myQuestLine.mini_game_scene);
            return;
        }
        if(myQuestLine.open_scene != "0") {
            Application.LoadLevel(myQuestLine.open_scene);
            return;
        }

        Application.LoadLevel("2_QuestRoad");
    }
}

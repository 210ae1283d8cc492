/*
 * Labels the current quest line as completed each time the object is enabled.
 */
using UnityEngine;

public class QuestName : MonoBehaviour {

    public TextMesh tmQuestName;

    private void OnEnable() {
        // If quest_line_name is null, the concatenation leaves only the newline and "Completed!".
        tmQuestName.text = string.Empty + GLOBAL.CurrentQuestLine.quest_line_name 
            + "\nCompleted!";
    }
}

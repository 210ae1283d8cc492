/*
 * Holds one quest line's data. The text fields come as strings, and flags such as enabled and
 * mini_game_scene use "0" and "1". The int counts drive the progress marks on the menu buttons.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class QuestLine {

    public string quest_line_id;
    public string quest_line_name;
    public string enabled;
    public string scan_data_set;
    public string mini_game_scene;
    public string open_scene;

    public int iQuestCount;
    public int iQuestsCompleted;
    public int NumOfQuestionsCorrect;

    public QuestLineState CurrentState;

    public List<int> iQuestNumbers = new List<int>();

}

/*
 * Builds one QuestLineButton per enabled quest line that has no mini-game scene. The buttons are
 * stacked downward from trSpawnPos, and the bottom bumper is moved below the last one.
 */
using UnityEngine;

public class SpawnQuestLine : MonoBehaviour {

    public GameObject goQuestLineButton;
    public Transform trSpawnPos;
    public Transform trBumperBot;
    public float fOffSet;
    public float fBumperOffset;

    // Use this for initialization
    void Start () {
        // The length check keeps this log line from reading past an empty quest line array.
        if (JSON.J.my_QuestLine.Length > 0) {
            print("test null = " + JSON.J.my_QuestLine[0].mini_game_scene);
        }

        int index = 0;

        for (int i = 0; i < JSON.J.my_QuestLine.Length; i++) {
            // Lines with an empty id, a disabled flag or a mini-game scene are skipped;
            // SpawnMiniGames handles the mini-game lines.
            if (JSON.J.my_QuestLine[i].quest_line_id != string.Empty
                && JSON.J.my_QuestLine[i].mini_game_scene == "0"
                    && JSON.J.my_QuestLine[i].enabled == "1") {
                Spawn(JSON.J.my_QuestLine[i], index);
                index++;
            }
        }
    }

    void Spawn(QuestLine ql, int index) {
        // The y offset grows by fOffSet per spawned button; with fOffSet 2, the fourth button
        // (index 3) sits 6 units below trSpawnPos.
        GameObject spawned = Instantiate(goQuestLineButton, trSpawnPos.position -
            new Vector3(0, fOffSet * index, 0), goQuestLineButton.transform.rotation)
                as GameObject;
        spawned.GetComponent<QuestLineButton>().myQuestLine = ql;
        // Parenting to trSpawnPos makes the buttons move with the spawn point.
        spawned.transform.parent = trSpawnPos;
        // The bumper follows each new button, so after the loop it sits fBumperOffset below the
        // lowest one.
        trBumperBot.position = spawned.transform.position -
            new Vector3(0f, fBumperOffset, 0f); 
    }
}

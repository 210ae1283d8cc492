/*
 * Builds one MiniGameButton per enabled quest line that has a mini-game scene. The buttons are
 * stacked downward from trSpawnPos, and the bottom bumper is moved below the last one.
 */
using UnityEngine;

public class SpawnMiniGames : MonoBehaviour {

    public GameObject goMiniGameButton;
    public Transform trSpawnPos;
    public Transform trBumperBot;
    public float fOffSet;
    public float fBumperOffset;

	// Use this for initialization
	void Start () {
        // index counts only the lines that are spawned, so skipped lines leave no gap in the
        // column.
        int index = 0;

        for (int i = 0; i < JSON.J.my_QuestLine.Length; i++) {
            // This filter is the opposite of SpawnQuestLine's on mini_game_scene, so each enabled
            // line appears in exactly one of the two menus.
            if (JSON.J.my_QuestLine[i].quest_line_id != string.Empty
                && JSON.J.my_QuestLine[i].mini_game_scene != "0"
                    && JSON.J.my_QuestLine[i].enabled == "1") {
                Spawn(JSON.J.my_QuestLine[i], index);
                index++;
            }
        }
    }

    void Spawn(QuestLine ql, int index) {
        // Each button goes fOffSet lower than the previous one; with fOffSet 1.5, the third button
        // (index 2) sits 3 units below trSpawnPos.
        GameObject spawned = Instantiate(goMiniGameButton, trSpawnPos.position -
            new Vector3(0, fOffSet * index, 0), goMiniGameButton.transform.rotation)
                as GameObject;
        spawned.GetComponent<MiniGameButton>().myQuestLine = ql;
        spawned.transform.parent = trSpawnPos;
        // The bumper is moved after every spawn, so it ends fBumperOffset below the last button
        // and stays put if none spawn.
        trBumperBot.position = spawned.transform.position -
            new Vector3(0f, fBumperOffset, 0f);
    }
}

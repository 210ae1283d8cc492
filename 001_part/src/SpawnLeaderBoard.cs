/*
 * Creates one LeaderboardButton for each quest line in JSON.J that has an id, a mini game scene
 * other than 0, enabled set to 1 and at least one quest, stacking the buttons downward.
 */
using UnityEngine;

public class SpawnLeaderBoard : MonoBehaviour
{
	public GameObject goLeaderBoardButton;
	public Transform trSpawnPos;
	public Transform trBumperBot;
	public float fOffSet;
	public float fBumperOffset;
	
	void Start ()
	{
		if (JSON.J.my_QuestLine.Length > 0) {
			print ("test null = " + JSON.J.my_QuestLine[0].mini_game_scene);
		}
		int index = 0;
		for (int x = 0; x < JSON.J.my_QuestLine.Length; x++)
		{
			if (JSON.J.my_QuestLine[x].quest_line_id != string.Empty && 
			    JSON.J.my_QuestLine[x].mini_game_scene != "0" &&
			    JSON.J.my_QuestLine[x].enabled == "1" &&
			    JSON.J.my_QuestLine[x].iQuestCount > 0)
			{
				Spawn (JSON.J.my_QuestLine[x], index);
				index++;
			}
		}
	}
	
	/// <summary>
	/// Button n is placed fOffSet times n below trSpawnPos, so an offset of 1.5 at index 2 puts it
	/// 3 units down. The bumper moves fBumperOffset below each new button and so ends under the
	/// last one.
	/// </summary>
	void Spawn (QuestLine ql, int index)
	{
		GameObject go = Instantiate (goLeaderBoardButton, 
		                             trSpawnPos.position - new Vector3 (0, (fOffSet * index), 0),
		                             goLeaderBoardButton.transform.rotation) as GameObject;
		go.GetComponent<LeaderboardButton>().myQuestLine = ql;
		go.transform.parent = trSpawnPos;
		trBumperBot.position = go.transform.position - new Vector3 (0, fBumperOffset, 0);
	}
}

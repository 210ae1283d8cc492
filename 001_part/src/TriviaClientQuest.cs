/*
 * A trivia quest panel for the client quiz scene that opens in the start state. Its start button
 * stores the quest line to return to and the numeric quest id in GLOBAL, then loads
 * 2_QuizRoad_Client.
 */
using UnityEngine;

public class TriviaClientQuest : SpawnedQuest {

	// Use this for initialization
	void OnEnable () {
		closeButton.dButtonUp += new Button3D.DButtonUp (Close);
		startButton.dButtonUp += new Button3D.DButtonUp (SceneButtonUp);
	}
	void OnDisable () {
		closeButton.dButtonUp -= new Button3D.DButtonUp (Close);
		startButton.dButtonUp -= new Button3D.DButtonUp (SceneButtonUp);
	}
	// Use this for initialization
	void Start () {
		StartState();
	}
	#region Scene
	void SceneButtonUp(){
		print ("Go to Scene");

		GLOBAL.ReturnToThisQuestLine = GLOBAL.CurrentQuestLine;
		GLOBAL.iPlayARoundQuest = int.Parse(GLOBAL.CurrentQuest.quest_id);

		Application.LoadLevel("2_QuizRoad_Client");
	}
	#endregion
}

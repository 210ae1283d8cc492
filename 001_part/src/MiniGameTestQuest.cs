using UnityEngine;

/// <summary>
/// Runs a quest window that loads the scene named by the current quest's type_extra, after saving
/// the current quest line on GLOBAL as the one to return to.
/// </summary>
public class MiniGameTestQuest : SpawnedQuest {
	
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
		
		// Unlike MiniGameQuest, iPlayARoundQuest is left as it is here.
		GLOBAL.ReturnToThisQuestLine = GLOBAL.CurrentQuestLine;
		
		Windows.W.OpenWindow("Loading");
		
		print("scene to open = " + GLOBAL.CurrentQuest.type_extra);
		
		Application.LoadLevel(GLOBAL.CurrentQuest.type_extra.ToString());
	}
}

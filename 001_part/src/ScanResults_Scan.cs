/*
 * Handles a scan during a quest. A target whose name holds the current quest's id or target id is
 * marked found, may load a 3D scene, and completes the quest through JSON.J. The quest outcome
 * delegates are hooked in OnEnable and dropped in OnDisable. The two lore buttons are hooked the
 * same way, and they swap between showing the lore button and the lore window.
 */
using UnityEngine;

public class ScanResults_Scan : MonoBehaviour {
	public static ScanResults_Scan SRS;
	public bool bLoaded;
	
	public Button3D loreButton,closeButton;
	public GameObject goLoreButton,goLoreWindow;
	public TextMesh tmMessage;
	public TextSize tsDescription;
	
	// Use this for initialization
	void Awake () {
		SRS = this;
	}//Awake

	void OnEnable(){
		loreButton.dButtonUp += LoreWindow;
		closeButton.dButtonUp += LoreButton;
		
		JSON.J.dOnQuestComplete += Completed;
		JSON.J.dOnQuestFailed += Failed;
		JSON.J.dOnQuestNotComplete += Failed;
	}//OnEnable
	
	void OnDisable(){
		loreButton.dButtonUp -= LoreWindow;
		closeButton.dButtonUp -= LoreButton;
		
		JSON.J.dOnQuestComplete -= Completed;
		JSON.J.dOnQuestFailed -= Failed;
		JSON.J.dOnQuestNotComplete -= Failed;
	}//OnDisable
	
	public void Success(string name){
		print ("name = " + name);
		print ("quest_id = " + GLOBAL.CurrentQuest.quest_id);
		
		if(HoldsId(name, GLOBAL.CurrentQuest.quest_id) || HoldsId(name, GLOBAL.CurrentQuest.target_id)){
			TargetFound.TF.FoundTarget();
			
			if(GLOBAL.CurrentQuest.type == "Scan3D") Load3DScene();
			
			JSON.J.CompleteQuest();
		}
	}//Success
	
	// The id as a whole number in the name: quest "1" is not found in "Target_12".
	bool HoldsId(string name, string id){
		// Regex.Escape makes id match literally, and the lookarounds reject a digit on either
		// side, so id "12" matches "Target_12" but not "Target_123".
		return System.Text.RegularExpressions.Regex.IsMatch(name, "(?<![0-9])" + System.Text.RegularExpressions.Regex.Escape(id) + "(?![0-9])");
	}//HoldsId
	
	public void Completed(){
		if(GLOBAL.CurrentQuest.type == "Scan"){
			// Only plain Scan quests show a window here. Empty lore gives the Success window;
			// otherwise the Message window shows the lore fitted to width 8.5.
			if(GLOBAL.CurrentQuest.completion_lore == string.Empty){
				Windows.W.OpenWindow("Success");
			}//if
			
			if(GLOBAL.CurrentQuest.completion_lore != string.Empty){
				Windows.W.OpenWindow("Message");
				tmMessage.text = GLOBAL.CurrentQuest.completion_lore;
				tsDescription = new TextSize(tmMessage);
				tsDescription.FitToWidth(8.5f);
			}//if
		}//if
	}//Completed
	
	public void Failed(){
		print ("Failed to complete quest");
	}//Failed
	
	
	public void Load3DScene(){
		print ("bLoaded = " + bLoaded);
		
		// bLoaded is never cleared here, so the additive scene named "Scene" plus target_id loads
		// only once per component.
		if(bLoaded) return;
		bLoaded = true;
		
		print ("target_id = " + GLOBAL.CurrentQuest.target_id);
		
		Application.LoadLevelAdditive("Scene" + GLOBAL.CurrentQuest.target_id);
		
		LoreButton();
	}//Load3DScene
	
	void LoreButton(){
		goLoreButton.SetActive (true);
		goLoreWindow.SetActive (false);
	}//LoreButton
	
	void LoreWindow(){
		goLoreWindow.SetActive (true);
		goLoreButton.SetActive (false);
	}//LoreWindow
	
}//ScanResults_Scan

using UnityEngine;

public class WebsiteQuest : SpawnedQuest {
	public GameObject goLoadingBar;
	/// <summary>
	/// Set once the URL is opened and cleared on completion. Only while it is set does regaining
	/// focus switch to Verify.
	/// </summary>
	bool bWentToWebsite;
	// Use this for initialization
	void OnEnable () {
		closeButton.dButtonUp += new Button3D.DButtonUp (Close);
		startButton.dButtonUp += new Button3D.DButtonUp (WebsiteButtonUp);
		verifyButton.dButtonUp += new Button3D.DButtonUp (VerifyButtonUp);
		
		JSON.J.dOnQuestComplete += new JSON.DJSONParsed(Completed);
		JSON.J.dOnQuestFailed += new JSON.DJSONParsed(NotCompleted);
		JSON.J.dOnQuestNotComplete += new JSON.DJSONParsed(NotCompleted);
	}
	void OnDisable () {
		closeButton.dButtonUp -= new Button3D.DButtonUp (Close);
		startButton.dButtonUp -= new Button3D.DButtonUp (WebsiteButtonUp);
		verifyButton.dButtonUp -= new Button3D.DButtonUp (VerifyButtonUp);
		
		JSON.J.dOnQuestComplete -= new JSON.DJSONParsed(Completed);
		JSON.J.dOnQuestFailed -= new JSON.DJSONParsed(NotCompleted);
		JSON.J.dOnQuestNotComplete -= new JSON.DJSONParsed(NotCompleted);
	}
	void OnApplicationFocus(bool focus){
		// Verify, when they come back after they have gone to the website
		if(focus && bWentToWebsite) VerifyState();
	}
	// Use this for initialization
	void Start () {
		// Show the Start state
		StartState ();
	}
	#region Website
	void WebsiteButtonUp(){
		print ("Go to Website");
		// Change State to Verify
		VerifyState ();
		// The flag is set after the state switch, so focus returning later lands on Verify.
		bWentToWebsite = true;
		Application.OpenURL(GLOBAL.CurrentQuest.url);
	}
	void VerifyButtonUp(){
		// Verify the current quest
		JSON.J.CompleteQuest();
		// Show the loading bar
		goLoadingBar.SetActive(true);
	}
	#endregion
	#region Completed
	void Completed(){
		// Go to Completed state
		CompletedState();
		bWentToWebsite = false;
		// Hide the loading bar
		goLoadingBar.SetActive(false);
	}

	void NotCompleted(){
		print ("Not Complete");
		// Hide the loading bar
		goLoadingBar.SetActive(false);
	}
	#endregion

}

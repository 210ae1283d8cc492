/*
 * A YouTube quest panel that opens in the start state. The start button opens Google OAuth in the
 * browser, sets bWentToAuthenticate and switches to verify; regaining focus while that flag is set
 * shows verify again. Verify calls JSON.J.CompleteQuest and shows a loading bar. The complete
 * event shows the completed state and clears the flag, while failed or not-complete only hide the
 * bar.
 */
using UnityEngine;

public class YouTubeQuest : SpawnedQuest {
	private TouchScreenKeyboard keyboard;
	public TextMesh tmLoginName;
	private bool bReadyCheck;
	public GameObject goLoadingBar;
	bool bWentToAuthenticate;
	public string testResponse;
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
		print ("OnApplicationFocus()");
		// Verify, when they come back after they have gone to follow
		if(focus && bWentToAuthenticate) VerifyState ();
	}
	// Use this for initialization
	void Start () {
		StartState ();
	}

	#region Website
	void WebsiteButtonUp(){
		print ("Google Authenticate");
		// The state parameter joins JSON.J.udid and the quest id with an underscore, so udid abc
		// and quest 12 give abc_12. The offline access type asks Google for a refresh token along
		// with the code.
		string url = "https://accounts.google.com/o/oauth2/auth?client_id=YOUR_GOOGLE_CLIENT_ID.apps.googleusercontent.com&redirect_uri=https%3A%2F%2Fquests.example%2FYouTubeCheck&scope=https://www.googleapis.com/auth/youtube.readonly&state="+(JSON.J.udid)+"_"+GLOBAL.CurrentQuest.quest_id+"&response_type=code&access_type=offline";
		Application.OpenURL(url);
		bWentToAuthenticate = true;
		VerifyState ();
	}
	void VerifyButtonUp(){
		print ("Verify Button Up()");

		JSON.J.CompleteQuest();

		goLoadingBar.SetActive(true);
	}
	#endregion
	#region Completed
	void Completed(){
		// Go to Completed state
		CompletedState();	
		// Clearing the flag stops later focus events from pulling the finished panel back to
		// verify.
		bWentToAuthenticate = false;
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

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Twitch follow quest. The user types a login name, opens the channel page, then verifies the
/// follow through the Twitch API. A confirmed follow is reported to the server with CompleteQuest.
/// </summary>
public class TwitchQuest : SpawnedQuest {
	private TouchScreenKeyboard keyboard;
	public TextMesh tmLoginName;
	private bool bReadyCheck;
	public Button3D loginAsNewButton;
	public GameObject goTypeInUserName;
	public GameObject goNotFollowing;
	public GameObject goLoadingBar;

	public string testResponse;
	// Use this for initialization
	void OnEnable () {
		closeButton.dButtonUp += new Button3D.DButtonUp (Close);
		loginButton.dButtonUp += new Button3D.DButtonUp (InputUserName);
		loginAsNewButton.dButtonUp += new Button3D.DButtonUp (InputUserName);
		startButton.dButtonUp += new Button3D.DButtonUp (WebsiteButtonUp);
		verifyButton.dButtonUp += new Button3D.DButtonUp (VerifyButtonUp);

		// Raw JSON replies drive the follow check. The quest events drive the server's verdict.
		JSON.J.dOnJSONComplete += new JSON.JSONResponse(JsonResponse);
		JSON.J.dOnJSONError += new JSON.JSONResponse(JsonError);
		JSON.J.dOnQuestComplete += new JSON.DJSONParsed(Completed);
		JSON.J.dOnQuestFailed += new JSON.DJSONParsed(NotCompleted);
		JSON.J.dOnQuestNotComplete += new JSON.DJSONParsed(NotCompleted);
	}
	void OnDisable () {
		closeButton.dButtonUp -= new Button3D.DButtonUp (Close);
		loginButton.dButtonUp -= new Button3D.DButtonUp (InputUserName);
		loginAsNewButton.dButtonUp -= new Button3D.DButtonUp (InputUserName);
		startButton.dButtonUp -= new Button3D.DButtonUp (WebsiteButtonUp);
		verifyButton.dButtonUp -= new Button3D.DButtonUp (VerifyButtonUp);

		JSON.J.dOnJSONComplete -= new JSON.JSONResponse(JsonResponse);
		JSON.J.dOnJSONError -= new JSON.JSONResponse(JsonError);
		JSON.J.dOnQuestComplete -= new JSON.DJSONParsed(Completed);
		JSON.J.dOnQuestFailed -= new JSON.DJSONParsed(NotCompleted);
		JSON.J.dOnQuestNotComplete -= new JSON.DJSONParsed(NotCompleted);
	}
	/// <summary>
	/// This runs on both pause and resume. With a stored name it always switches to Verify.
	/// </summary>
	void OnApplicationPause(bool bPaused){
		print ("OnApplicationPause()");
		// Verify, after they have gone to follow. 
		// AND They have a name
		if(GLOBAL.TwitchLoginName != string.Empty)
		{
			VerifyState();
		}
	}
	// Use this for initialization
	void Start () {
		// If we don't have a login name, start at LoginState()
		if(GLOBAL.TwitchLoginName == string.Empty)
		{
			LoginState();
		}
		// if we do have a login name, we already entered it at least once, 
		// so there's no need to show keyboard for input again
		if(GLOBAL.TwitchLoginName != string.Empty)
		{
			StartState();
			tmLoginName.text = GLOBAL.TwitchLoginName;
		}
	}
	#region Website

	void WebsiteButtonUp(){
		print ("Go to Website");
		// Follow
		Application.OpenURL(GLOBAL.CurrentQuest.url);
		// Hide text
		goNotFollowing.SetActive(false);
	}
	

	void VerifyButtonUp(){
		// Check current quest
		JSON.J.StartJson("https://api.twitch.tv/kraken/users/" + GLOBAL.TwitchLoginName + "/follows/channels/" + GLOBAL.CurrentQuest.type_extra);
		// Show the loading bar
		goLoadingBar.SetActive(true);
	}
	#endregion
	#region JSON Callbacks
	void JsonError(string error){
		print ("Json Error = " + error);
		// Show the not following text
		print ("Not Following");
		goNotFollowing.SetActive(true);
		// Show the start state
		StartState();
	}

	// Callback for the Json response
	void JsonResponse(string response){
		print ("Json Response = " + response);
		// Missing keys read as null through IDictionary, so each "is string" test is false when
		// its key is absent.
		IDictionary dictResponse = (IDictionary)MiniJSON.Json.Deserialize(response);
		
		if(dictResponse["created_at"] is string) {
			print ("Following!!!");
			// The state is not changed here. It changes once the server answers through the quest
			// events.
			JSON.J.CompleteQuest();
		}
		if(dictResponse["error"] is string)
		{
			print ("Not Following");
			goNotFollowing.SetActive(true);
			// Show the start state
			StartState();
		}
	}
	#endregion
	
	#region Callbacks from Server
	void Completed(){
		CompletedState();
		goLoadingBar.SetActive(false);
	}

	void NotCompleted(){
		print ("Not Complete");
		// Hide the loading bar
		goLoadingBar.SetActive(false);
	}

	#endregion


	#region KeyBoard Input
	void InputUserName(){
		// bReadyCheck is cleared so Update runs ReadyCheck again once the keyboard closes.
		bReadyCheck = false;
		// The keyboard opens prefilled with the current name.
		keyboard = TouchScreenKeyboard.Open(GLOBAL.TwitchLoginName);
		goTypeInUserName.SetActive(true);
		tmDescription.gameObject.SetActive(false);
		goNotFollowing.SetActive(false);
	}

	void ReadyCheck(){
		print ("ReadyCheck()");
		bReadyCheck = true;
		// if UserName IS NOT EMPTY - Go to start state.
		if(GLOBAL.TwitchLoginName != string.Empty){
			StartState();
		}
		// if UserName IS EMPTY - LoginState
		if(GLOBAL.TwitchLoginName == string.Empty){
			LoginState();
		}
		// Set text
		tmLoginName.text = "" + GLOBAL.TwitchLoginName;
	}
	void KeyboardOff(){
		goTypeInUserName.SetActive(false);
		tmDescription.gameObject.SetActive(true);
	}

	/// <summary>
	/// While the keyboard is open, each frame copies its text into the name and reruns ReadyCheck.
	/// This flips between Login and Start as the name empties or fills.
	/// </summary>
	void Update(){
		if(keyboard != null){
			if(keyboard.active){
				GLOBAL.TwitchLoginName = keyboard.text;
				tmLoginName.text = GLOBAL.TwitchLoginName;
				ReadyCheck();
			}
			if(keyboard.active == false){
				// The activeSelf check keeps KeyboardOff to once per close.
				if(goTypeInUserName.activeSelf) KeyboardOff();
				// Catch Fall through if username is empty, then Go to Login.
				if(bReadyCheck == false)
				{
					ReadyCheck();
				}
			}
		}
	}
	#endregion
}

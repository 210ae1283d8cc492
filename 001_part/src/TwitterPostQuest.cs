/*
 * A Twitter post quest panel. Start initialises the Android Twitter plugin and shows login or
 * start by login status. Login opens the plugin's dialog, and start asks myTwitter to post an
 * update and shows a loading bar. JSON.J's complete event hides the bar and shows the completed
 * state, while failed and not-complete only hide it.
 */
using UnityEngine;

public class TwitterPostQuest : SpawnedQuest {
	public MyTwitter myTwitter;
	public GameObject goLoadingBar;
	// Use this for initialization
	void OnEnable () {
		closeButton.dButtonUp += new Button3D.DButtonUp (Close);
		loginButton.dButtonUp += new Button3D.DButtonUp (LoginButtonUp);
		startButton.dButtonUp += new Button3D.DButtonUp (PostButtonUp);
		
		JSON.J.dOnQuestComplete += new JSON.DJSONParsed(Completed);
		JSON.J.dOnQuestFailed += new JSON.DJSONParsed(NotCompleted);
		JSON.J.dOnQuestNotComplete += new JSON.DJSONParsed(NotCompleted);
	}
	void OnDisable () {
		closeButton.dButtonUp -= new Button3D.DButtonUp (Close);
		loginButton.dButtonUp -= new Button3D.DButtonUp (LoginButtonUp);
		startButton.dButtonUp -= new Button3D.DButtonUp (PostButtonUp);

		JSON.J.dOnQuestComplete -= new JSON.DJSONParsed(Completed);
		JSON.J.dOnQuestFailed -= new JSON.DJSONParsed(NotCompleted);
		JSON.J.dOnQuestNotComplete -= new JSON.DJSONParsed(NotCompleted);
	}
	// Use this for initialization
	void Start () {
		// Initialize the twitter plugin
		TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET","twitterplugin");
		// State check
		StateCheck ();
	}
	public void StateCheck(){
		
		print ("StateCheck()");
		print ("logged in = " +TwitterAndroid.isLoggedIn());
		
		// The state is chosen only in Start, so logging in through the dialog does not by itself
		// move the panel to the start state.
		bool bLoggedIn = TwitterAndroid.isLoggedIn();
		
		// Not logged IN
		if (bLoggedIn == false)
		{
			LoginState ();
		}
		
		// Logged IN
		else if (bLoggedIn == true)
		{
			StartState ();
		}		
	}
	#region Login
	void LoginButtonUp(){
		TwitterAndroid.showLoginDialog(false);
	}
	#endregion
	#region Website
	void PostButtonUp(){
		print ("PostButtonUp");
		// There is no verify step here; the panel leaves the loading state only through JSON.J's
		// quest events.
		myTwitter.postUpdate();

		// Show the loading bar
		goLoadingBar.SetActive(true);
	}
	#endregion
	#region Completed
	void Completed(){
		// Hide the loading bar
		goLoadingBar.SetActive(false);
		// Go to Completed state
		CompletedState();
	}
	
	void NotCompleted(){
		// Hide the loading bar
		goLoadingBar.SetActive(false);
		print ("Not Complete");
	}
	#endregion
}

/*
 * Routes taps on a social quest button to an action chosen by the mission window's current quest
 * type, and hands the login, website and quest-reporting work to the SOCIAL singleton. A website
 * quest takes two taps: the first opens the website and sets bBeenToWebsite, and the next tap
 * checks the quest and clears the flag. Closing the window also clears the flag. A Twitter post
 * quest goes straight to FinishPost. LoadingState and Verify switch the button's visible parts,
 * and disabling the component returns it to its normal, tappable look.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class SOCIALButton : MonoBehaviour {
	
	/// <summary>
	/// Singleton reference set in Awake; if several instances exist, the last one to wake wins.
	/// </summary>
	public static SOCIALButton	SB;
	public MissionWindow			AMW;
	public Button3D				DebugButton;
	public Button3D				CloseWindowButton;
	public TextMesh				tmDebugText;
	public Collider				coButtonCollider;
	public Renderer				reButtonText;
	Renderer						reTryAgain;
	public Renderer[]				reButton;
	public GameObject				goVerifyButton;
	public bool					bRefresh = false;
	
	public Texture[]				txButton;
	
	public bool bGetFollowing = false;
	public bool bCheckFollowing = false;
	public string sFollowingID;
	public bool	bHaveID_STR = false;
	public string	twitter_str_id;
	public string[]	post = null;
	public bool bBeenToWebsite = false;
	
	void Awake(){
		SB 							= this;
		// Subscribed once in Awake, so closing the window always resets the website step.
		CloseWindowButton.dButtonUp 	+= CloseWindow;
	}
	
	void CloseWindow(){
		this.bBeenToWebsite = false;
	}
	
	void OnEnable(){
	}
	
	void OnApplicationFocus( bool focus  ) {
		print("SOCIALButton OnApplicationFocus()");
		if( focus ) {
		}
	}
	
	void OnDisable() {
		this.Verify(false);
		this.LoadingState(false);
	}
	
	
	void ButtonDownEvent(){
		// txButton[1] is the pressed look and txButton[0] the released look, so the array needs at
		// least two textures.
		goVerifyButton.renderer.material.mainTexture = txButton[1];
	}
	void ButtonUpEvent(){
		goVerifyButton.renderer.material.mainTexture = txButton[0];
		
			 Debug.Log("Social Button Up" );
		 
			QuestType QT = AMW.QT;
			// CheckAction reads AMW.QT again itself to pick the action.
			this.CheckAction();
		
	}
	
	
	void postUpdate( string update ) {
Debug.Log("PostUpdate() = " + update);
		var parameters = new Dictionary<string, string>();
		parameters.Add("status",update);
		
	}
	
	
	void FinishPost(){
		 Debug.Log("FinishPost()" );
		 Debug.Log("SEND TWITTER QUEST");
		    
		            
		SOCIAL.S.TWQuest();
	}
	
	public void GetID(){
		 Debug.Log("GetId()" );
		 this.LoadingState(true);
		
		var parameters = new Dictionary<string, string>();
		
		
	}
	
	void Update () {
		
		
	}
	
	
	void GetFollowing(){
	
		 Debug.Log("GetFollowing()" );
		var parameters = new Dictionary<string, string>();
		
		// The stored twitter_str_id is passed as the user_id parameter, and bCheckFollowing marks
		// that a following check has begun.
		parameters.Add("user_id", this.twitter_str_id);
		parameters.Add("count","5000");
		
		this.bCheckFollowing = true;
		
	}
	
	void CheckFollowing(){
		 Debug.Log("CheckFollowing()" );
	}
	
	public void DoubleCheck(){
		 print("DoubleCheck()");
		
			// GetFollowing is invoked by name after 2 seconds, so renaming that method would break
			// this call without a compile error.
			this.Invoke("GetFollowing",2f);
	}
	
	public void CheckAction(){
		 Debug.Log("CheckAction()" );
		
		 QuestType QT = AMW.QT;
		// Quest types other than Website and TwitterPost make the tap do nothing.
		switch (QT) {
			case QuestType.Website:
				if (this.bBeenToWebsite) {
					CheckQuest();
				} else {
					GoToWebsite();
				}
				break;
			case QuestType.TwitterPost:
				FinishPost();
				break;
		}
		}
	
	void FacebookInit(){
		 Debug.Log("FacebookInit()" );
		// The Facebook quest flag is set before the login starts.
		SOCIAL.S.bFacebookQuest	= true;
		SOCIAL.S.LogInWithPermisions();
	}
	
	void GoToWebsite(){
		 Debug.Log("GoToWebsite()" );
		
		
		// The flag is set before leaving so that the next tap checks the quest instead of opening
		// the website again.
		this.bBeenToWebsite = true;
		SOCIAL.S.GoToWebsite();
	}
	
	void CheckQuest(){
		 Debug.Log("CheckQuest()" );
		
		// Clearing the flag first means a later tap starts the website step over.
		this.bBeenToWebsite = false;
		SOCIAL.S.bFacebookQuest	= true;
		SOCIAL.S.sessionOpenedEvent();
	}
	
	void Verify(bool onoff){
		// Verify(true) hides the label and three button renderers and shows the verify button;
		// reButton must hold at least three renderers.
		this.reButtonText.enabled				= !onoff;
		this.reButton[0].enabled				= !onoff;
		this.reButton[1].enabled				= !onoff;
		this.reButton[2].enabled				= !onoff;
		this.goVerifyButton.SetActive( onoff );
	}
	
	public void LoadingState(bool onoff){
		// LoadingState(true) shows the loading spheres and disables the collider so the button
		// can't be tapped again while waiting. Unlike Verify, it leaves goVerifyButton alone.
		SOCIAL.S.goLoadingSpheres.SetActive(onoff);
		this.coButtonCollider.enabled 			= !onoff;
		this.reButtonText.enabled				= !onoff;
		this.reButton[0].enabled				= !onoff;
		this.reButton[1].enabled				= !onoff;
		this.reButton[2].enabled				= !onoff;
	}
	
}

/*
 * Decides what a scan-button tap does from the quest line, quest number and lock state held in
 * GLOBAL. An unlocked quest (lock 0) opens the AR camera scene. Lock state 2 opens that quest's
 * result scene in the first Live line, or plays a movie in the second. Quest 51 and unlisted quest
 * lines do nothing. The movie runs through a chain of Invokes: a black screen appears and input is
 * turned off, one second later the movie plays in landscape, two seconds after that the screen
 * goes back to portrait, and one more second later the UI returns.
 */
using UnityEngine;

public class ScanButton : MonoBehaviour {
	
	public bool 	bFlipOrientation = false;
	public GameObject goLoading;
	public float 	startTime = 0f;
	public float 	endTime = 0f;
	public GameObject goBlackScreen;
	public Camera UICamera;

	public bool bLoading = false;
	public AsyncOperation async;
	
	
	// The Button3D on this object sends ButtonUpEvent when the button is tapped.
	void ButtonUpEvent () {
		ActionCheck();
	}
	
	public void ActionCheck () {
		print("ActionCheck()");
		// Checks current quest.
		
		int iQuestNumber = GLOBAL.IQuestNumber;
		
		print(iQuestNumber);
		
		// int.Parse throws if locked is not an integer string; lock values other than 0 and 2 lead
		// to no action.
		int lockState = int.Parse(GLOBAL.CurrentQuest.locked);
		
		print(lockState);
		
		string sQuestLine = GLOBAL.SQuestLine;
		
		print(sQuestLine);
		
		// do this on specific levels
		switch(sQuestLine){ 

			case "QUAMEVIKLive_Q1_":
				if(iQuestNumber != 51){	//non webquests
					if(lockState == 0){
							LoadScene ("3_ARCamera");
					}else if(lockState == 2){
							// Go directly to results screen
							LoadScene("Scene" + iQuestNumber); 		// iQuestNumber <- quest number
					}
				}
				break;
			
			case "QUAMEVIKLive_Q2_":
				if(iQuestNumber != 51){ 	//non webquests
					if(lockState == 0){
							LoadScene ("3_ARCamera");
					}else if(lockState == 2){
							// Go directly to movie
							this.PlayMovie();
					}
				}
				break;
				
			case "WebQuests_Q1_":
				if(iQuestNumber != 51){
					if(lockState == 0){
							LoadScene ("3_ARCamera");
					}
			}
				break;
				
			case "WebQuests_Q2_":
				if(iQuestNumber != 51){
					if(lockState == 0){
							LoadScene ("3_ARCamera");
					}
				}
				break;
			case "Phase2_Q1_":
				if(iQuestNumber != 51 && lockState == 0){
					LoadScene ("3_ARCamera");
				}
				break;
			case "Phase2_Q2_":
				if(iQuestNumber != 51 && lockState == 0){
					LoadScene ("3_ARCamera");
				}
				break;	
		}
	}

	
	void LoadScene (string scene) {
		
		print ("LOADSCENE()");
			goLoading.SetActive(true);
			// A request for Scene22 is redirected to Scene1.
			if(scene == "Scene22") scene = "Scene1";
		
			bLoading = true;
			
			 Application.LoadLevel(scene);

			
			// bLoading is true only while the LoadLevel call runs and is reset right after it.
			bLoading = false;
		
	}
	
	
	void PlayMovie() {
		print("PlayMovie()");
		
		this.goBlackScreen.SetActive(true);
		if(this.UICamera!= null){
			this.UICamera.enabled = false;
		}
		
		print("PlayMovie");
		E.e.InputToggle(false);
		
		// The one-second delay lets the black screen show before the orientation changes.
		this.Invoke("StartMovie",1f);
	}
	void StartMovie(){
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		this.bFlipOrientation = false;
		
		this.startTime = Time.realtimeSinceStartup;
		// Example: quest 24 gives 24 - 23 + 1 = 2, which plays "2_2.mp4".
		int movieNumber = GLOBAL.IQuestNumber - 23 + 1;
		
		print("PlayMovie = 2_" + (movieNumber) + ".mp4");
		Handheld.PlayFullScreenMovie("2_" + movieNumber + ".mp4", Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
		this.Invoke ("ResetOrientation",2f);
	}
	
	void ResetOrientation() {
		Screen.orientation = ScreenOrientation.Portrait;
		
		this.Invoke("RemoveScreenBlack",1f);
		
	}
	void RemoveScreenBlack(){

		this.goBlackScreen.SetActive(false);
		if(this.UICamera != null){
			this.UICamera.enabled = true;
		}
		// Restores the input that PlayMovie turned off.
		E.e.InputToggle(true);
		


	}
	
	void Update () {
		
		if(this.bLoading){
			print("Level progress = " + (this.async.progress * 100));
		}
	}
	
}

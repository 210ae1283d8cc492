/*
 * Plays a mission's cutscene video, driven by the load and play movie events it subscribes to
 * while enabled. Loading shows the quest's description, raises MissionComplete when the quest's
 * locked field parses to 2, and raises LoadedAnimation a frame later. Playing runs a timed Invoke
 * chain: cameras and input go off, one second later the screen turns landscape and the video
 * plays, two seconds later it returns to portrait, and one more second later cameras and input
 * come back.
 */
using UnityEngine;
using System.Collections;

public class MOVIE : MonoBehaviour {

	public TextMesh tmMovieDesc;
	public TextMesh tmMovieNumber;
	
	public int missionnum;
	public int movienum;
	public string[] sDescriptions;
	
	public bool bFlipOrientation;
	public GameObject goBlackScreen;
	
	public Camera UICamera;
	public Camera cARCamera;
	
	void MovieNum()
	{
		missionnum = GLOBAL.IQuestNumber;
		// Quest 23 maps to movie 1, quest 24 to movie 2, and so on; StartMovie builds the file
		// name from this, so quest 23 plays "2_1.mp4".
		movienum = missionnum -23+1;
		print(missionnum);
		print(movienum);
		tmMovieDesc.text=string.Empty+sDescriptions[missionnum];
		
		if (int.Parse(GLOBAL.CurrentQuest.locked) == 2) {
			print ("Complete Mission");
			E.e.EventCheck("MissionComplete");
		} 
		
		StartCoroutine (WaitOneFrame ());
	}
	
	IEnumerator WaitOneFrame() {
		yield return new WaitForSeconds(0);
		E.e.EventCheck ("LoadedAnimation");
	}
	
	void PlayMovie() {
			Debug.Log("PlayMovie()");
			UICamera.enabled = false;
			cARCamera.enabled = false;
			
			E.e.InputToggle(false);
		
		
		Invoke("StartMovie", 1.0f);
	}
	
	void StartMovie() {
		Debug.Log("StartMovie()");
		Screen.orientation = ScreenOrientation.Landscape;
		bFlipOrientation = false;
		
		Handheld.PlayFullScreenMovie("2_"+movienum+".mp4", Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit);
		
		Invoke("ResetOrientation", 2);
	}
	
	void ResetOrientation() {
		Debug.Log("ResetOrientation()");
		Screen.orientation = ScreenOrientation.Portrait;
		
		Invoke("RemoveScreenBlack", 1.0f);
		
	}
	
	void RemoveScreenBlack() {
		Debug.Log("RemoveScreenBlack()");
		
		cARCamera.enabled = true;
		UICamera.enabled = true;
		
		E.e.InputToggle(true);

	}
	
	void OnEnable() {
		E.OnLoadMovieEvent += new E.LoadMovieEvent(OnLoadMovieEvent);
		E.OnPlayMovieEvent += new E.PlayMovieEvent(OnPlayMovieEvent);
	}
	
	void OnDisable() {
		E.OnLoadMovieEvent -= new E.LoadMovieEvent(OnLoadMovieEvent);
		E.OnPlayMovieEvent -= new E.PlayMovieEvent(OnPlayMovieEvent);
	}
	
	void OnLoadMovieEvent() {
		MovieNum();
	}
	
	void OnPlayMovieEvent() {
		PlayMovie();
	}
}

/*
 * Drives a test-connection button. A tap shows the loading spheres, disables the button and asks
 * JSON to test the connection, and InternetConnection receives the result. A failure restores the
 * button and shows try-again; a success reloads the current level, but only when this button
 * started the test.
 */
using UnityEngine;

public class TestConnection : MonoBehaviour {

	public static TestConnection TC;
	
	public GameObject 	goLoadingSpheres;
	public TextMesh 	tmButtonText;
	public Collider 	coButton;
	
	public GameObject	goTryAgain;
	
	public bool			bTestedConnection;
	
	void Start () {
		TC = this;
	}
	
	void ButtonUpEvent () {
		print("ButtonUpEvent()");
		LoadingState(true);
		goTryAgain.SetActive(false);
		JSON.J.ConnectionTest();
		bTestedConnection			= true;
	}
	
	void LoadingState(bool onoff)
	{
		print("LoadingState()");
		
		goLoadingSpheres.SetActive(onoff);
		// The collider is off while checking, so repeated taps can't start more tests.
		coButton.enabled 		= !onoff;
		
		switch(onoff){
			case false:
				tmButtonText.text = "Test Connection";
			break;
			case true:
				tmButtonText.text = "Checking...";
			break;
		}
	}
	
	public void InternetConnection(bool connection)
	{
		print("InternetConnection() " + connection);
		LoadingState(false);
		
		switch(connection){
			case false:
				print("Try Again");
				goTryAgain.SetActive(true);
			break;
			case true:
				print("We Have Internet");
				
				if (bTestedConnection == true){
					print("Connection Tested");
					bTestedConnection 		= false;
				
					E.e.EventCheck("CloseWindow");
					Application.LoadLevel(Application.loadedLevelName);
				}
			break;
		}
	}
}

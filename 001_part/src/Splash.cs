/*
 * Moves the player from the splash scenes to the main menu. A click or touch is accepted after
 * half a second, or the scene advances after 2.5 seconds when bAutoLoadScene is set. Opening
 * _PreGame sets GLOBAL.WelcomeScreen to 1, so a later splash goes straight to 0_MainMenu.
 */
using UnityEngine;

public class Splash : MonoBehaviour {

	public bool bCanTouch;
	public bool bAutoLoadScene;
	public GameObject goLoading;
	public bool bLoading;


	// Use this for initialization
	void Start () {
		print("Splash Start");
		Invoke("StartTouch", 0.5f);
		if (bAutoLoadScene) Invoke("GoToScene", 2.5f);
	}

	void StartTouch () {
		bCanTouch = true;
	}

	void OnEnable () {
		if (Application.loadedLevelName == "_PreGame") {
			GLOBAL.WelcomeScreen= 1;
		}
	}

	// Update is called once per frame
	void Update () {
		if (bCanTouch) {
			if (Input.GetMouseButtonDown(0) && bLoading==false) {
				// Setting bLoading stops a click and a touch, or later frames, from starting a
				// second load.
				bLoading =true;
				GoToScene();	
			} //end touch down
			
			if (Input.touchCount > 0 && bLoading==false) {
				bLoading =true;
				GoToScene();	
			} //end touch down
		}
	}

	void GoToScene () {
		if (Application.loadedLevelName == "_Splash") {
			if (GLOBAL.WelcomeScreen == 0) {
				if (goLoading != null) goLoading.SetActive (true);
				Application.LoadLevel ("_PreGame");
			} if (GLOBAL.WelcomeScreen == 1) {
				if (goLoading != null) goLoading.SetActive (true);
				Application.LoadLevel ("0_MainMenu");
			}
		} if (Application.loadedLevelName == "_PreGame") {
			if (goLoading != null) goLoading.SetActive (true);
			Application.LoadLevel ("0_MainMenu");
		}

	}

}

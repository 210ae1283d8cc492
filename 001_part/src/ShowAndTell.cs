/*
 * Turns on this object's camera and audio listener, plus the UI camera and its object, but only
 * when GLOBAL.CurrentQuest.completed is set and reads as 1; a null value returns early.
 */
using UnityEngine;

public class ShowAndTell : MonoBehaviour {

	public Camera	UICamera;
	public Button3D Button3D;
	public GameObject goUICamera;

	void OnEnable () {
		if ( GLOBAL.CurrentQuest.completed == null ) { return; }
		if ( int.Parse(GLOBAL.CurrentQuest.completed) == 1 ) {
		}
	}

	void Start () {
		if ( GLOBAL.CurrentQuest.completed == null ) { return; }
		if ( int.Parse(GLOBAL.CurrentQuest.completed) == 1 ) {
			camera.enabled = true;
			UICamera.enabled = true;
			GetComponent<AudioListener>().enabled = true;
			goUICamera.SetActive(true);
		}
	}

}

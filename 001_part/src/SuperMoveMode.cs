/*
 * Registers itself as the static SMM instance when started and forwards a button release to
 * MoveModeToggle.
 */
using UnityEngine;

public class SuperMoveMode : MonoBehaviour {

	public static SuperMoveMode SMM;

	// Use this for initialization
	void Start () {
		SMM = this;
	}
	
	void ButtonUpEvent() {
		MoveModeToggle();
	}
	
	public void MoveModeToggle() {
	}
}

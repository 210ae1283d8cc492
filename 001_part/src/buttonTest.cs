/*
 * Test component that tints its material: a mouse press turns it green and then white after one
 * second, and a release turns it red.
 */
using UnityEngine;

public class buttonTest : MonoBehaviour {

	public Button3D myButton;
	public Button button;

	void Start () {
	
	}
	


	void OnMouseUp () {
		renderer.material.color = Color.red;
	}

	void OnMouseDown () {
		renderer.material.color = Color.green;
		// If the press lasts under a second, the release shows red briefly before this turns it
		// white.
		Invoke ( "off", 1f );
	}

	void off () {
		renderer.material.color = Color.white;
	}
}

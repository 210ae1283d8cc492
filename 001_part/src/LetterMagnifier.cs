/*
 * Shows an enlarged copy of a tapped letter: tap-down moves this object to the tap position, shows
 * the magnifier and sets its text, and tap-up hides it.
 */
using UnityEngine;

public class LetterMagnifier : MonoBehaviour {
	public static LetterMagnifier LM;

	public GameObject goLetterMagnifier;
	public TextMesh 	tmLetter;


	private void Awake(){
		LM = this;
	}


	void OnEnable(){
		E.OnTapDownLetterEvent += TapDown;
		E.OnTapUpLetterEvent += TapUp;
	}
	void OnDisable(){
		E.OnTapDownLetterEvent -= TapDown;
		E.OnTapUpLetterEvent -= TapUp;
	}

	void TapDown(Vector3 v3, string letter){
		transform.position = v3;
		goLetterMagnifier.SetActive(true);
		tmLetter.text = letter;
	}

	public void TapUp(){
		goLetterMagnifier.SetActive(false);
	}
}

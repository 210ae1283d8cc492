/*
 * Shows four arrows around the selected cell of the match-three board and hides any arrow that
 * would point off the board. The arrows animate only while move mode is on. Awake stores the
 * starting position so that Reset can put the cross back there.
 */
using UnityEngine;

public class SelectionCross : MonoBehaviour {

	public static SelectionCross SC;
	
	public GameObject goUp;
	public GameObject goDown;
	public GameObject goLeft;
	public GameObject goRight;
	
	Vector3 v3InitialPos;
	
	void Awake() {
		SC = this;
		v3InitialPos = this.transform.position;
	}
		
	public void Reset(){
		this.transform.position = this.v3InitialPos;
	}
	
	public void DisplayCheck(Vector2 v2) {
		this.goUp.SetActive(true);
		this.goDown.SetActive(true);
		this.goLeft.SetActive(true);
		this.goRight.SetActive(true);
		// x is checked against iRows-1 and y against iColumns-1. Because y of 0 hides the up
		// arrow, y grows downward. Example: with 8 rows, x = 7 hides the right arrow.
		if(v2.x == 0) {
			this.goLeft.SetActive(false);
		}
		if(v2.x == MATCHTHREE.M3.iRows-1) {
			this.goRight.SetActive(false);
		}
		if(v2.y == 0) {
			this.goUp.SetActive(false);
		}
		if(v2.y == MATCHTHREE.M3.iColumns-1) {
			this.goDown.SetActive(false);
		}	
		// Move mode on starts the arrow animation; off freezes it.
		switch(RULES_MATCHTHREE.RM3.bMoveMode){
		case false:
			StopAnimation();
			break;
		case true:
			StartAnimation();
			break;
		}
	}
	
	
	public void StartAnimation() {
		// Each arrow needs an Animation component with a clip named MoveModeArrow.
		this.goUp.GetComponent<Animation>().Play("MoveModeArrow");
		this.goUp.GetComponent<Animation>().animation["MoveModeArrow"].speed = 1;
		this.goDown.GetComponent<Animation>().Play("MoveModeArrow");
		this.goDown.GetComponent<Animation>().animation["MoveModeArrow"].speed = 1;
		this.goLeft.GetComponent<Animation>().Play("MoveModeArrow");
		this.goLeft.GetComponent<Animation>().animation["MoveModeArrow"].speed = 1;
		this.goRight.GetComponent<Animation>().Play("MoveModeArrow");
		this.goRight.GetComponent<Animation>().animation["MoveModeArrow"].speed = 1;
	}
	
	public void StopAnimation() {
		// Setting time and speed to 0 freezes each arrow on its first frame. StartAnimation sets
		// speed back to 1 when it plays again.
		this.goUp.GetComponent<Animation>().animation["MoveModeArrow"].time = 0;
		this.goUp.GetComponent<Animation>().animation["MoveModeArrow"].speed = 0;
		this.goDown.GetComponent<Animation>().animation["MoveModeArrow"].time = 0;
		this.goDown.GetComponent<Animation>().animation["MoveModeArrow"].speed = 0;
		this.goLeft.GetComponent<Animation>().animation["MoveModeArrow"].time = 0;
		this.goLeft.GetComponent<Animation>().animation["MoveModeArrow"].speed = 0;
		this.goRight.GetComponent<Animation>().animation["MoveModeArrow"].time = 0;
		this.goRight.GetComponent<Animation>().animation["MoveModeArrow"].speed = 0;
	}
}

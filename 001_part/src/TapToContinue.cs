/*
 * Waits for a full tap, a press and then a release, then turns input back on through E and hides
 * this object.
 */
using UnityEngine;

public class TapToContinue : MonoBehaviour {
	
	public bool bTapDown;
	
	void Update () {
		
		if(Input.GetMouseButtonDown(0)){
			print("MouseButtonDown");
			bTapDown = true;
		}
		
		if(bTapDown == true && Input.GetMouseButtonUp(0)){
			print("MouseButtonUp");
			bTapDown = false;
			
			E.e.InputToggle(true);
			gameObject.SetActive(false);
		}
	}
}

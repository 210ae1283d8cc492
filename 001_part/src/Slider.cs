/*
 * Turns a dragged 3D handle into a value from 0 at trLeft to 1 at trRight. A press on the handle
 * starts a drag. Each frame while held, the handle follows the pointer's x and is clamped to the
 * track, and releasing ends the drag.
 */
using UnityEngine;

public class Slider : MonoBehaviour {
	public Button3D	myButton;
	public bool		bButtonDown;
	
	public delegate	void	DSliderValueChanged(float value);
	public			DSliderValueChanged dSliderValueChanged;
	
	public float fSliderValue;
	
	public Transform	trLeft,trRight;
	
	// Use this for initialization
	void Start () {
		myButton.dButtonDown += ButtonDown;
		myButton.dButtonUp += ButtonUp;
		
		fSliderValue = GetSliderValue();
	}//Start
	
	void ButtonDown(){
		if(myButton.bTouchingMe) bButtonDown = true;
	}//ButtonDown
	
	void ButtonUp(){
		bButtonDown = false;
	}//ButtonUp
	
	// Update is called once per frame
	void Update () {
		
		if(bButtonDown == true){
			if(Input.GetMouseButton(0)){
					fSliderValue = GetSliderValue();
					
					if(fSliderValue <= 1f && fSliderValue >= 0f){
						float	moveToX = Camera.main.ScreenPointToRay(Input.mousePosition).GetPoint(10f).x;
						
						transform.position = new Vector3(moveToX,transform.position.y,transform.position.z);
	
					}//if
				
			}//if
			
			if(transform.position.x < trLeft.position.x) transform.SetPosition("x",trLeft.position.x);
			if(transform.position.x > trRight.position.x) transform.SetPosition("x",trRight.position.x);
		}//if
		
		if(Input.GetMouseButtonUp(0) && bButtonDown){
			bButtonDown = false;
		}//if
		
	}//Update
	
	/// <summary>
	/// Uses unsigned distances: with a 4-unit track and the handle 1 unit from trLeft, the value is
	/// 0.25. Every call also raises dSliderValueChanged, including the calls Update makes on each
	/// frame of a drag.
	/// </summary>
	public float GetSliderValue(){
		float fTrackLength = Vector3.Distance(trLeft.position,trRight.position);
		float fHandleDistance = Vector3.Distance(trLeft.position,transform.position);
		
		float fValue = fHandleDistance / fTrackLength;
		
		if(dSliderValueChanged != null) dSliderValueChanged(fValue);
		return fValue;
	}//GetSliderValue
	
	public void SetSliderValue(float value){
		float fTrackLength = Vector3.Distance(trLeft.position,trRight.position);
		
		// This places the handle relative to its parent's local origin, not relative to trLeft.
		transform.SetLocalPosition("x",value * fTrackLength);
	}//SetSliderValue
	
}//Slider

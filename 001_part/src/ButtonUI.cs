/*
 * Acts as a button driven by overlap with a collider named MousePosition rather than by a raycast.
 * Trigger events keep bTouchingMe current, and a left-button release while touching calls MouseUp.
 */
using UnityEngine;

public class ButtonUI : MonoBehaviour 
{
	public delegate void DONMouse();
	public delegate void DONMouseValue(float f);
	public DONMouse dOnMouseUp;
	public DONMouse dOnMouseDown;
	public DONMouseValue dOnMouseUpValue;
	public DONMouseValue dOnMouseDownValue;
	public bool bSendValue;
	public float fValue;
	public bool bInput;
	
	private bool bMouseButtonDown;
	
	private bool bTouchingMe;
	
	void MouseUp()
	{
		print("mouse up + " + fValue + " input = " + bInput);
		// With bInput false the release is ignored, and the value delegate also needs bSendValue.
		if (bInput == false)
			return;
		if (dOnMouseUp != null)
		{
			dOnMouseUp();
		}
		if (bSendValue && dOnMouseUpValue != null)
		{
			dOnMouseUpValue(fValue);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "MousePosition")
		{
			bTouchingMe = true;
		}
	}
	void OnTriggerStay(Collider other)
	{
		if (other.name == "MousePosition")
		{
			bTouchingMe = true;
		}
	}
	void OnTriggerExit(Collider other)
	{
		if (other.name == "MousePosition")
		{
			bTouchingMe = false;
		}
	}
	
	void Update()
	{
		if (Input.GetMouseButton(0))
		{		
			bMouseButtonDown = true;
		}
		if (Input.GetMouseButtonUp(0) && bTouchingMe == true)
		{
			MouseUp();
			bMouseButtonDown = false;
		}
	}
}

/*
 * Raises its two optional delegates when the mouse is pressed and released over this object's
 * collider, and the value form passes fValue.
 */
using UnityEngine;

public class Button : MonoBehaviour 
{
	public delegate void DButtonUp();
	public DButtonUp dButtonUp;
	
	public delegate void DButtonUpValue(float value);
	public DButtonUpValue dButtonUpValue;
	
	public float fValue;

	void Start () 
	{
		
	}
	
	void OnMouseUpAsButton()
	{
		print("OnMouseUp");
		if (dButtonUp != null)
		{
			print("not null");
			dButtonUp();
		}
		if (dButtonUpValue != null)
		{
			dButtonUpValue(fValue);
		}
	}
}

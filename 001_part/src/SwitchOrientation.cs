/*
 * Tracks the screen orientation and raises one of four delegates when it changes. Awake publishes
 * the instance through the static SO. Each Update maps Screen.orientation onto OrientationType,
 * and only when the result differs from CurrentType does it store the result and invoke the
 * matching delegate.
 */
using UnityEngine;

public class SwitchOrientation : MonoBehaviour 
{
	//-------------------------------
	// Singleton Me!
	//-------------------------------
	public static SwitchOrientation SO;
	
	//-------------------------------
	// Events
	//-------------------------------
	public delegate void DOnOrientationChanged();
	public DOnOrientationChanged dOnLandscapeRight;
	public DOnOrientationChanged dOnLandscapeLeft;
	public DOnOrientationChanged dOnPortrait;
	public DOnOrientationChanged dOnPortraitReverse;

	//-------------------------------
	// Current Orientation
	//-------------------------------
	public OrientationType CurrentType;

	void Awake () 
	{
		print ("Awake SO");
		SO = this;
	}

	/// <summary>
	/// When the screen turns, CurrentType follows it and that orientation's event fires (also once at the start).
	/// </summary>
	void Update ()
	{
		// Starting from CurrentType means any orientation outside the four cases, such as
		// AutoRotation, leaves the value unchanged and fires nothing.
		OrientationType type = CurrentType;
		switch (Screen.orientation)
		{
			case ScreenOrientation.LandscapeRight: type = OrientationType.LandscapeRight; break;
			case ScreenOrientation.LandscapeLeft: type = OrientationType.LandscapeLeft; break;
			case ScreenOrientation.Portrait: type = OrientationType.Portrait; break;
			case ScreenOrientation.PortraitUpsideDown: type = OrientationType.PortraitReverse; break;
		}
		if (type == CurrentType) { return; }
		CurrentType = type;

		DOnOrientationChanged d = null;
		switch (type)
		{
			case OrientationType.LandscapeRight: d = dOnLandscapeRight; break;
			case OrientationType.LandscapeLeft: d = dOnLandscapeLeft; break;
			case OrientationType.Portrait: d = dOnPortrait; break;
			case OrientationType.PortraitReverse: d = dOnPortraitReverse; break;
		}
		// A null delegate means no listener for that orientation, so the change is only recorded.
		if (d != null) { d(); }
	}
}

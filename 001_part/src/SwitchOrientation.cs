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
	/// <summary>
	/// Each handler stays null until something subscribes, so callers must check before invoking.
	/// </summary>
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
		// The last instance to wake becomes SO.
		SO = this;
	}
}

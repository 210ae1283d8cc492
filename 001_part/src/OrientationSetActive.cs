/*
 * Shows or hides one GameObject as SwitchOrientation reports each orientation change, using a pair
 * of flags per orientation. The Off check runs after the On check, so if both flags of a pair are
 * set the object ends up hidden. With neither flag set, that orientation leaves the object as it
 * was.
 */
using UnityEngine;

public class OrientationSetActive : MonoBehaviour {

	/// <summary>
	/// The object being toggled. It can differ from this one, since this component stops listening
	/// once its own object is disabled.
	/// </summary>
	public GameObject go;
	
	public bool bLandscapeLeftOn;	
	public bool bLandscapeLeftOff;	
	
	public bool bLandscapeRightOn;	
	public bool bLandscapeRightOff;	
	
	public bool bPortraitOn;	
	public bool bPortraitOff;	
	
	public bool bPortraitReverseOn;	
	public bool bPortraitReverseOff;	
	
	
	void OnEnable()
	{ 
		SwitchOrientation.SO.dOnLandscapeLeft += LandscapeLeft;
		SwitchOrientation.SO.dOnLandscapeRight += LandscapeRight;
		SwitchOrientation.SO.dOnPortrait += Portrait;
		SwitchOrientation.SO.dOnPortraitReverse += PortraitReverse;
	}
	
	void OnDisable()
	{
		SwitchOrientation.SO.dOnLandscapeLeft -= LandscapeLeft;
		SwitchOrientation.SO.dOnLandscapeRight -= LandscapeRight;
		SwitchOrientation.SO.dOnPortrait -= Portrait;
		SwitchOrientation.SO.dOnPortraitReverse -= PortraitReverse;
	}
	
	
	void LandscapeLeft()
	{

		if(bLandscapeLeftOn)
		{
			go.SetActive(true);
		}
		if(bLandscapeLeftOff)
		{
			go.SetActive(false);
		}
	}
	
	void LandscapeRight()
	{
		
		if(bLandscapeRightOn)
		{
			go.SetActive(true);
		}
		if(bLandscapeRightOff)
		{
			go.SetActive(false);
		}
	}
	
	
	void Portrait()
	{
		if(bPortraitOn)
		{
			go.SetActive(true);
		}
		if(bPortraitOff)
		{
			go.SetActive(false);
		}
	}
	
	void PortraitReverse()
	{
		if(bPortraitReverseOn)
		{
			go.SetActive(true);
		}
		if(bPortraitReverseOff)
		{
			go.SetActive(false);
		}
	}
	
}

/*
 * Fits the camera viewport to a fixed width-to-height ratio at start-up by adding bars above and
 * below or at the sides. If both inspector flags are set, the landscape pass runs last and its
 * rect is the one that stays.
 */
using UnityEngine;

public class AspectRatio : MonoBehaviour
{

	private float targetaspect;
	private float windowaspect;
	public bool bLandscape;
	public bool bPortrait;


	void Awake ()
	{
		if (bPortrait == true)	{PortraitAspectRatio ();}
		if (bLandscape == true)	{LandScapeAspectRatio ();}
	}

	void LandScapeAspectRatio ()
	{
		targetaspect = 1.775f;
		ChangeAspectRatio ();
	}

	void PortraitAspectRatio ()
	{
		targetaspect = 0.5633803f;
		ChangeAspectRatio ();
	}
	
	private void ChangeAspectRatio()
	{	
		windowaspect = (float)Screen.width / Screen.height;
		
		// Example: a 1920x1080 window against 1.775 gives 1.7778/1.775 ≈ 1.0016, so the pillarbox
		// branch runs with width ≈ 0.9984 and x ≈ 0.0008.
		float scaleheight = windowaspect / targetaspect;
		
		Camera camera = GetComponent<Camera>();
		
		if (scaleheight < 1.0f)
		{  
			print ("LetterBox");

			Rect rect = camera.rect;

			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;
			
			camera.rect = rect;
		}
		else // add pillarbox
		{
			print ("PillarBox");
			float scalewidth = 1.0f / scaleheight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
			
			camera.rect = rect;
		}
	}
}

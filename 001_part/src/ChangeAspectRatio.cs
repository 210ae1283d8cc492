using UnityEngine;

public class ChangeAspectRatio : MonoBehaviour {
	
	public ChangeAspectRatio()
	{}
	
	void Awake ()
	{

	print ("Awake AR");
	Change (9,16);
	}
	
	void Change(float width, float height){
		
		// A 16:9 window against a 9:16 target gives scaleheight 3.16, so the viewport is about
		// 0.32 wide and centred at x 0.34.
		float targetaspect = width/height;
		float windowaspect = (float)Screen.width / Screen.height;
		float scaleheight = windowaspect / targetaspect;
		
		Camera camera = GetComponent<Camera>();
		
		print ("pillarbox");
		float scalewidth = 1f/scaleheight;
		Rect rect = camera.rect;
		rect.width = scalewidth;
		rect.height = 1f;
		rect.x = (1f - scalewidth)/2f;
		rect.y = 0;
		// A window narrower than the target is letterboxed instead: full width, the height shrunk and centred.
		if (scaleheight < 1f){
			rect = new Rect(0, (1f - scaleheight)/2f, 1f, scaleheight);
		}
		camera.rect = rect;
	}
}

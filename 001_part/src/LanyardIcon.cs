/*
 * Hides its renderer on enable and, for one quest line value only, shows a LanyardIcons texture
 * named by GLOBAL.IQuestNumber.
 */
using UnityEngine;

public class LanyardIcon : MonoBehaviour 
{
	public Renderer reDevReference;
	
	void OnEnable ()
	{
		renderer.enabled = false;
		ShowImageCheck ();
	}
	
	void ShowImageCheck () 
	{
		switch (GLOBAL.SQuestLine)
		{
			case "QUAMEVIKLive_Q2_":
				SetImage ();
				break;
		}
	}
	
	void SetImage ()
	{
		renderer.enabled = true;
		renderer.material.mainTexture = 
			Resources.Load ("LanyardIcons/" + GLOBAL.IQuestNumber) as Texture;
	}
}

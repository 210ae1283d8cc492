/*
 * Its ButtonUpEvent optionally opens the Loading window, then loads the scene named in sScene.
 */
using UnityEngine;

public class GoToScene : MonoBehaviour 
{
	public string sScene;
	public bool bOpenLoadingWindow;
	
	void ButtonUpEvent()
	{
		print("ButtonUpEvent()");
		
		if(bOpenLoadingWindow)
		{
			Windows.W.OpenWindow("Loading");
		}
		
		Application.LoadLevel(sScene);
	}
}

/*
 * Its ButtonUpEvent opens the address held in url through Application.OpenURL.
 */
using UnityEngine;

public class GoToWebsite : MonoBehaviour 
{
	public string url;
	
	void ButtonUpEvent()
	{
		Application.OpenURL(url);
	}
}

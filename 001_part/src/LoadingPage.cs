/*
 * Loading overlay kept across scenes: the loading event shows goGroup and loads sScene, and the
 * loaded event or the level-loaded callback hides it again.
 */
using UnityEngine;

public class LoadingPage : MonoBehaviour {

	public static LoadingPage LP;
	public GameObject goGroup;
	public string sScene;
	
	void OnEnable ()
	{
		E.OnLevelLoadingEvent+=FlyIn;
		E.OnLevelLoadedEvent+=FlyOut;
	}

	void OnDisable ()
	{
		E.OnLevelLoadingEvent-=FlyIn;
		E.OnLevelLoadedEvent-=FlyOut;
	}
	
	void OnLevelWasLoaded()
	{
		FlyOut();
	}
	
	void Awake ()
	{
		LP = this;
		
		// Kept across loads so the overlay and its handlers outlive the scene it leaves.
		DontDestroyOnLoad(gameObject);
	}

		//Responds to E.e.LevelLoadingEvent
		public void FlyIn()
		{
			goGroup.SetActive(true);
			
			LoadScene();
		}
		
		void LoadScene ()
		{
			print ("GoToScene() "+sScene);
			Application.LoadLevel(sScene);
		}
		
		//Responds to E.e.LevelLoadedEvent
		public void FlyOut ()
		{
			TurnOff();
		}
	
		void TurnOff ()
		{
			goGroup.SetActive(false);
		}
}

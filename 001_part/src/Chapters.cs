using UnityEngine;

public class Chapters : MonoBehaviour {

	public GameObject[] goChapter;									//Collects all the chapters that we have as child in the editor

	void OnEnable ()
	{
		ShowAvailableChapters();
	}

	//This function is for when a player has progressed through my game and has to unlock new chapter.
	void ShowAvailableChapters ()
	{
		//For this game start the for loop at 1 because chapter 0 is an info button, not a level
		for(int i=1;i<goChapter.Length;i++)
		{
		
		int iLock = GLOBAL.BOM_ChapterLock[i];
		
		
			// Chapters with any value other than 0, 1 or 2 keep their current active state. A locked
			// chapter 1 stays shown: its own OnEnable unlocks it on first view.
			if(iLock == 0 && i != 1)
			{
			goChapter[i].SetActive(false);		
			}
			
			if(iLock == 1)
			{
			goChapter[i].SetActive(true);		
			}
			
			if(iLock == 2)
			{
			goChapter[i].SetActive(true);		
			}
		}
	}
}

using UnityEngine;

public class Windows_WORDGAME : MonoBehaviour 
{
	public static Windows_WORDGAME WWG;
	
	public GameObject goLevelSelect;
	public GameObject goGame;
	
	public GameObject[] goTutorial;
	public GameObject goLettersTutorial;
	
	public GameObject goStart;
	public GameObject goTimesUp;
	public GameObject goResults;
	
	public GameObject goPlayGame;
	
	public GameObject goRewardsMenu;
	
	/// <summary>
	/// Starts at 2, so the first two tutorial pages are skipped by NextTutorial.
	/// </summary>
	public int iTutorialPage = 2;
	
	void Awake()
	{
		WWG = this;
	}
	
	
	void OnEnable()
	{
		E.OnNextTutorialEvent += this.NextTutorial;
	}
	
	void OnDisable()
	{
		E.OnNextTutorialEvent -= this.NextTutorial;
	}
	
	
	void NextTutorial()
	{
		print ("NextTutorial()");
		
		
		// Opens the next tutorial page until the array runs out, then closes the window, starts
		// the game and rewinds the page index for the next time.
		if (iTutorialPage < goTutorial.Length)
		{
			UI_WORDGAME.UIWG.OpenWindow(goTutorial[iTutorialPage]);
			iTutorialPage++;
		}
		else
		{
			print ("Open Start");
			UI_WORDGAME.UIWG.CloseWindow();
			
			UI_WORDGAME.UIWG.ResumeGame();
			iTutorialPage = 2;
		
		}
	}
}

using UnityEngine;

/// <summary>
/// Holds the window objects.
/// </summary>
public class Windows_MATCHTHREE : MonoBehaviour {

	public static Windows_MATCHTHREE WM3;

	public GameObject goLevelSelect;
	public GameObject goGame;
	public GameObject[] goTutorial;
	public GameObject goStart;
	public GameObject goTimesUp;
	public GameObject goResults;
	public GameObject goResults_Lore;
	public GameObject goMoveModeInfo;
	public GameObject goRewardMenu;
	
	/// <summary>
	/// Tutorial page 0 is the pause screen and page 1 the first page, so paging starts at 2.
	/// </summary>
	public int iTutorialPage = 2;

	
	void Awake () {
		WM3 = this;
	}
	
	void OnEnable() {
		E.OnNextTutorialEvent += new E.NextTutorialEvent(NextTutorial);
	}
	void OnDisable() {
		E.OnNextTutorialEvent -= new E.NextTutorialEvent(NextTutorial);
	}
	
	/// <summary>
	/// Shows the next page. After the last page it starts the round and rewinds the page index for
	/// the next time.
	/// </summary>
	void NextTutorial() {
		Debug.Log("NextTutorial()");
		if (iTutorialPage < goTutorial.Length) {
			UI_MATCHTHREE.UIM3.OpenWindow(goTutorial[iTutorialPage]);
			iTutorialPage++;
		} else {
			Debug.Log("Open Start");
			UI_MATCHTHREE.UIM3.CloseWindow();
			RULES_MATCHTHREE.RM3.StartGame(RULES_MATCHTHREE.RM3.iLevel, false);
			iTutorialPage = 2;
		}
	}
	
}

/*
 * Steps through the tutorial pages one at a time. A page advances on a next button, or once its
 * condition counter reaches the goal. GameStates triggers StartTutorial, which shows page 0. After
 * the last page the index goes back to 0, "true" is stored under a PlayerPrefs key built from the
 * game name, the end delegate is raised and every condition counter is cleared.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public static Tutorial T;
	
	public delegate void DOnTutorialState();
	public DOnTutorialState dOnStartTutorial;
	public DOnTutorialState dOnNextPage;
	public DOnTutorialState dOnEndOfTutorial;
	
	public bool[] 			bOpenWindow;
	public GameObject[]		goTutorialPage;
	
	public int[] 			iConditions;
	public ConditionType[] 	myConditions;
	
	public int 				iTutorialIndex;
	public int 				iConditionsMet;
	
	public Button3D[]		nextButton;
	public float			fBufferTimeAfterConditionsMet;
	
	/* Display Tutorial once */
	public string SShowedTutorial
	{
		get{
			return PlayerPrefs.GetString( "" + GameStates.GS.sGameName + "bShowedTutorial");
		}
		set{
			PlayerPrefs.SetString("" + GameStates.GS.sGameName + "bShowedTutorial", value );
		}
	}
	
	
	void Awake () {
		T = this;
	}
	
	void Start()
	{
		GameStates.GS.dOnTutorial += StartTutorial;
	}
	
	void OnEnable()
	{
		for (int i = 0; i < nextButton.Length; i++){
			nextButton[i].dButtonUp += Next;
		}
	}
	
	void OnDisable()
	{
		for (int i = 0; i < nextButton.Length; i++){
			nextButton[i].dButtonUp -= Next;
		}
	}
	
	public void ConditionMet(int type)
	{
		print("ConditionMet( type )");
		
		// myConditions is indexed by page, so it needs an entry for every page; a goal of 0 means
		// the page advances only by button.
		if(myConditions[iTutorialIndex].condition_Goal == 0){ 
			return; 
		}
		
		if( type != myConditions[iTutorialIndex].condition_Type){ return; }
		
		
		myConditions[iTutorialIndex].conditions_Met++;
		
		if(myConditions[iTutorialIndex].conditions_Met >= myConditions[iTutorialIndex].condition_Goal){
			myConditions[iTutorialIndex].conditions_Met = 0;
			// Next runs after fBufferTimeAfterConditionsMet seconds; with a goal of 2, the second
			// matching call schedules it.
			Invoke("Next", fBufferTimeAfterConditionsMet);
		}
		
	}
	
	public void StartTutorial()
	{
		if( dOnStartTutorial != null ){ dOnStartTutorial(); }
		goTutorialPage[0].SetActive(true);
	}
	
	public void Next()
	{
		print("Next()");
		// Cancels a pending advance, so a button tap during the buffer doesn't move on an extra
		// page.
		CancelInvoke("Next");
		
		goTutorialPage[iTutorialIndex].SetActive(false);
		iTutorialIndex++;
		
		if (iTutorialIndex < goTutorialPage.Length){
			
			if(dOnNextPage != null){ dOnNextPage(); }
			
			goTutorialPage[iTutorialIndex].SetActive(true);
			
		} else {
			
			iTutorialIndex = 0;
			SShowedTutorial = "true";
			
			if(dOnEndOfTutorial != null){ dOnEndOfTutorial(); }
			Reset();
		}
	}
	
	public void Reset()
	{
		for (int i = 0; i < myConditions.Length; i++){
			myConditions[i].conditions_Met = 0;
		}
	}
}

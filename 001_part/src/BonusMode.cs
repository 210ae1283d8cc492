using UnityEngine;

public class BonusMode : MonoBehaviour {

	//This script handles the Buzz Over Math Bonus Round
	
	public static BonusMode bm;
	
	public GameObject goBonus;									//Bonus Texture. Turn on Instant
	public GameObject[] goPegs;									//Array of Pegs (Turn off all but tall peg)
	public Transform trCodeGem;									//Code Peg
	public Vector3 v3CodeGemPos;
	public Vector3 v3CodeGemBonusPos;
	public Transform trWinGem;									//Win Peg
	public Vector3 v3WinGemPos;
	public Vector3 v3WinGemBonusPos;
	public Vector3 v3PegPos;
	public Vector3 v3PegBonusPos;
	public TextMesh tmTimer;									// For showing the timer
	public int iTimer;
	public int iInitialTimer;
	public BOM_Gameboard BOM_Gameboard;

	// Use this for initialization
	void Awake () {
		bm = this;
	}
	
	void Start ()
	{
		// The inspector value is saved here so the countdown can be restored later.
		iInitialTimer = iTimer;
	}
	
	void OnEnable ()
	{
		E.OnStartBonusGameEvent += BonusOn;
	}
	
	void OnDisable ()
	{
		E.OnStartBonusGameEvent -= BonusOn;
	}
	
	/// <summary>
	/// goPegs must hold at least five entries, because index 4 is the one peg left visible.
	/// </summary>
	void ChangeToBonusArt ()
	{
		//Turn on Bonus
		goBonus.SetActive(true);
		//Change Texture
		renderer.material.mainTexture = Resources.Load("BOMb_Bonus") as Texture;
		
		for(int i=0;i<goPegs.Length;i++)
		{
			goPegs[i].SetActive(false);
		}
		goPegs[4].SetActive(true);
		goPegs[4].transform.localPosition = v3PegBonusPos;
		trCodeGem.localPosition = v3CodeGemBonusPos;
		trWinGem.localPosition = v3WinGemBonusPos;
	}
	
	//Bonus page turned to the game (BOM_Pages fires StartBonusGame): bonus art and the countdown
	void BonusOn()
	{
		ChangeToBonusArt();
		InvokeRepeating("Timer", 1f, 1f);
	}
	
	void PauseTimer()
	{
	}
	
	void CancelTimer()
	{
	}
	
	void Timer()
	{
		iTimer --;
		tmTimer.text = ":"+iTimer;
		// This check fires on every tick at or below zero, not only once.
		if(iTimer <= 0)
		{
		print ("Start Over");
		}
	}
}

/*
 * Level-selection screen that shows a button for each unlocked level along with its best score. A
 * button press plays that level's music, sets the current level and starts the game. Level 1 is
 * unlocked in Awake, and index 0 of each array is skipped, so array index i matches level number
 * i.
 */
using UnityEngine;

public class LevelButtons : MonoBehaviour
{

	public delegate void DOnSetLevel();
	public DOnSetLevel dOnSetLevel;
	  
	public DOnSetLevel dOnLevelSelectionScene;
	
	
	public static LevelButtons LB;
	
	public GameObject[] goButtons;
	public Button3D[] buttons;
	public TextMesh[] tmBestScore;
	
	public Vector3 v3LeftPos;
	public Vector3 v3CenterPos;
	
	void Awake()
	{
		LB = this;
		
		GLOBAL_SHOOTER.SetLevelLock(1,"Unlocked");
	}
	
	
	void Start()
	{
		
		for(int i = 1; i < buttons.Length; i++)
		{
			buttons[i].dButtonUpValue += SetLevel;
		}
	}
	
	void OnEnable()
	{
		// Fired on every enable; placed land mines subscribe to it to remove themselves when this
		// screen reappears.
		if(dOnLevelSelectionScene != null)
		{
			dOnLevelSelectionScene();	
		}
		
		for(int i = 1; i < goButtons.Length; i++)
		{
			if(GLOBAL_SHOOTER.GetLevelLock(i) == "Unlocked")
			{
				goButtons[i].SetActive(true);
			}
			else 
			{
				goButtons[i].SetActive(false);
			}
		}
		
		
		for(int i = 1; i < tmBestScore.Length; i++)
		{
			if(GLOBAL_SHOOTER.GetBestScore(i) != string.Empty)
			{
				tmBestScore[i].renderer.enabled = true;
				tmBestScore[i].text = "Best: " + GLOBAL_SHOOTER.GetBestScore(i);
			}
		}
	}
	
	void SetLevel(float f)
	{
		
		print("f = " + f);
		
		switch((int)f)
			{
				
				case 1:
					PlayMusic.PM.Play("Qeynos_loop");
					break;
				case 2:
					PlayMusic.PM.Play("Akanon_loop");
					break;
				case 3:
					PlayMusic.PM.Play("Butcherblock_loop");
					break;
				case 4:
					PlayMusic.PM.Play("Freeport_loop");
					break;
			}
			
		GLOBAL_SHOOTER.iLevel = (int)f;
		Game_SHOOTER.GS.StartGame();
		
		if(dOnSetLevel != null)
		{
			dOnSetLevel();	
		}
	}

}

/*
 * Runs the editor's tool mode and menus. It holds the current level number, the selected
 * ToolObject and the menu and stats-page objects, and in Start it wires Button3D events to its
 * handlers. While tool mode is on, it spawns a path mover at the path start every 0.25 seconds.
 * Changing level or starting play goes through a save prompt: WorkOnLevel and PlayLevel store
 * iNextLevel and TS_Next, then CloseSaveMenu or No runs WorkOnLevelNext or PlayLevelNext, which
 * open the level through TOOLS_Balance. Navigation pages through the stats screens by stepping
 * fNavIndex and showing only the matching page.
 */
using UnityEngine;

public class TOOLS_TD : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; ToolObject, ToolMenuButton and TOOLS_Balance reach this component through it.
	/// </summary>
	public static TOOLS_TD TTD;
	public ToolsState TS_Current;
	public ToolsState TS_Next;
	
	public Transform trPathStart;
	public Transform trPathEnd;
	public Transform trPathMoversGroup;
	public GameObject goPathMover;

	public GameObject goTowerPost;
	/// <summary>
	/// Static, so shared by every instance. DeleteSelection lowers these counts.
	/// </summary>
	public static int iTowerPostCount;
	public GameObject goPathObstacle;
	public static int iPathObstacleCount;
	
	public bool bToolMode;
	/// <summary>
	/// Cancelling before InvokeRepeating stops a repeated set to true from stacking a second
	/// schedule. The first mover appears at once because the delay is 0, and setting false stops
	/// spawning.
	/// </summary>
	public bool BToolMode
	{
		get { return bToolMode; }
		set
		{
			bToolMode = value;
			
			switch (bToolMode)
			{
				case false:
					CancelInvoke ("SpawnPathMover");
					break;
				case true:
					CancelInvoke ("SpawnPathMover");
					InvokeRepeating ("SpawnPathMover", 0, 0.25f);
					break;
			}
		}
	}
	
	// level-file-sets | variables
	public int iLevel;
	/// <summary>
	/// 0 means no pending level; WorkOnLevelNext and PlayLevelNext then keep iLevel as it is.
	/// </summary>
	private int iNextLevel;
	
	public Button3D DeleteButton;
	public Button3D PlusButton;
	public Button3D MinusButton;
	public Button3D MenuButton;
	public Button3D LeftButton;
	public Button3D RightButton;

	public Button3D EnemyStatsButton;
	public Button3D TowerStatsButton;
	public Button3D LevelStatsButton;

	// *ONLY* for mouse
	public ToolObject MouseSelectedObject;

	public ToolObject SelectedObject;
	/// <summary>
	/// Selecting a tower post shows the delete button; selecting an obstacle also shows the plus
	/// and minus rotate buttons. Setting null shows nothing, so hiding is left to UIOff.
	/// </summary>
	public ToolObject SELECTEDOBJECT
	{
		get { return SelectedObject; }
		set
		{
			SelectedObject = value;
			if (SelectedObject != null)
			{
				switch (SelectedObject.TT_Current)
				{
					case ToolObjectType.TowerPost:
						goDeleteButton.SetActive (true);
						break;
					case ToolObjectType.PathObstacle:
						goDeleteButton.SetActive (true);
						goPlusMinus.SetActive (true);
						break;
				}
			}
		}
	}
	
	public GameObject goDeleteButton;
	public GameObject goPlusMinus;

	public GameObject goMenu;
	public GameObject goSaveMenu;
	public GameObject goBackground;
	public GameObject goNavigationArrows;
	public GameObject[] goEnemyStats;
	public GameObject[] goTowerStats;
	public GameObject[] goLevelStats;
	public GameObject[] goGlobalStats;
	public GameObject goCurrent;

	public TextMesh tmSaveLevel;
	public TextMesh tmLevelNumber;

	public float fScaleAmount;
	
	/// <summary>
	/// A float because Navigation adds the float step that Button3D's value event passes.
	/// </summary>
	float fNavIndex;
	
	// Use this for initialization
	void Awake ()
	{
		TTD = this;
	}

	/// <summary>
	/// Left and Right both call Navigation; the step value each button sends sets the direction.
	/// </summary>
	void Start()
	{
		BToolMode = true;
		
		DeleteButton.dButtonUp += new Button3D.DButtonUp (DeleteSelection);
		PlusButton.dButtonUp += new Button3D.DButtonUp (RotateSelectionUp);
		MinusButton.dButtonUp += new Button3D.DButtonUp (RotateSelectionDown);
		MenuButton.dButtonUp += new Button3D.DButtonUp (MenuToggle);

		TowerStatsButton.dButtonUp += new Button3D.DButtonUp (ShowTowerStats);
		EnemyStatsButton.dButtonUp += new Button3D.DButtonUp (ShowEnemyStats);
		LevelStatsButton.dButtonUp += new Button3D.DButtonUp (ShowLevelStats);

		LeftButton.dButtonUpValue += new Button3D.DButtonUpValue (Navigation);
		RightButton.dButtonUpValue += new Button3D.DButtonUpValue (Navigation);

		tmLevelNumber.text = "Level " + iLevel;
	}

	public void UIOff()
	{
		goDeleteButton.SetActive (false);
		goPlusMinus.SetActive (false);
	}
	/// <summary>
	/// Needs a selection, and the delete button is shown only once there is one. Destroy removes
	/// the object at frame end, so TT_Current can still be read after Die. Unity's == null then
	/// reports the destroyed slot in TOOLS_Balance as empty.
	/// </summary>
	private void DeleteSelection()
	{
		SelectedObject.Die();
		UIOff ();
		switch (SelectedObject.TT_Current)
		{
			case ToolObjectType.TowerPost:
				iTowerPostCount--;
				break;
			case ToolObjectType.PathObstacle:
				iPathObstacleCount--;
				break;
		}
	}
	private void RotateSelectionUp()
	{
		// Turns the selection about its y axis by fScaleAmount degrees; RotateSelectionDown turns
		// it back the same amount.
		SelectedObject.Rotate (fScaleAmount);
	}
	private void RotateSelectionDown()
	{
		SelectedObject.Rotate (-fScaleAmount);
	}
		
	private void SpawnPathMover()
	{
		GameObject go = Instantiate (goPathMover, trPathStart.position, trPathStart.rotation) as GameObject;
		go.transform.parent = trPathMoversGroup;
	}
	
	/// <summary>
	/// The state is chosen from the menu's visibility before it flips: a visible menu means going
	/// back to Working.
	/// </summary>
	private void MenuToggle()
	{
		switch (goMenu.activeSelf)
		{
			case true:
				TS_Current = ToolsState.Working;
				break;
			case false:
				TS_Current = ToolsState.MainMenu;
				break;
		}

		goMenu.SetActive (!goMenu.activeSelf);
		goBackground.SetActive (goMenu.activeSelf);

		goNavigationArrows.SetActive (false);
		if (goMenu.activeSelf && goCurrent != null)
		{
			goCurrent.SetActive (false);
		}
		
		tmSaveLevel.text = "Save Level " + iLevel;
		tmLevelNumber.text = "Level " + iLevel;
	}
	/// <summary>
	/// A different level goes through the save prompt first. The same level reopens at once without
	/// a save, so it reloads the stored record.
	/// </summary>
	public void WorkOnLevel(int level)
	{
		if (iLevel != level)
		{
			// on save -- TOOLS_TD.WorkOnLevelNext ();
			iNextLevel = level;
			TS_Next = ToolsState.Working;

			goSaveMenu.SetActive (true);
			goMenu.SetActive (false);
		}
		else
		{
			// next === current
			iNextLevel = iLevel;
			WorkOnLevelNext ();
		}
	}
	private void WorkOnLevelNext()
	{
		if (iNextLevel != 0)
		{
			iLevel = iNextLevel;
		}
		
		// OpenLevel drops unsaved edits and loads the level's stored record, or the reset layout
		// if there is none.
		TOOLS_Balance.TB.OpenLevel (iLevel);
		BToolMode = true;

		TS_Current = ToolsState.Working;
		
		goMenu.SetActive (false);
		goBackground.SetActive (false);
		goNavigationArrows.SetActive (false);
		tmLevelNumber.text = "Level " + iLevel;
	}
	/// <summary>
	/// Unlike WorkOnLevel, this always shows the save prompt, even for the current level.
	/// </summary>
	public void PlayLevel(int level)
	{
		// on save -- TOOLS_TD.PlayLevelNext ();
		iNextLevel = level;
		TS_Next = ToolsState.Playing;

		goSaveMenu.SetActive (true);
		goMenu.SetActive (false);
	}
	public void PlayLevelNext()
	{
		if (iNextLevel != 0)
		{
			iLevel = iNextLevel;
		}

		TOOLS_Balance.TB.OpenLevel (iLevel);
		// Turning tool mode off stops mover spawning and ToolObject mouse handling before the game
		// is reset.
		BToolMode = false;
		TS_Current = ToolsState.Playing;
		GAME_TD.GTD.Reset ();
		
		goMenu.SetActive (false);
		goBackground.SetActive (false);
		goNavigationArrows.SetActive (false);
		tmLevelNumber.text = "Level " + iLevel;
	}
	
	/// <summary>
	/// ToolMenuButton calls this after SaveData, so the record is stored before the next level is
	/// opened from it.
	/// </summary>
	public void CloseSaveMenu()
	{
		switch (TS_Next)
		{
			case ToolsState.Working:
				WorkOnLevelNext ();
				break;
			case ToolsState.Playing:
				PlayLevelNext ();
				break;
		}
		
		goSaveMenu.SetActive (false);
		goMenu.SetActive (false);
		goBackground.SetActive (false);
		if (goCurrent != null)
		{
			goCurrent.SetActive (false);
		}
	}
	/// <summary>
	/// Goes on to the pending level without saving.
	/// </summary>
	public void No()
	{
		switch (TS_Next)
		{
			case ToolsState.Working:
				WorkOnLevelNext ();
				break;
			case ToolsState.Playing:
				PlayLevelNext ();
				break;
		}
		goSaveMenu.SetActive (false);
	}
	/// <summary>
	/// Returns to the menu; iNextLevel and TS_Next stay set until the next choice.
	/// </summary>
	public void Cancel()
	{
		goSaveMenu.SetActive (false);
		goMenu.SetActive (true);
	}
	
	public void ShowEnemyStats()
	{
		TS_Current = ToolsState.EnemyStats;
		
		goMenu.SetActive (false);
		
		goNavigationArrows.SetActive (true);
		goEnemyStats [0].SetActive (true);
		goCurrent = goEnemyStats [0];
		fNavIndex = 0;
	}
	public void ShowTowerStats()
	{
		TS_Current = ToolsState.TowerStats;

		goMenu.SetActive (false);
		
		goNavigationArrows.SetActive (true);
		goTowerStats [0].SetActive (true);
		goCurrent = goTowerStats [0];
		fNavIndex = 0;
	}
	/// <summary>
	/// iLevel must lie between 1 and goLevelStats.Length, since it picks the page by iLevel - 1.
	/// </summary>
	public void ShowLevelStats()
	{
		TS_Current = ToolsState.LevelStats;
		
		goMenu.SetActive (false);
		
		goNavigationArrows.SetActive (true);
		// This shows the page for the current level and marks it as current, so navigation
		// starts counting from it.
		goLevelStats [iLevel - 1].SetActive (true);
		goCurrent = goLevelStats [iLevel - 1];
		fNavIndex = iLevel - 1;
	}
	public void ShowGlobalStats()
	{
		TS_Current = ToolsState.GlobalStats;

		goMenu.SetActive (false);
		
		goNavigationArrows.SetActive (true);
		goGlobalStats [0].SetActive (true);
		goCurrent = goGlobalStats [0];
		fNavIndex = 0;
	}
	/// <summary>
	/// A step below 0 hides the page and returns to the menu through MenuToggle. A step past the
	/// end clamps to the last page; for example, with 3 enemy pages and index 2, a step of +1 gives
	/// 3, which is clamped back to 2.
	/// </summary>
	public void Navigation(float step)
	{
		fNavIndex += step;
		if (fNavIndex < 0)
		{
			fNavIndex = 0;
			goCurrent.SetActive (false);
			MenuToggle ();
			return;
		}
		
		switch (TS_Current)
		{
			case ToolsState.EnemyStats:
				if (fNavIndex >= goEnemyStats.Length)
				{
					fNavIndex = goEnemyStats.Length - 1;
				}
				
				for (int i = 0; i < goEnemyStats.Length; i++)
				{
					// fNavIndex is a float and is compared to the int index, so only whole steps
					// ever match a page.
					if (i == fNavIndex)
					{
						goEnemyStats[i].SetActive (true);
						goCurrent = goEnemyStats[i];
					}
					else
					{
						goEnemyStats[i].SetActive (false);
					}
				}
				break;
			case ToolsState.TowerStats:
				if (fNavIndex >= goTowerStats.Length)
				{
					fNavIndex = goTowerStats.Length - 1;
				}
				
				for (int i = 0; i < goTowerStats.Length; i++)
				{
					if (i == fNavIndex)
					{
						goTowerStats[i].SetActive (true);
						goCurrent = goTowerStats[i];
					}
					else
					{
						goTowerStats[i].SetActive (false);
					}
				}
				break;
			case ToolsState.LevelStats:
				if (fNavIndex >= goLevelStats.Length)
				{
					fNavIndex = goLevelStats.Length - 1;
				}
				
				for (int i = 0; i < goLevelStats.Length; i++)
				{
					if (i == fNavIndex)
					{
						goLevelStats[i].SetActive (true);
						goCurrent = goLevelStats[i];
					}
					else
					{
						goLevelStats[i].SetActive (false);
					}
				}
				break;
			case ToolsState.GlobalStats:
				if (fNavIndex >= goGlobalStats.Length)
				{
					fNavIndex = goGlobalStats.Length - 1;
				}
				
				for (int i = 0; i < goGlobalStats.Length; i++)
				{
					if (i == fNavIndex)
					{
						goGlobalStats[i].SetActive (true);
						goCurrent = goGlobalStats[i];
					}
					else
					{
						goGlobalStats[i].SetActive (false);
					}
				}
				break;
		}
	}
}

/*
 * Binds one 3D menu button to a single TOOLS_TD action chosen by TMT_Current, passing LevelNum to
 * the work and play actions. Save defers its work through Invoke, and SavePart2 then writes the
 * record and closes the save menu in that order.
 */
using UnityEngine;

public class ToolMenuButton : MonoBehaviour
{
	public Button3D myButton;
	public int LevelNum;
	
	public ToolMenuType TMT_Current;
	
	// Use this for initialization
	void Start ()
	{
		switch (TMT_Current)
		{
			case ToolMenuType.Work:
				myButton.dButtonUp += new Button3D.DButtonUp (Work);
				break;
			case ToolMenuType.Play:
				myButton.dButtonUp += new Button3D.DButtonUp (Play);
				break;
			case ToolMenuType.EnemyStats:
				myButton.dButtonUp += new Button3D.DButtonUp (EnemyStats);
				break;
			case ToolMenuType.TowerStats:
				myButton.dButtonUp += new Button3D.DButtonUp (TowerStats);
				break;
			case ToolMenuType.LevelStats:
				myButton.dButtonUp += new Button3D.DButtonUp (LevelStats);
				break;
			case ToolMenuType.GlobalStats:
				myButton.dButtonUp += new Button3D.DButtonUp (GlobalStats);
				break;
			case ToolMenuType.Save:
				myButton.dButtonUp += new Button3D.DButtonUp (Save);
				break;
			case ToolMenuType.No:
				myButton.dButtonUp += new Button3D.DButtonUp (No);
				break;
			case ToolMenuType.Cancel:
				myButton.dButtonUp += new Button3D.DButtonUp (Cancel);
				break;
		}
	}
	
	private void Work()
	{
		TOOLS_TD.TTD.WorkOnLevel (LevelNum);
	}
	private void Play()
	{
		TOOLS_TD.TTD.PlayLevel (LevelNum);
	}
	private void EnemyStats()
	{
		TOOLS_TD.TTD.ShowEnemyStats ();
	}
	private void TowerStats()
	{
		TOOLS_TD.TTD.ShowTowerStats ();
	}
	private void LevelStats()
	{
		TOOLS_TD.TTD.ShowLevelStats ();
	}
	private void GlobalStats()
	{
		TOOLS_TD.TTD.ShowGlobalStats ();
	}
	private void Save()
	{
		Invoke ("SavePart2", 0.0f);
	}
	/// <summary>
	/// SaveData must run first because CloseSaveMenu opens the pending level, which rebuilds the
	/// scene from the stored record and would drop the edits.
	/// </summary>
	private void SavePart2()
	{
		TOOLS_Balance.TB.SaveData ();
		TOOLS_TD.TTD.CloseSaveMenu ();
	}
	private void No()
	{
		TOOLS_TD.TTD.No ();
	}
	private void Cancel()
	{
		TOOLS_TD.TTD.Cancel ();
	}
}

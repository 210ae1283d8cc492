// Working first: TOOLS_TD.Start enters tool mode with the menu closed, which MenuToggle calls Working.
public enum ToolsState
{
	Working,
	MainMenu,
	Playing,
	EnemyStats,
	TowerStats,
	LevelStats,
	GlobalStats
}

/// <summary>
/// Tool menu entries: modes, stats pages, save, and no or cancel.
/// </summary>
public enum ToolMenuType
{
	Work,
	Play,
	EnemyStats,
	TowerStats,
	LevelStats,
	GlobalStats,
	Save,
	No,
	Cancel
}

/// <summary>
/// The four tower kinds, with Magic as the zero default value.
/// </summary>
public enum TowerType
{
	Magic,
	Cannon,
	Archer,
	Melee
}

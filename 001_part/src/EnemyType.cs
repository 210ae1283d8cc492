/// <summary>
/// Six values with None first, the value an unset field reads as.
/// </summary>
public enum EnemyType
{
	None,
	Skeleton,
	Orc,
	Barbarian,
	DarkElf,
	Dragon
}

/// <summary>
/// The two sides, left or right, a spawn can come from.
/// </summary>
public enum SpawnDirection
{
	Left,
	Right
}

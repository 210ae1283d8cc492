/// <summary>
/// Potion states, from NotUsed, the zero default, to Die.
/// </summary>
public enum PotionState
{
	NotUsed,
	MoveTo,
	Used,
	MoveBack,
	Created,
	Die
}

/// <summary>
/// The four directions Direction_FROGGER.GetDirection picks by the longer swipe axis.
/// </summary>
public enum DirectionType
{
	Up,
	Down,
	Left,
	Right
}

/// <summary>
/// Holds one value, Play; AL keeps its current state in AGS_Current.
/// </summary>
public enum AlchemyGameState
{
	Play
}

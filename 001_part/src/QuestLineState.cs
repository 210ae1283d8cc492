/// <summary>
/// An enum with no named values, so its variables hold zero.
/// </summary>
public enum QuestLineState
{
}

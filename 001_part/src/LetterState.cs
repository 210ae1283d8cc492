/// <summary>
/// Two values, NotUsed first, so a letter starts unused by default.
/// </summary>
public enum LetterState
{
	NotUsed,
	Used
}

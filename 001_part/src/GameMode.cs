/// <summary>
/// Two values, Easy first, so an unset GameMode field reads as Easy.
/// </summary>
public enum GameMode
{
	Easy,
	Hard
}

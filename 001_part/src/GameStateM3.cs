// Setup first: the board takes no moves until a round sets Play.
public enum GameStateM3
{
	Setup,
	Play,
	Pause,
	Fall,
	CheckForChains
}

// PlayGame first: the scene starts in play, GAME_TD.Reset sets it again, and GAME_TD spawns waves only in it.
public enum TDGameState
{
	PlayGame,
	GameOver
}

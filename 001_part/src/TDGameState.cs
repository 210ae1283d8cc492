// PlayGame first: nothing sets PlayGame, and GAME_TD spawns waves only in it.
public enum TDGameState
{
	PlayGame,
	GameOver
}

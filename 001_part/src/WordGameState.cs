/// <summary>
/// Word game states, from StartScreen, the zero default, to Results.
/// </summary>
public enum WordGameState
{
	StartScreen,
	StartGame,
	PlayGame,
	Pause,
	ShowScore,
	GameOver,
	Results
}

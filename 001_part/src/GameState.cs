// LevelSelect first: CurrentState is read before GameStates first sets it, and that is not play, pause or results.
public enum GameState
{
	LevelSelect,
	StartGame,
	Tutorial,
	Play,
	Pause,
	Results
}

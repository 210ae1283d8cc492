// LevelSelect first: SS_Current is read before Game_SHOOTER first sets it, and that is not play.
public enum ShooterState
{
	LevelSelect,
	StartGame,
	Tutorial,
	Play,
	Pause,
	Results
}

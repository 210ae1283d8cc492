// PreLoadEnemies first: until the game sets Play the lanes may fill but the clock does not run.
public enum FROGGER_State
{
	PreLoadEnemies,
	Play,
	Menu,
	Pause,
	GameOver
}

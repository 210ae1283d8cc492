// Locked first: LevelSelect_MATCHTHREE.Start keeps LS as it is for a level not yet unlocked, so such a tile shows locked.
public enum M3LevelState
{
	Locked,
	Unlocked,
	None
}

/// <summary>
/// Three recipe states: locked, unlocked and crafted, with Locked zero.
/// </summary>
public enum RecipeState
{
	Locked,
	Unlocked,
	Crafted
}

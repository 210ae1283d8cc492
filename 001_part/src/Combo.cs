/// <summary>
/// A pair of potion numbers, matched in either order, and whether AL has made it.
/// </summary>
[System.Serializable]
public class Combo
{
	public int iPotion1;
	public int iPotion2;
	public bool bCombinationFound;
}

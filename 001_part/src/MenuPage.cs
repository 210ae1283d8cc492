/// <summary>
/// Menu pages: level select, the zero default, and two balance menus.
/// </summary>
public enum MenuPage
{
	LevelSelect,
	BalanceMenu1,
	BalanceMenu2
}

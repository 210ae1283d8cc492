/// <summary>
/// Page states, with Cover as the zero default and Lore last.
/// </summary>
public enum PageState
{
	Cover,
	Why,
	Chapters,
	Tutorial,
	Tutorial2,
	Tutorial3,
	Game,
	Lore
}

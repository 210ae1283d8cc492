/// <summary>
/// Serializable recipe record whose fields, state included, are all strings.
/// </summary>
[System.Serializable]
public class Recipe
{
	public string sId;
	public string sName;
	public string sDescription;
	public string sHintInfo;
	public string sGameFoundIn;
	public string sState;
}

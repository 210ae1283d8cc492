/// <summary>
/// Ingredient data kept entirely as strings, amounts included; serializable for Unity.
/// </summary>
[System.Serializable]
public class Ingredient
{
	public string sId;
	public string sName;
	public string sTotalAmount;
	public string sGameFoundIn;
	public string sAmountYouHave;
	public string sThumbnail;
	public string[] sFound;
	public string[] sHintImage;
}

/// <summary>
/// Serializable news post; NewsButton shows its title and thumbnail, and a tap opens pageName.
/// </summary>
[System.Serializable]
public class News
{
	public string name;
	public string type;
	public string subtypeString;
	public string subtypeArray;
	public string start_date;
	public string locale;
	public string pageName;
	public string title;
	public string summary;
	public string body;
	public string thumbnail;
}

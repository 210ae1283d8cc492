/// <summary>
/// Serializable reward record; every field, url included, is a string.
/// </summary>
[System.Serializable]
public class Reward
{
	public string name;
	public string key;
	public string quest_line_id;
	public string url;
	public string reward_id;
	public string excerpt;
}

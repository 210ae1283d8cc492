/// <summary>
/// Serializable quest record, all strings; JSON's placeholder quest sets type, quest_id, locked and
/// completed to "0".
/// </summary>
[System.Serializable]
public class Quests
{
	public string type;
	public string url;
	public string type_extra;
	public string enabled;
	public string quest_id;
	public string quest_line;
	public string name;
	public string description;
	public string completion_lore;
	public string locked;
	public string badge_id;
	public string target_id;
	public string dependency;
	public string completed;
}

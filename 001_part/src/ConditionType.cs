/// <summary>
/// Three integers, serializable so Unity's inspector and serializer keep them.
/// </summary>
[System.Serializable]
public class ConditionType
{
	public int condition_Type;
	public int condition_Goal;
	public int conditions_Met;
}

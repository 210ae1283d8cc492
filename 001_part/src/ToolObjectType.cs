/// <summary>
/// Tool object kinds, with None as the zero default value.
/// </summary>
public enum ToolObjectType
{
	None,
	TowerPost,
	PathObstacle
}

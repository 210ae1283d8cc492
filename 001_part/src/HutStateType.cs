/// <summary>
/// Three states, Off first, so an unset field reads as Off.
/// </summary>
public enum HutStateType
{
	Off,
	Waiting,
	On
}

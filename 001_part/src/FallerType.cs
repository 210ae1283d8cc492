/// <summary>
/// Four faller kinds; Gnome comes first, so an unset field reads as Gnome.
/// </summary>
public enum FallerType
{
	Gnome,
	WoodElf,
	Healer,
	Giant
}

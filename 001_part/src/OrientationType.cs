/// <summary>
/// Screen orientations, with Unknown as the zero default value.
/// </summary>
public enum OrientationType
{
	Unknown,
	LandscapeRight,
	LandscapeLeft,
	Portrait,
	PortraitReverse
}

/// <summary>
/// Shooter ability kinds, with None as the zero default value.
/// </summary>
public enum ShooterAbilityType
{
	None,
	NormalShot,
	ChargeShot,
	LandMine,
	TimeFreeze
}

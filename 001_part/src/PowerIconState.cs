// NotAvailable first: PowerIcon.OnEnable reads CurrentState before anything sets it, and an icon waits for its level.
public enum PowerIconState
{
	NotAvailable,
	Available,
	Ready,
	CoolDown
}

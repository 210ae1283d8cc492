// Waiting first: nothing sets Waiting on a new mine before its first trigger.
public enum LandMineState
{
	Waiting,
	Triggered,
	Explode
}

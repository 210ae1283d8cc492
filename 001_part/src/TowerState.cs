// Waiting first: nothing sets Waiting before the first enemy comes in range.
public enum TowerState
{
	Waiting,
	Attacking
}

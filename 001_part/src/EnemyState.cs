// Alive first: nothing sets Alive, and an enemy walks only while Alive.
public enum EnemyState
{
	Alive,
	Dead
}

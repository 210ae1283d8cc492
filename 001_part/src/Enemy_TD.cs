using UnityEngine;

/// <summary>
/// One row of balance data: the values for one enemy type, in the field order that save and load use;
/// speed is an index into fEnemySpeed, not a speed.
/// </summary>
[System.Serializable]
public class Enemy_TD {

	public int type;
	public int health; // Default
	public int armor; // Reduces Magic Damage
	public int weakness; // Damage Multiplier
	
	public int goldValue;
	
	public int speed;
	
	public int damageToPlayer;

	public Enemy_TD()
	{
		
	}
}

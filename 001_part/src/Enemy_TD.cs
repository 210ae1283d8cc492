using UnityEngine;

/// <summary>
/// One row of balance data; speed is an index into fEnemySpeed, not a speed.
/// Balance values for one enemy type; the field order here is the order used by save and load.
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

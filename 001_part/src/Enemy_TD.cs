using UnityEngine;

/// <summary>
/// One row of balance data; speed is an index into fEnemySpeed, not a speed.
/// </summary>
[System.Serializable]
public class Enemy_TD {

	public int type;
	public int health;
	public int armor;
	public int weakness;
	public int goldValue;
	public int speed;
	public int damageToPlayer;

}

/*
 * Tuning tables read by index GLOBAL_SHOOTER.iLevel and published as GBS in Awake. Each array
 * needs an entry at every level index used.
 */
using UnityEngine;

public class GameBalance_SHOOTER : MonoBehaviour 
{
	public static GameBalance_SHOOTER GBS;
	
	public float[] NormalChargeTime;
	public float[] SuperChargeTime;
	public float[] ExplosionSize;
	public float[] ShotSpeed;
	public float[] ChargeShotSpeed;
	public float[] MiniExplosionSize;
	
	public int[] Health;
	public int[] ShotDamage;
	public int[] ExplosionDamage;
	
	public int[] ChargeLimit;
	public int[] LandMineLimit;
	public int[] TimeFreezeLimit;
	
	/// <summary>
	/// A 0-99 roll below this value gives no drop, so 30 means rolls 0 to 29 drop nothing.
	/// </summary>
	public int[] DropPercentage; //00 == 0%
	
	public bool[] SpawnMiniExplosion;
	
	public EnemyShooter[] Enemy1;
	public EnemyShooter[] Enemy2;
	public EnemyShooter[] Enemy3;
	public EnemyShooter[] Enemy4;
	
	void Awake()
	{
		GBS = this;
	}
	
	
}

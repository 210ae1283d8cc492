using UnityEngine;

// *All* Towers need to have iLevel[] arrays set to their maxs
//	   A tower's level can increase above the TowerLevel specified
//	   & maxs *must* accommodate!
[System.Serializable]
public class Tower_TD
{
	public int iLevel;

	public float[] fRadius;
	public float[] fAttackSpeed;
	public int[] iAttackPower;
	public int iInitialCost;
	public int[] iUpgradeCost;

	public int DamageType; // Magic,Normal
	
	public Tower_TD()
	{
		
	}
}

/*
 * Runs one tower on a post. It takes a type index and colour from TT, pays for and applies upgrade
 * levels from TOOLS_Balance, and keeps a list of the enemies inside its radius trigger.
 * TowerRadius adds and removes enemies from that list, and E's enemy-death event removes dead
 * ones. When an enemy enters while the tower is waiting, Attack spawns a Bullet. Crafting folds
 * another tower's type in through CraftUpgrade, and SelfDestruct or ChooseToCraft remove the tower
 * through Die.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tower : MonoBehaviour {

	/// <summary>
	/// Incremented in Start and decremented in Die. TowerUI offers crafting only while this is above 1.
	/// </summary>
	public static int 			iTowersInGame 		= 0;
	public TowerPost 			TP;
	public TowerType			TT;
	public int					type;
	public TowerState			TS_Current;
	public Tower_TD				TLS_Current;
	public int 					iDamageType2		= 0;
	public int 					iDamageType3 		= 0;
	public int 					iEnemiesInRange = 0;
	public bool					bCrafted			= false;
	public bool					bMaxDamage			= false;
	public bool					bMaxRadius  		= false;
	public bool					bMaxMagic			= false;
	/// <summary>
	/// Starts at -1 so that InitialUpgrade's increment makes the first level 0.
	/// </summary>
	public int					iUpgradeLevel		= -1;

	public TowerRadius 			RadiusTrigger;
	public GameObject			goBullet;
	public GameObject			goExplosion;

	float						fAttackTimer;
	
	/// <summary>
	/// An enemy that enters twice is listed twice, and each Remove takes out a single entry.
	/// </summary>
	IList<Enemy> 				lEnemiesInRange		= new List<Enemy>();
	
	/*Monobehavior*/
	void Start ()
	{
		iTowersInGame++;
		
		// The index chosen here selects the TOOLS_Balance.tower entry, and plus one it becomes the
		// bullet's first damage type.
		switch(TT){
			case TowerType.Magic:
				type = 0;
				renderer.material.color = Color.blue;
			break;
			case TowerType.Cannon:
				type = 1;
				renderer.material.color = Color.black;
			break;
			case TowerType.Archer:
				type = 2;
				renderer.material.color = Color.green;
			break;
			case TowerType.Melee:
				type = 3;
				renderer.material.color = Color.yellow;
			break;
		}
		// Must run after type is set, because it indexes the balance table by type.
		InitialUpgrade();
	}
	
	void OnEnable()
	{
		RadiusTrigger.dTriggerEnter += RadiusEnter;
		RadiusTrigger.dTriggerExit 	+= RadiusExit;
		E.OnEnemyDieEvent 			+= RemoveEnemy;
	}
	
	void OnDisable()
	{
		RadiusTrigger.dTriggerEnter -= RadiusEnter;
		RadiusTrigger.dTriggerExit 	-= RadiusExit;
		E.OnEnemyDieEvent 			-= RemoveEnemy;
	}
	
	
	/* Events */
	void RadiusEnter(Collider other)
	{
		lEnemiesInRange.Add( other.GetComponent<Enemy>() );
		
		// Attack fires only on the change from Waiting to Attacking; enemies that enter while the
		// tower is already attacking are just listed.
		if(TS_Current == TowerState.Waiting){
			TS_Current = TowerState.Attacking;
			Attack();
		}
	}
	
	void RadiusExit(Collider other)
	{
		RemoveEnemy( other.GetComponent<Enemy>() );
		print("RadiusExit() + " + lEnemiesInRange.Count);
		// Returns to Waiting only when the list is empty, so the next enemy to enter triggers
		// Attack again.
		if( TS_Current == TowerState.Attacking && lEnemiesInRange.Count == 0){
			TS_Current = TowerState.Waiting;
		}
	}
	
	/* Functions */
	// Gets called when an enemy dies
	public void RemoveEnemy( Enemy e )
	{
		lEnemiesInRange.Remove(e);
	}
	
	/* Upgrading */
	// Set your base radius, and player has to build/craft this Tower
	public void InitialUpgrade()
	{
		TLS_Current = TOOLS_Balance.TB.tower[type];
		iUpgradeLevel++;
		
		// Charges the level-0 cost by passing it to PlayerGold as a negative amount.
		GAME_TD.GTD.PlayerGold( -TOOLS_Balance.TB.tower[type].iUpgradeCost[0]);
		
		float fRadius 			= TLS_Current.fRadius[iUpgradeLevel];
		RadiusTrigger.gameObject.transform.localScale = new Vector3(fRadius, fRadius, fRadius);
	}
	
	public void Upgrade()
	{
		print("Upgrade()");
		print("iUpgradeLevel = " + iUpgradeLevel);
		// Levels run from 0 to 3. At level 2, level 3 is allowed (3 < 4) if gold covers
		// iUpgradeCost[3]; at level 3 the check fails and nothing changes.
		if(iUpgradeLevel + 1 < 4 
		&& GAME_TD.GTD.iPlayerGold >= TOOLS_Balance.TB.tower[type].iUpgradeCost[iUpgradeLevel + 1]){
		
			TLS_Current 	= TOOLS_Balance.TB.tower[type];
			iUpgradeLevel++;
			
			// Charges at the new level index, the same cost the gold check used.
			GAME_TD.GTD.PlayerGold( -TOOLS_Balance.TB.tower[type].iUpgradeCost[iUpgradeLevel]);		
			ScaleUp();
		}
	}
	
	public void ScaleUp()
	{
		// Once the radius has been crafted in, it stays at fCraftRadius through later upgrades,
		// because the level is no longer used here.
		if (bMaxRadius == false){
			float fRadius 			= TLS_Current.fRadius[iUpgradeLevel];
			RadiusTrigger.gameObject.transform.localScale = new Vector3(fRadius, fRadius, fRadius);
		}
		else if(bMaxRadius == true){
			RadiusTrigger.gameObject.transform.localScale =
			new Vector3(TOOLS_Balance.TB.fCraftRadius, TOOLS_Balance.TB.fCraftRadius, TOOLS_Balance.TB.fCraftRadius);
		}
	}
	
	/* Crafting */
	public void SelfDestruct()
	{
		print("SelfDestruct()");
		TP.Tower_Current = null;
		
		GameObject goExp 		= Instantiate(goExplosion, transform.position, goExplosion.transform.rotation) as GameObject;
		Explosion explosion 	= goExp.GetComponent<Explosion>();
		// The explosion takes the current radius, which is the trigger's uniform scale.
		explosion.fRadius 		= RadiusTrigger.transform.localScale.x;
		explosion.fDamage 		= TOOLS_Balance.TB.iSelfDestructDamage;

		Die();
	}
	
	public void StartCraft()
	{
		print("StartCraft()");
		// Marks this post as the one crafting, so its own craft button stays hidden and it applies
		// the result when crafting ends.
		TP.bCraftTower 			= true;
		E.e.StartCraft( type );
	}
	
	/// <summary>
	/// sacrificedType is the sacrificed tower's type, not this tower's. 0 adds a magic damage type,
	/// 1 fixes damage to fCraftDamage, 2 sets the craft radius. Any other value only marks the tower
	/// as crafted.
	/// </summary>
	public void CraftUpgrade(int sacrificedType)
	{
		print("CraftUpgrade()");
		bCrafted = true;
		switch(sacrificedType){
			case 0:
				bMaxMagic 		= true;
				// This is always 1, the same damage type a magic tower's bullets carry as their
				// first type.
				iDamageType2	= sacrificedType + 1;
			break;
			case 1:
				bMaxDamage 		= true;
			break;
			case 2:
				bMaxRadius 		= true;
				ScaleUp();
			break;
		}
	}
	
	public void ChooseToCraft()
	{
		print("ChooseToCraft()");
		Die();
	}
	
	/* Attacking */
	public void Attack()
	{
		// Targets the enemy with the smallest fDistanceOnPath (the distance still to go), meaning
		// the one furthest along the path.
		if (lEnemiesInRange.Count > 0 && lEnemiesInRange[0] != null){
			
			Enemy closestEnemy = lEnemiesInRange[0];
			float fClosestDistance = closestEnemy.fDistanceOnPath;
			
			for (int i = 0; i < lEnemiesInRange.Count; i++)
			{
				if (lEnemiesInRange[i].fDistanceOnPath < fClosestDistance){
					closestEnemy = lEnemiesInRange[i];
					fClosestDistance = lEnemiesInRange[i].fDistanceOnPath;
				}
			}
			
			GameObject go = Instantiate(goBullet, transform.position, goBullet.transform.rotation) as GameObject;
			Bullet bullet = go.GetComponent<Bullet>();
			bullet.E = closestEnemy;
			bullet.T = this;
			
			// Bullet Speed
			bullet.fSpeed = TOOLS_Balance.TB.fShotSpeed[(int) TLS_Current.fAttackSpeed[iUpgradeLevel]];
			
			// Damage
			if(bMaxDamage == false){
				bullet.fDamage = TOOLS_Balance.TB.tower[type].iAttackPower[iUpgradeLevel];
			}
			else if(bMaxDamage == true){
				bullet.fDamage = TOOLS_Balance.TB.fCraftDamage;
			}
			
			// Damagetype
			bullet.iDamageType1 = type + 1;
			if(iDamageType2 > 0){
				bullet.iDamageType2 = iDamageType2;
			}
		
		}
		// An empty list sends the tower back to Waiting, so the next enemy to enter restarts the
		// attack.
		if (lEnemiesInRange.Count == 0){
			TS_Current = TowerState.Waiting;
		}
	}
	
	void Update()
	{
		iEnemiesInRange = lEnemiesInRange.Count;
	}
	
	void Die()
	{
		TP.Tower_Current 	= null;
		// Keeps the count TowerUI reads in step with the increment in Start.
		iTowersInGame--;
		Destroy(this.gameObject);
	}
}

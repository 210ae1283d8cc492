/*
 * Runs one tower-defense enemy that walks with a NavMeshAgent toward the object named PathEnd,
 * taking its stats from TOOLS_Balance by type. Normal enemies hurt the player on arrival and pay
 * gold when killed, while path objects just vanish on arrival. Tool mode clears normal enemies,
 * and leaving it clears path objects.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	
	public EnemyType ET;
	private int type;
	public EnemyState ES_Current;
	public HealthBar HB;
	public bool bPathObject;
	public float fHealth, fTotalHealth;
	public float fArmor;
	public float fGoldValue;
	public float fDamageToPlayer;
	public float fDistanceOnPath;
	public int iWeakness;

	private float timer;
	private float fixedSpeed;

	public Transform trGoal;
	private NavMeshAgent NMA;

	void Start () {
		NMA = GetComponent <NavMeshAgent>();
		trGoal = GameObject.Find("PathEnd").transform;

		// Each kind gets a tint and a row index from 0 to 4, and an unlisted kind keeps row 0.
		switch (ET) 
		{
			case EnemyType.Skeleton:
				renderer.material.color = Color.white;
				type = 0;
				break;
			
			case EnemyType.Orc:
				renderer.material.color = Color.green;
				type = 1;
				break;
			
			case EnemyType.Barbarian:
				renderer.material.color = Color.blue;
				type = 2;
				break;
			
			case EnemyType.DarkElf:
				renderer.material.color = Color.black;
				type = 3;
				break;
			
			case EnemyType.Dragon:
				renderer.material.color = Color.red;
				type = 4;
				break;
		}



		fHealth = TOOLS_Balance.TB.enemy[type].health;
		fArmor = TOOLS_Balance.TB.enemy[type].armor;
		fGoldValue = TOOLS_Balance.TB.enemy[type].goldValue;
		fDamageToPlayer = TOOLS_Balance.TB.enemy[type].damageToPlayer;
		iWeakness = TOOLS_Balance.TB.enemy[type].weakness;


		fTotalHealth = fHealth;

		if (bPathObject == false) {
			// Speed is looked up twice, since the row holds an index into fEnemySpeed. Path
			// objects keep the agent's own speed.
			NMA.speed = TOOLS_Balance.TB.fEnemySpeed[TOOLS_Balance.TB.enemy[type].speed];
		}
	}
	
	void FixedUpdate () {
		if (ES_Current == EnemyState.Alive) {
			// This is straight-line distance, not distance along the path, and being within 0.5
			// units counts as arrival.
			fDistanceOnPath = Vector3.Distance(transform.position, trGoal.position);
			NMA.destination = trGoal.position;
			if (fDistanceOnPath <= 0.5f) {
				if (bPathObject == false) DoDamage();
				else if (bPathObject == true) Die();
			}
		}
		if (bPathObject == false) 
		{
			if (TOOLS_TD.TTD.bToolMode == true) Die();
		}
		else if (bPathObject == true) 
		{
			if (TOOLS_TD.TTD.bToolMode == false) Die();
		}
	}

	public void TakeDamage ( float dmg, int type1, int type2, int type3) 
	{
		print ("damage type = " + type1);
		if (bPathObject == false) { 
			// Weakness 0 is none, and unused damage types are 0.
			if (iWeakness != 0 && (iWeakness == type1 || iWeakness == type2 || iWeakness == type3)) { 
					print ("weakness!");
					dmg *=2; 
				}

			// Armor is checked after weakness, against the doubled value. For example, 10 damage
			// against a weakness becomes 20, and armor of 25 then halves it back to 10.
			if (fArmor >= dmg) 
				{ 
					print ("armor!");
					dmg /=2; 
				}

			fHealth -= dmg;
			print ("dmg = " + dmg);
			HB.SetHealth(fHealth / fTotalHealth);
			// A second hit in the same step finds the enemy Dead and pays no more gold.
			if (fHealth <=0 && ES_Current != EnemyState.Dead) {
				GAME_TD.GTD.PlayerGold((int) fGoldValue);
				HB.SetHealth (0);
				Die ();
			}
		}
	}
	
	private void DoDamage() 
	{		
		GAME_TD.GTD.PlayerTakeDamage(TOOLS_Balance.TB.enemy[type].damageToPlayer);
		Die();
	}

	private void Die() 
	{
		// Guards against dying twice, so E.e.EnemyDie and Destroy run once per enemy.
		if (ES_Current != EnemyState.Dead) {
			ES_Current = EnemyState.Dead;
			E.e.EnemyDie(this);
			Destroy(gameObject);
		}
	}
}

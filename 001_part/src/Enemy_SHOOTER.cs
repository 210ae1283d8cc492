/*
 * Runs one shooter-mode enemy that moves along x at fSpeed only while the game is in Play. Stats
 * come from the balance row for its type and level unless Target is set. A hit lowers health and
 * stuns, and at zero or below the enemy scores and is destroyed. In non-debug builds, reaching the
 * EnemyCatcher costs the player its remaining health instead.
 */
using UnityEngine;

/// <summary>
/// One row of per-level enemy stats, serializable so the balance arrays show in the inspector.
/// </summary>
[System.Serializable]
public class EnemyShooter
{
	public float fSpeed;
	public int iHealth;
	public float fStunTime;
	public int iScoreValue;
}

public class Enemy_SHOOTER : MonoBehaviour 
{
	public delegate void DDie();
	public DDie dDie;
	
	/// <summary>
	/// Counts enabled enemies across all instances. Destroy disables the object, so each death
	/// lowers the count.
	/// </summary>
	public static int iEnemiesInLevel;
	public EnemyShooter ES_Type;
	public int iEnemyType;
	
	public int iHealth;
	public int iTotalHealth;
	
	public float fSpeed;
	public float fStunTime;
	public float fInitialColliderSize;
	
	public GameObject[] goHealthBlocks;
	
	public GameObject goScorePopUp;
	public GameObject goChargePopUp;
	public GameObject goHeartHitFlash;
	public GameObject goDeathParticles;
	public GameObject goDamagePopUp;
	
	public ForcePushNew FPN;
	public SpriteAnimation frameAnimation;
	
	public bool bStunned;
	public bool bDead;
	public bool bStar;
	public bool Target;
	
	public bool bTriggeredLandMine;
	
	void OnEnable()
	{
		Game_SHOOTER.GS.dOnReset += Die;
		Game_SHOOTER.GS.dOnLevelSelect += Die;
		Game_SHOOTER.GS.dOnPlay += UnPause;
		iEnemiesInLevel++;
	}
	void OnDisable()
	{
		Game_SHOOTER.GS.dOnReset -= Die;
		Game_SHOOTER.GS.dOnLevelSelect -= Die;
		Game_SHOOTER.GS.dOnPlay -= UnPause;
		iEnemiesInLevel--;
	}

	void Start () 
	{
		fInitialColliderSize = GetComponent<BoxCollider>().size.x;
		// Types 1 to 4 pick a table, and any other value, or Target, keeps the ES_Type set in the
		// inspector.
		if (!Target)
		{
			switch(iEnemyType)
			{
				case 1:
					ES_Type = GameBalance_SHOOTER.GBS.Enemy1[GLOBAL_SHOOTER.iLevel];
					break;
				case 2:
					ES_Type = GameBalance_SHOOTER.GBS.Enemy2[GLOBAL_SHOOTER.iLevel];
					break;
				case 3:
					ES_Type = GameBalance_SHOOTER.GBS.Enemy3[GLOBAL_SHOOTER.iLevel];
					break;
				case 4:
					ES_Type = GameBalance_SHOOTER.GBS.Enemy4[GLOBAL_SHOOTER.iLevel];
					break;
			}
		}
		
		fSpeed = ES_Type.fSpeed;
		if (frameAnimation != null)
		{
			frameAnimation.fInterval = 0.05f/fSpeed;
		}
		
		iHealth = ES_Type.iHealth;
		fStunTime = ES_Type.fStunTime;
		iTotalHealth = iHealth;
		ShowHealth(iHealth);
		Time.timeScale = 1;
	}
	
	public int iFreezeTriggersImTouching;
	void OnTriggerEnter(Collider other)
	{
		if (other.name == "EnemyCatcher")
		{
			if (Debug.isDebugBuild == false)
				Attack();
		}
		// Full blasts deal the level's ExplosionDamage and mini blasts deal 1. Any collider tagged
		// Explosion needs an Explosion_SHOOTER.
		if (other.tag == "Explosion")
		{
			bool bMini = other.GetComponent<Explosion_SHOOTER>().bMini;
			if (bMini == false)
			{
				TakeDamage(other.GetComponent<Transform>().position, GameBalance_SHOOTER.GBS.ExplosionDamage[GLOBAL_SHOOTER.iLevel], false);
			}
			else if (bMini == true)
			{
				TakeDamage(other.GetComponent<Transform>().position, 1, false);
			}
		}
	}
	
	public void LandMineDeath()
	{
		Score();
		Die();
	}
	
	public void TakeDamage(Vector3 v3HitPos, int iDamage, bool star)
	{
		if (iDamage >= 100)
			goHeartHitFlash.SetActive(true);
		iHealth -= iDamage;
		ShowHealth(iHealth);
		if (iHealth > 0)
		{
			Stun(fStunTime);
			SoundController.SC.Play("Hit");
		}
		// Death skips the stun, because UnStun runs now and then scores and destroys. For example,
		// health 3 hit for 2 is stunned at 1, and another hit for 2 leaves -1 and kills it.
		if (iHealth <= 0)
		{
			UnStun();
			SoundController.SC.Play("Die");
		}
	}
	public void ShowHealth(int iCurrentHealth)
	{
		for (int i = 0; i < goHealthBlocks.Length; i++)
		{
			// Only the block whose index equals health is shown. Health 2 shows block 2, and
			// health below 0 or past the array end shows none.
			if (iCurrentHealth == i)
			{	
				goHealthBlocks[i].SetActive(true);
			}
			else
			{
				goHealthBlocks[i].SetActive(false);
			}
		}
	}

	public void Freeze()
	{
		SoundController.SC.Play("EnemyFreeze");
		// Overlapping freeze zones are counted, so speed drops to a third and returns only when
		// the last zone calls UnFreeze.
		iFreezeTriggersImTouching++;
		fSpeed = ES_Type.fSpeed/3;
		if (frameAnimation != null)
		{
			frameAnimation.fInterval = 0.05f/fSpeed;
		}
	}
	
	public void UnFreeze()
	{
		iFreezeTriggersImTouching--;
		if (iFreezeTriggersImTouching == 0)
		{
			fSpeed = ES_Type.fSpeed;
			if (frameAnimation != null)
			{
				frameAnimation.fInterval = 0.05f/fSpeed;
			}
		}
	}
	
	public void Stun(float stuntime)
	{
		bStunned = true;
		if (frameAnimation != null)
		{
			frameAnimation.bAnimate = false;
		}
		// Each call queues its own UnStun without cancelling earlier ones. The collider stays 1 by
		// 1 by 1 until UnStun restores the start width.
		Invoke("UnStun", stuntime);
		if (Target == false && rigidbody.isKinematic == false)
		{
			rigidbody.velocity = new Vector3(0,0,0);
		}
		GetComponent<BoxCollider>().size = new Vector3(1,1,1);
	}
	public void UnStun()
	{
		GetComponent<BoxCollider>().size = new Vector3(fInitialColliderSize,1,1);
		if (frameAnimation != null)
		{
			frameAnimation.bAnimate = true;
		}
		bStunned = false;
		if (iHealth <= 0)
		{
			Score();
			Die();
		}
	}
	
	void UnPause()
	{
		if (Target == false)
		{
			rigidbody.isKinematic = false;
		}
	}
	
	void FixedUpdate()
	{
		// Outside Play the body goes kinematic and stops, and UnPause on dOnPlay undoes this for
		// non-target enemies.
		if (Game_SHOOTER.GS.SS_Current != ShooterState.Play)
		{
			if (Target == false)
			{
				rigidbody.isKinematic = true;
			}
			return;
		}
		
		if (bStunned == false)
		{
			rigidbody.velocity = new Vector3(fSpeed,0,0);
		}
	}
	
	void Attack()
	{
		DamagePopUp();
		Game_SHOOTER.GS.TakeDamage(iHealth);
		SoundController.SC.Play("LoseLife");
		Die();
	}
	
	void DamagePopUp()
	{
		GameObject go = Instantiate(goDamagePopUp, transform.position+new Vector3(0,1.5f,0), goDamagePopUp.transform.rotation) as GameObject;
		go.GetComponent<TextMesh>().text = "-" + iHealth;
	}
	
	void Score()
	{
		// An enemy hit again in the frame it died (two blasts, or a blast and a mine) scores once.
		if (bDead)
		{
			return;
		}
		Instantiate(goDeathParticles, FPN.transform.position, goDeathParticles.transform.rotation);
		// AddScore gets the raw value but the popup shows it times 100, so 5 adds 5 and reads 500.
		Game_SHOOTER.GS.AddScore(ES_Type.iScoreValue);
		GameObject go = Instantiate(goScorePopUp, transform.position, goScorePopUp.transform.rotation) as GameObject;
		go.GetComponent<TextMesh>().text = string.Empty + ES_Type.iScoreValue*100; //score * 100;
		if (Target == false)
		{
			ShooterAbilityType spawntype = AbilityController_SHOOTER.ACS.GetRandomDropType();
			if (spawntype != ShooterAbilityType.None)
			{
				//spawn PowerIcon prefab based on what's avail
				GameObject goPowerIcon = Instantiate(goChargePopUp, go.transform.position + new Vector3(0,2,0), goChargePopUp.transform.rotation) as GameObject;
				// This is set before the pop-up's Start runs, which reads it to find its UI slot.
				goPowerIcon.GetComponent<ChargePopUp>().CurrentType = spawntype;
			}
		}
	}

	void Die()
	{
		// The bDead guard lets the several death paths destroy the enemy once and raise dDie once.
		if (bDead == false)
		{
			bDead = true;
			if (frameAnimation != null)
			{
				frameAnimation.bAnimate = false;
			}
			if (dDie != null)
			{
				dDie();
			}
			Destroy(gameObject);
		}
	}
}

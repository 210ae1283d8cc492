/*
 * A placed land mine that arms when an enemy walks into its trigger, blinks for half a second and
 * then blasts every enemy it has recorded in range. After each blast it holds the Explode state
 * for one second, then returns to Waiting until its explosion count reaches zero. At that point it
 * frees its MineSpot and destroys itself. A new level or a return to the level-selection screen
 * removes it the same way.
 */
using UnityEngine;

public class LandMine_SHOOTER : MonoBehaviour
{
	public LandMineState CurrentState;
	
	public Color cWaiting;
	public Color cTriggered;
	public Color cExplode;
	
	public Transform trTrigger;
	
	float fTimer;
	
	/// <summary>
	/// Blasts left. Each Explode takes one, and Waiting destroys the mine once the count reaches 0,
	/// so the default of 3 gives three blasts.
	/// </summary>
	public int iExplosions = 3;
	bool blink;
	
	public TextMesh tmExplosions;
	
	public MineSpot ms;
	
	/// <summary>
	/// Fixed-size slots for the enemies now inside the trigger. AddToList fills the first empty
	/// slot and drops the enemy if no slot is free, so the array length set in the Inspector caps
	/// how many enemies one blast can kill.
	/// </summary>
	public Enemy_SHOOTER[] enemy;
	
	public TriggerOnOff trigger;
	
	public Renderer reLandMine;
	public Renderer reAOE;
	
	public GameObject goParticleWave;
	
	void OnEnable()
	{
		Waves_SHOOTER.WS.dOnNewLevel += NewLevel;
		LevelButtons.LB.dOnLevelSelectionScene += Die;
	}
	
	void OnDisable()
	{
		Waves_SHOOTER.WS.dOnNewLevel -= NewLevel;
		LevelButtons.LB.dOnLevelSelectionScene -= Die;
	}
	
	void Start()
	{
		print("Start()");
		reAOE.material.color = cWaiting;
		tmExplosions.text = "" + iExplosions;
		
		trigger.dOnTriggerEnterOther += TriggerEnter;
		trigger.dOnTriggerExitOther += TriggerExit;
	}
	
	void NewLevel()
	{
		Die();
	}
	
	void TriggerEnter(Collider other)
	{
		if(other.tag == "Enemy")
		{
			// Only an enemy's first mine contact can arm a mine, but a showing blast kills any
			// arriving enemy; the enemy is still recorded so later blasts from this mine can kill it.
			if(other.GetComponent<Enemy_SHOOTER>().bTriggeredLandMine == false || CurrentState == LandMineState.Explode)
			{
				other.GetComponent<Enemy_SHOOTER>().bTriggeredLandMine = true;
				Triggered(other);
			}
			AddToList(other);
		}
	}
	
	
	void TriggerExit(Collider other)
	{
		if(other.tag == "Enemy")
		{
			RemoveFromList(other);
		}
	}
	
	void AddToList(Collider other)
	{
		for(int i = 0; i < enemy.Length; i++)
		{
			if(enemy[i] == null)
			{
				enemy[i] = other.GetComponent<Enemy_SHOOTER>();
				break;
			}
		}
	}
	
	
	
	/// <summary>
	/// Clears every slot holding this enemy, not only the first.
	/// </summary>
	void RemoveFromList(Collider other)
	{
		for(int i = 0; i < enemy.Length; i++)
		{
			if(enemy[i] == other.GetComponent<Enemy_SHOOTER>())
			{
				enemy[i] = null;
			}
		}
	}
	
	
	
	void Waiting()
	{
		goParticleWave.SetActive(false);
		reLandMine.material.color = Color.white;
		if(iExplosions > 0)
		{
			CurrentState = LandMineState.Waiting;
			reAOE.material.color = cWaiting;
		}
		if(iExplosions == 0)
		{
			Die();	
		}
	}
	
	
	public void Triggered(Collider other)
	{
		switch(CurrentState)
		{
				
			// Arming only happens from Waiting. An enemy entering while the mine is already
			// Triggered is just recorded, and the pending blast catches it.
			case LandMineState.Waiting :
				
				CurrentState = LandMineState.Triggered;
				reAOE.material.color = cTriggered;
					
				InvokeRepeating("Blink",0,.5f);
				SoundController.SC.Play("MineTriggered");
				
				break;
				
				
			case LandMineState.Explode :
				other.GetComponent<Enemy_SHOOTER>().LandMineDeath();
				break;
		}
	}
	
	void Blink()
	{
		
		blink = !blink;
		
		switch(blink)
		{
			case false : 
				reLandMine.material.color = Color.white;
				break;
			case true : 
				reLandMine.material.color = Color.red;
				break;
		}
	}
	
	
	void Update()
	{
		if(CurrentState != LandMineState.Triggered)
		{
			return;
		}
		else
		{
			fTimer += Time.deltaTime;
			
			// The Triggered state lasts 0.5 s of play time before the blast fires. Resetting
			// fTimer lets the next arming start counting from zero.
			if(fTimer >= .5f)
			{
				fTimer = 0f;
				Explode();	
			}
			
		}
	}
	
	void Explode()
	{ 
		goParticleWave.SetActive(true);
		
		
		
		CancelInvoke("Blink");
		
		reAOE.material.color = cExplode;
		CurrentState = LandMineState.Explode;
		
		KillEnemies();
		
		iExplosions--;
		tmExplosions.text = "" + iExplosions;
		
		// During this one-second Explode window, enemies that enter die on contact. Waiting then
		// decides whether the mine survives.
		Invoke("Waiting", 1f);
		
		SoundController.SC.Play("Explosion");
		CameraShake.CS.Shake(3);
		
	}
	
	
	
	void KillEnemies()
	{
		for(int i = 0; i < enemy.Length;i++)
		{
			if(enemy[i] != null)
			{
				enemy[i].LandMineDeath();
			}
		}
	}
	
	
	void Die()
	{
		ms.RemoveLandMine();
		Destroy(gameObject);
	}
	
}

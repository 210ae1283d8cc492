/*
 * Endless-mode variant of Health that uses a fixed iEndlessHealth instead of the per-level
 * maximum. Reset does nothing unless GameStates_RESCUER reports endless mode. DealDamage skips the
 * bEnabled check and the iFallen count, but otherwise fires the same delegates and clamps the same
 * way.
 */
using UnityEngine;

public class HealthEndless : Health {
	public static HealthEndless HE;
	public int iEndlessHealth;

	// Use this for initialization
	void Awake () {
		HE = this;
	}

	public override void Reset()
	{
		if(!GameStates_RESCUER.GSR.bEndlessMode)
		{
			return;
		}

		iCurrentHealth = iEndlessHealth;
		HB.SetHealth(iCurrentHealth/(float)iEndlessHealth);
		tmHealthText.text = "" + iCurrentHealth;
	}

	public override void DealDamage(int dmg)
	{
		iCurrentHealth += dmg;
		//Gained health
		if(dmg > 0)
		{
			if(dOnGainHealth != null)
			{
				dOnGainHealth();
			}
		}
		if(dmg < 0 )
		{
			if(dOnDamage != null)
			{
				dOnDamage();
			}
		}
		//Check for max health
		if(iCurrentHealth > iEndlessHealth)
		{
			iCurrentHealth = iEndlessHealth;
		}
		//Check for no health
		if(iCurrentHealth <= 0)
		{
			iCurrentHealth = 0;
			print ("Health Die()");
			//Die
			if(dOnDie != null)
			{
				dOnDie();
			}
		}
		HB.SetHealth(iCurrentHealth/(float)iEndlessHealth);
		tmHealthText.text = "" + iCurrentHealth;
	}
}

/*
 * Keeps the player's health for the current level and reports changes through three delegates.
 * Reset runs on the start-game event and refills health from iTotalHealh at GameStates' level
 * index. DealDamage adds a signed amount, fires the gain or damage delegate, clamps to the level
 * maximum and to zero, and fires dOnDie at zero. Both do nothing unless bEnabled, and both refresh
 * the bar fraction and the text.
 */
using UnityEngine;

public class Health : MonoBehaviour {
	public static Health H;
	public delegate void DHealthState();
	public DHealthState dOnDie;
	public DHealthState dOnDamage;
	public DHealthState dOnGainHealth;

	public int[] iTotalHealh;
	public int iCurrentHealth;
	public TextMesh tmHealthText;
	/// <summary>
	/// Counts damage hits since the last Reset.
	/// </summary>
	public int iFallen;
	public HealthBar HB;

	public bool bEnabled;
	
	void OnDisable()
	{
		GameStates.GS.dOnStartGame -= Reset;
	}
	
	void Awake()
	{
		H = this;
	}
	
	void OnEnable()
	{
		GameStates.GS.dOnStartGame += Reset;	
	}

	public void Enable(bool onoff)
	{
		bEnabled = onoff;
	}

	public virtual void Reset()
	{
		if(!bEnabled)
		{
			return;
		}

		print("Reset");
		iCurrentHealth = iTotalHealh[GameStates.GS.iLevel];
		HB.SetHealth(iCurrentHealth/(float)iTotalHealh[GameStates.GS.iLevel]);
		tmHealthText.text = "" + iCurrentHealth;
		iFallen = 0;
	}

	public virtual void DealDamage(int dmg)
	{
		if(!bEnabled)
		{
			return;
		}

		// Positive dmg heals and negative dmg hurts; e.g. 3 health with dmg -5 gives -2, which is
		// clamped to 0, and dOnDie fires.
		iCurrentHealth += dmg;
		//Gained health
		if(dmg > 0)
		{
			if(dOnGainHealth != null)
			{
				dOnGainHealth();
			}
		}
		if(dmg < 0)
		{
			iFallen++;
			if(dOnDamage != null)
			{
				dOnDamage();
			}
		}
		//Check for max health
		if(iCurrentHealth > iTotalHealh[GameStates.GS.iLevel])
		{
			iCurrentHealth = iTotalHealh[GameStates.GS.iLevel];
		}
		//Check for no health
		if(iCurrentHealth <= 0)
		{
			iCurrentHealth = 0;
			//Die
			if(dOnDie != null)
			{
				dOnDie();
			}
		}
		HB.SetHealth(iCurrentHealth/(float)iTotalHealh[GameStates.GS.iLevel]);
		tmHealthText.text = "" + iCurrentHealth;
	}
}

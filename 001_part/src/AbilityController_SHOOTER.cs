/*
 * Tracks which of three abilities are unlocked and how many charges of each are held, and keeps
 * their counters and icons current. PowerIcon events set the unlock flags, and the game's start
 * event shows controls by level. Enemies ask GetRandomDropType what to drop, and each ChargePopUp
 * flies to the slot from GetUITarget and then calls the matching Add method.
 */
using UnityEngine;

public class AbilityController_SHOOTER : MonoBehaviour 
{
	public delegate void DMakeAvailable();
	public static AbilityController_SHOOTER ACS;
	public DMakeAvailable dOnMakeAvailable;
	
	public bool bChargeShot;
	public bool bLandMine;
	public bool bTimeFreeze;
	
	public PowerIcon piChargeShot;
	public PowerIcon piLandMine;
	public PowerIcon piTimeFreeze;
	public Transform trChargeUI;
	public Transform trLandMineUI;
	public Transform trTimeFreezeUI;
	
	public TextMesh tmChargeTotal;
	public TextMesh tmLandMineTotal;
	public TextMesh tmTimeFreezeTotal;
	
	public TextMesh tmChargeCurrent;
	public TextMesh tmLandMineCurrent;
	public TextMesh tmTimeFreezeCurrent;
	
	public int iChargeAmount;
	public int iLandMineAmount;
	public int iTimeFreezeAmount;
	
	public Color cChargeColor;
	public Color cLandMineColor;
	public Color cFreezeColor;
	
	public GameObject goLandMine;
	public GameObject goFreezeShot;

	void Awake()
	{
		ACS = this;
	}
	
	/// <summary>
	/// Game_SHOOTER.GS must be assigned before this component is enabled, since the subscription
	/// dereferences it.
	/// </summary>
	void OnEnable()
	{
		Game_SHOOTER.GS.dOnStartGame += SetAvailability;
	}
	void OnDisable()
	{
		Game_SHOOTER.GS.dOnStartGame -= SetAvailability;
	}
	void Start()
	{
		piChargeShot.dOnBecameAvailable += SetChargeShot;
		piLandMine.dOnBecameAvailable += SetLandMine;
		piTimeFreeze.dOnBecameAvailable += SetTimeFreeze;
		SetColors();
	}
	void SetChargeShot()
	{
		bChargeShot = true;
	}
	void SetLandMine()
	{
		bLandMine = true;
	}
	void SetTimeFreeze()
	{
		bTimeFreeze = true;
	}
	
	/// <summary>
	/// Land mine controls show from level 2 and freeze controls from level 3, so at level 2
	/// goLandMine is active and goFreezeShot is not.
	/// </summary>
	void SetAvailability()
	{
		print("SetAvailability()");
		if (GLOBAL_SHOOTER.iLevel < 2)
			goLandMine.SetActive(false);
		if (GLOBAL_SHOOTER.iLevel >= 2)
			goLandMine.SetActive(true);
		
		if (GLOBAL_SHOOTER.iLevel < 3)
			goFreezeShot.SetActive(false);
		if (GLOBAL_SHOOTER.iLevel >= 3)
			goFreezeShot.SetActive(true);
		
		tmChargeCurrent.text = string.Empty + iChargeAmount;
		tmLandMineCurrent.text = string.Empty + iLandMineAmount;
		tmTimeFreezeCurrent.text = string.Empty + iTimeFreezeAmount;
	}
	/// <summary>
	/// ChargePopUp copies these colors, so pickups match their slots.
	/// </summary>
	void SetColors()
	{
		trChargeUI.renderer.material.color = cChargeColor;
		trLandMineUI.renderer.material.color = cLandMineColor;
		trTimeFreezeUI.renderer.material.color = cFreezeColor;
	}
	
	/// <summary>
	/// Any type without a slot, such as None, gets null.
	/// </summary>
	public Transform GetUITarget(ShooterAbilityType type)
	{
		switch(type)
		{
			case ShooterAbilityType.ChargeShot:
				return trChargeUI;				
			case ShooterAbilityType.LandMine:
				return trLandMineUI;			
			case ShooterAbilityType.TimeFreeze:
				return trTimeFreezeUI;				
		}
		return null;
	}
	
	public ShooterAbilityType GetRandomDropType()
	{
		// A 0-99 roll below the level's DropPercentage gives None. With 30, rolls 0 to 29 drop
		// nothing and rolls 30 to 99 go on to pick a type.
		int iRand = Random.Range(0, 100);
		if (iRand < GameBalance_SHOOTER.GBS.DropPercentage[GLOBAL_SHOOTER.iLevel])
		{
			return ShooterAbilityType.None;
		}
		else
		{
			int iTypeRoll = Random.Range(0, 100);
			// When only charge shot is unlocked, every drop is a charge. With charge shot locked,
			// or with an unlock mix not matched below, the method ends in None.
			if (bChargeShot == true && bLandMine == false && bTimeFreeze == false)
			{
				return ShooterAbilityType.ChargeShot;			
			}
			if (bChargeShot == true && bLandMine == true && bTimeFreeze == false)
			{
				// The split is 75 to 25. A roll of 75 to 99 at level 1 or below matches nothing
				// and returns None.
				if (iTypeRoll >= 0 && iTypeRoll < 75)//75
				{
					return ShooterAbilityType.ChargeShot;
				}
				else if (iTypeRoll >= 75 && iTypeRoll < 100 && GLOBAL_SHOOTER.iLevel > 1)//25
				{
					print("level = " + GLOBAL_SHOOTER.iLevel);
					return ShooterAbilityType.LandMine;
				}
			}
			if (bChargeShot == true && bLandMine == true && bTimeFreeze == true)
			{
				// The split is 60, 20, 20, and the last band drops a time freeze only above level
				// 2.
				if (iTypeRoll >= 0 && iTypeRoll < 60)//60
				{
					return ShooterAbilityType.ChargeShot;
				}
				else if (iTypeRoll >= 60 && iTypeRoll < 80)
				{
					return ShooterAbilityType.LandMine;
				}
				else if (iTypeRoll >= 80 && iTypeRoll < 100 && GLOBAL_SHOOTER.iLevel > 2)
				{
					return ShooterAbilityType.TimeFreeze;
				}
			}
		}
		return ShooterAbilityType.None;
	}
	
	public void AddCharge(int iAmount)
	{
		// An add that would pass the level's ChargeLimit is dropped whole, so with limit 3 and 3
		// held, adding 1 leaves 3. The land mine and freeze methods follow the same rule with
		// their own limits.
		if (iChargeAmount+iAmount <= GameBalance_SHOOTER.GBS.ChargeLimit[GLOBAL_SHOOTER.iLevel])
		{
			iChargeAmount+= iAmount;
			tmChargeCurrent.text = string.Empty + iChargeAmount;
			tmChargeTotal.text = "/"+ GameBalance_SHOOTER.GBS.ChargeLimit[GLOBAL_SHOOTER.iLevel];
		}
		// This runs even when the add was refused, so an Available icon with charges held is
		// readied.
		if (iChargeAmount >= 1 && piChargeShot.CurrentState == PowerIconState.Available)
		{
			piChargeShot.Ready();
		}
	}
	
	public void AddLandMine(int iAmount)
	{
		if (iLandMineAmount+iAmount <= GameBalance_SHOOTER.GBS.LandMineLimit[GLOBAL_SHOOTER.iLevel])
		{		
			iLandMineAmount+= iAmount;
			tmLandMineCurrent.text = string.Empty + iLandMineAmount;
			tmLandMineTotal.text = "/"+ GameBalance_SHOOTER.GBS.LandMineLimit[GLOBAL_SHOOTER.iLevel];
		}
		if (iLandMineAmount >= 1 && piLandMine.CurrentState == PowerIconState.Available)
		{
			piLandMine.Ready();
		}
	}
	
	public void AddTimeFreeze(int iAmount)
	{
		if (iTimeFreezeAmount+iAmount <= GameBalance_SHOOTER.GBS.TimeFreezeLimit[GLOBAL_SHOOTER.iLevel])
		{
			iTimeFreezeAmount+= iAmount;
			tmTimeFreezeCurrent.text = string.Empty + iTimeFreezeAmount;
			tmTimeFreezeTotal.text = "/"+ GameBalance_SHOOTER.GBS.TimeFreezeLimit[GLOBAL_SHOOTER.iLevel];
		}
		if (iTimeFreezeAmount >= 1 && piTimeFreeze.CurrentState == PowerIconState.Available)
		{
			piTimeFreeze.Ready();
		}
	}
}

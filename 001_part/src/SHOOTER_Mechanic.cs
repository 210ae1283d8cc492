/*
 * Turns mouse releases into the player's selected ability: a normal volley, a charged shot or a
 * time freeze. Land mines are placed through PlaceLandMine with a MineSpot. The selection lives in
 * CurrentSelection, whose setter raises dOnChangeSelection so each PowerIcon can redraw. Every
 * successful use resets the selection to NormalShot. Each special ability requires its PowerIcon
 * to be Ready, spends one use through AbilityController_SHOOTER, then moves the icon to CoolDown
 * if uses remain or back to Available if none do. Update tracks the pointer every frame but fires
 * only during Play or Tutorial, and only while the pointer is outside the trigger's zone.
 */
using UnityEngine;

public class SHOOTER_Mechanic : MonoBehaviour {
	
	public static SHOOTER_Mechanic SM;	
	public delegate void ChangeSelection(ShooterAbilityType type);
	public ChangeSelection dOnChangeSelection;
	public ShooterAbilityType currentSelection;
	/// <summary>
	/// The setter raises the event even when the value does not change, so icons refresh on every
	/// assignment.
	/// </summary>
	public ShooterAbilityType CurrentSelection {
		get {
			return currentSelection;
		}
		set {			
			currentSelection = value;
			if (dOnChangeSelection != null) {
				dOnChangeSelection(value);
			}
		}
	}
	public Transform trMousePosition;
	public Transform trShotSpawnPos;
	public GameObject goShot, goLandMine;
	float fTapTime;
	public GameObject goTouchParticles, goTouchCharged, goCrossHairs;
	public int iChargeAmount;
	public TextMesh tmCharges, tmTotalCharges;
	public PowerIcon piNormalShot, piChargeShot, piLandMine, piTimeFreeze;	
		
	public ButtonUI NormalShotButton, ChargeButton, LandMineButton, TimeFreezeButton;
	public TriggerOnOff trigger;
	public bool bOffLimits;	
	
	public bool bWindowOpen;	
	
	void Awake() {
		SM = this;
	}
	
	void Start() {
		CurrentSelection = ShooterAbilityType.NormalShot;
		// ChargeLimit, NormalChargeTime and the other GameBalance_SHOOTER tables are indexed by
		// the current level, so each needs an entry at index iLevel.
		tmTotalCharges.text = "/"+GameBalance_SHOOTER.GBS.ChargeLimit[GLOBAL_SHOOTER.iLevel];						
	
		Game_SHOOTER.GS.dOnStartGame += Tutorial;
		Tutorial_SHOOTER.TS.dOnEndOfTutorial += TutorialOff;
		ChargeButton.dOnMouseUpValue += SelectAbility;
		LandMineButton.dOnMouseUpValue += SelectAbility;
		TimeFreezeButton.dOnMouseUpValue += SelectAbility;
		NormalShotButton.dOnMouseUpValue += SelectAbility;
		piNormalShot.fCoolDownTime = GameBalance_SHOOTER.GBS.NormalChargeTime[GLOBAL_SHOOTER.iLevel];
		trigger.dOnTriggerEnter += OffLimitsOn;
		trigger.dOnTriggerExit += OffLimitsOff;

	}

	
	void Tutorial() {
		
		print(GLOBAL.BShowedTutorial_SHOOTER);
		if (!GLOBAL.BShowedTutorial_SHOOTER) {
			// Until the tutorial has been shown, this class's own count is set to 1000, and
			// TutorialOff returns it to 0. Charged shots spend AbilityController_SHOOTER's
			// iChargeAmount instead, which is a separate count.
			iChargeAmount = 1000;
		}
	}
	
	void TutorialOff() {
		iChargeAmount = 0;
	}
		
	public int iShotCount;
	public Vector3 v3StaticMousePos;
	
	void Update() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// Takes the point 10 units along the camera ray and flattens it onto z = 0. Shots aim at
		// that point.
		trMousePosition.position = new Vector3(ray.GetPoint(10).x,ray.GetPoint(10).y,0);		
			
		if (Game_SHOOTER.GS.SS_Current == ShooterState.Play || Game_SHOOTER.GS.SS_Current == ShooterState.Tutorial) {
			// Fires on button release, and not while the trigger zone has set bOffLimits.
			if (Input.GetMouseButtonUp(0) && !bOffLimits) {				
				UseAbility();
				
			}
		}
	}
	
	void OffLimitsOn() {
		bOffLimits = true;
	}
	
	void OffLimitsOff() {
		bOffLimits = false;
	}
	
	public void ResetCharges() {
		iChargeAmount = 0;
		tmCharges.text = string.Empty+iChargeAmount;
		tmTotalCharges.text = "/"+GameBalance_SHOOTER.GBS.ChargeLimit[GLOBAL_SHOOTER.iLevel];
	}
	
	public bool CheckSelection(ShooterAbilityType type) {
		if (type == CurrentSelection) {
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// The button sends its ability as a float, which is truncated to 0 normal, 1 charge, 2 land
	/// mine or 3 time freeze. Pressing the button of the selected ability again returns to
	/// NormalShot. Any other value changes nothing, but the select sound still plays.
	/// </summary>
	public void SelectAbility(float type) {
		print("SelectAbility = "+type);		
		SoundController.SC.Play("SelectAbility");
		switch ((int)type) {
		case 0 : //NormalShot
					CurrentSelection = ShooterAbilityType.NormalShot;
					break;
		case 1 : //ChargeButton Pressed							
					if (CurrentSelection == ShooterAbilityType.ChargeShot) {
						CurrentSelection = ShooterAbilityType.NormalShot;
					}else{
						CurrentSelection = ShooterAbilityType.ChargeShot;
					}					
					break;
		case 2 : //LandMineButton Pressed
					if (CurrentSelection == ShooterAbilityType.LandMine) {
						CurrentSelection = ShooterAbilityType.NormalShot;
					}else{
						CurrentSelection = ShooterAbilityType.LandMine;
					}
					break;
		case 3 : //TimeFreezeButton Pressed
					if (CurrentSelection == ShooterAbilityType.TimeFreeze) {
						CurrentSelection = ShooterAbilityType.NormalShot;
					}else{
						CurrentSelection = ShooterAbilityType.TimeFreeze;
					}
					break;		
		}
	}
	
	private void UseAbility() {
		print("UseAbility");
		
		// LandMine has no case, so a release with the land mine selected fires nothing here.
		switch (CurrentSelection) {
		case ShooterAbilityType.NormalShot:
			if (piNormalShot.CurrentState == PowerIconState.Ready) {
				StartShot();
			}						
			break;
		case ShooterAbilityType.ChargeShot: 
					ChargeShot();
			break;
		case ShooterAbilityType.TimeFreeze:
					TimeFreeze();
			break;		
		}
	}
	
	private void StartShot() {

		if (bWindowOpen) {
			return;
		}
		iShotCount = 0;
		// Only x follows the pointer. The spawn keeps its own y and z, so shots launch from a
		// fixed line toward the pointer.
		trShotSpawnPos.position = new Vector3(trMousePosition.position.x, trShotSpawnPos.position.y, trShotSpawnPos.position.z);
		
		// Captured once, so every shot in the volley aims at the release point even if the pointer
		// moves during the 0.25 s delays.
		v3StaticMousePos = trMousePosition.position;
		Shoot();		
		// The cooldown starts right after the first shot. The follow-up shots arrive through
		// Invoke while it runs.
		piNormalShot.CoolDown(GameBalance_SHOOTER.GBS.NormalChargeTime[GLOBAL_SHOOTER.iLevel]);
	}
	
	private void Shoot() {
		SoundController.SC.Play("Shoot");
		SoundController.SC.Play("AirBlast");
		
		SpawnShot();

		CurrentSelection = ShooterAbilityType.NormalShot;
	}
	
	private void SpawnShot() {
		
		GameObject go = Instantiate(goShot, trShotSpawnPos.position, goShot.transform.rotation) as GameObject;
		Shot shot = go.GetComponent<Shot>();					
		shot.v3EndPos = v3StaticMousePos;
		
		iShotCount++;
		
		// The volley size equals the level. At iLevel 3, shots 1 and 2 each schedule another after
		// 0.25 s and shot 3 stops, giving three shots. At level 0 or 1 a single shot fires.
		if (iShotCount < GLOBAL_SHOOTER.iLevel) {
			Invoke("Shoot", 0.25f);
		}
		
	}
	
	private void ChargeShot() {
		
		print("ChargeShot()");
		// These sounds play before the window and Ready checks, so they are heard even when no
		// shot is fired.
		SoundController.SC.Play("Bang");		
		SoundController.SC.Play("AirBlast");
		
		if (bWindowOpen) {
			return;
		}
				
		if (piChargeShot.CurrentState != PowerIconState.Ready) {
			return;
		}
			
		trShotSpawnPos.position = new Vector3(trMousePosition.position.x, trShotSpawnPos.position.y, trShotSpawnPos.position.z);
		
		GameObject go = Instantiate(goShot, trShotSpawnPos.position, goShot.transform.rotation) as GameObject;
		Shot shot = go.GetComponent<Shot>();					
		shot.v3EndPos = trMousePosition.position;
		
		// The icon is updated from the count left after this call. At 1 or more, the Ready icon
		// starts the level's SuperChargeTime cooldown. At 0 or less, it returns to Available,
		// which disables its input until more uses are granted.
		AbilityController_SHOOTER.ACS.AddCharge(-1);
		shot.bChargedShot = true;
		
		
		
		if (AbilityController_SHOOTER.ACS.iChargeAmount >= 1) {
			
			switch(piChargeShot.CurrentState) {
			case PowerIconState.NotAvailable : 
				piChargeShot.Ready();
				break;
			case PowerIconState.Ready : 
				piChargeShot.CoolDown(GameBalance_SHOOTER.GBS.SuperChargeTime[GLOBAL_SHOOTER.iLevel]);
				break;
			}	
				
		}
		
		if (AbilityController_SHOOTER.ACS.iChargeAmount <= 0) {
			
			piChargeShot.Available();
			
		}
		
		CurrentSelection = ShooterAbilityType.NormalShot;
		
	}
	
	/// <summary>
	/// Called with the chosen MineSpot, and the new mine is given that spot. The Ready gate, the
	/// spending and the icon update are the same as for the charged shot, but use the land-mine
	/// count.
	/// </summary>
	public void PlaceLandMine(MineSpot ms) {
		
		if (bWindowOpen) {
			return;
		}
		
		if (piLandMine.CurrentState != PowerIconState.Ready) {
			return;			
		}
					
		SoundController.SC.Play("PlaceMine");
		GameObject go = Instantiate(goLandMine, ms.transform.position, goLandMine.transform.rotation) as GameObject;	
		LandMine_SHOOTER landMine = go.GetComponent<LandMine_SHOOTER>();
		landMine.ms = ms;
		
		AbilityController_SHOOTER.ACS.AddLandMine(-1);
		
		if (AbilityController_SHOOTER.ACS.iLandMineAmount >= 1) {
			
			switch(piLandMine.CurrentState) {
			case PowerIconState.NotAvailable : 
				piLandMine.Ready();
				break;
			case PowerIconState.Ready : 
				piLandMine.CoolDown(GameBalance_SHOOTER.GBS.SuperChargeTime[GLOBAL_SHOOTER.iLevel]);
				break;
			}	
				
		}
		
		if (AbilityController_SHOOTER.ACS.iLandMineAmount <= 0) {
			
			piLandMine.Available();
			
		}
		
		CurrentSelection = ShooterAbilityType.NormalShot;
		
	}
	
	/// <summary>
	/// Fires a regular shot flagged as a time freeze. Shot spawns the freeze effect and plays its
	/// sound where the shot dies.
	/// </summary>
	private void TimeFreeze() {
		
		if (bWindowOpen) {
			return;
		}
		
		if (piTimeFreeze.CurrentState != PowerIconState.Ready) {
			return;
		}
		
		SoundController.SC.Play("AirBlast");
				
		print("TimeFreeze()");
		trShotSpawnPos.position = new Vector3(trMousePosition.position.x, trShotSpawnPos.position.y, trShotSpawnPos.position.z);
		
		GameObject go = Instantiate(goShot, trShotSpawnPos.position, goShot.transform.rotation) as GameObject;
		Shot shot = go.GetComponent<Shot>();					
		shot.v3EndPos = trMousePosition.position;
		
		AbilityController_SHOOTER.ACS.AddTimeFreeze(-1);
		shot.bTimeFreeze = true;
		
		
		
		if (AbilityController_SHOOTER.ACS.iTimeFreezeAmount >= 1) {
			
			switch(piTimeFreeze.CurrentState) {
			case PowerIconState.NotAvailable : 
				piTimeFreeze.Ready();
				break;
			case PowerIconState.Ready : 
				piTimeFreeze.CoolDown(GameBalance_SHOOTER.GBS.SuperChargeTime[GLOBAL_SHOOTER.iLevel]);
				break;
			}	
				
		}
		
		if (AbilityController_SHOOTER.ACS.iTimeFreezeAmount <= 0) {
			
			piTimeFreeze.Available();
			
		}
		
		CurrentSelection = ShooterAbilityType.NormalShot;
		
	}
				
}

/*
 * Drives one ability button through the NotAvailable, Available, Ready and CoolDown states by
 * swapping textures, toggling renderers and enabling ButtonUI input only in Ready.
 * SHOOTER_Mechanic moves the icon to Ready, CoolDown or Available as uses are spent, and its
 * selection event redraws the border. On enable and on each new-level event from Waves_SHOOTER, an
 * icon still NotAvailable whose unlock level has been reached becomes Available and grants one use
 * of its ability. While in CoolDown, Update advances the timer material's cutoff and returns the
 * icon to Ready when the time is up.
 */
using UnityEngine;

public class PowerIcon : MonoBehaviour {

	public delegate void DBecameAvailable();
	/// <summary>
	/// Invoked at the end of every Available call, including the ones made when an ability's uses
	/// run out, not only on first unlock.
	/// </summary>
	public DBecameAvailable dOnBecameAvailable;

	public ShooterAbilityType MyAbilityType;
	public PowerIconState CurrentState;
	public Renderer reIcon, reIconFront, reCoolDownTimer, reBorder;
	public GameObject goCountGroup;
	public Texture[] txStateTexture;
	
	/// <summary>
	/// Seconds elapsed in the current cooldown; Update clears it only when a cooldown completes.
	/// </summary>
	private float fTimer;
	public float fCoolDownTime;
	
	public int iLevelToBecomeAvailable;
	
	void OnEnable() {
		
		print(string.Empty+GLOBAL_SHOOTER.iLevel+string.Empty+MyAbilityType);
		
		// OnEnable runs before Start, so this check can happen before Start subscribes to the
		// new-level event and applies CurrentState.
		MakeAvailable();
	}
	
	void Start() {


		SHOOTER_Mechanic.SM.dOnChangeSelection += SelectionCheck;
		Waves_SHOOTER.WS.dOnNewLevel += MakeAvailable;
		
		reIcon.material.mainTexture = txStateTexture[0];
		reIconFront.material.mainTexture = txStateTexture[0];
		
		// CoolDown has no case, so an icon that starts in that state keeps the textures set just
		// above until Update finishes its timer.
		switch (CurrentState) {
		case PowerIconState.Ready: 
			Ready (); 
			break;
		case PowerIconState.NotAvailable: 
			NotAvailable (); 
			break;
		case PowerIconState.Available: 
			Available (); 
			break;
		}
	}
	
	void MakeAvailable() {
		
		// Only the step out of NotAvailable grants a use, so a later call does nothing. With
		// iLevelToBecomeAvailable 2, the icon stays locked while iLevel is 1 and unlocks the first
		// time this runs with iLevel 2 or more. NormalShot has no case and unlocks without adding
		// anything.
		if (CurrentState == PowerIconState.NotAvailable && iLevelToBecomeAvailable <= GLOBAL_SHOOTER.iLevel) {
			Available();
			
			switch(MyAbilityType) {
			case ShooterAbilityType.ChargeShot: 
				AbilityController_SHOOTER.ACS.AddCharge(1);
				break;
			case ShooterAbilityType.LandMine:
            AbilityController_SHOOTER.ACS.AddLandMine(1);
				break;
			case ShooterAbilityType.TimeFreeze:
            AbilityController_SHOOTER.ACS.AddTimeFreeze(1);
				break;
			}
		}
	}
	
	void SelectionCheck(ShooterAbilityType type) {
		
		// In Ready, a white border marks the selected ability and is hidden otherwise. In
		// CoolDown, a black border shows whatever the type. NotAvailable and Available are left as
		// they are.
		switch (CurrentState) {
		case PowerIconState.Ready:
			if (type == MyAbilityType) {				
				reBorder.enabled = true;
				reBorder.material.color = Color.white;
			}else{
				reBorder.enabled = false;
			}			
			break;
		case PowerIconState.CoolDown:
			reBorder.enabled = true;
			reBorder.material.color = Color.black;
			break;
		}
		
	}
	
	public void NotAvailable() {
		CurrentState = PowerIconState.NotAvailable;
		reIconFront.enabled = true;
		reBorder.enabled = true;
		GetComponent<ButtonUI>().bInput = false;
		goCountGroup.SetActive(false);
		reCoolDownTimer.enabled = false;
		reIcon.material.mainTexture = txStateTexture[0];
		reIconFront.material.mainTexture = txStateTexture[0];
		reBorder.material.color = Color.black;
		
		
	}
	
	public void Available() {		
		CurrentState = PowerIconState.Available;
		reIconFront.enabled = true;
		reBorder.enabled = true;		
		reCoolDownTimer.enabled = false;
		GetComponent<ButtonUI>().bInput = false;
		goCountGroup.SetActive(true);
		reIcon.material.mainTexture = txStateTexture[0];
		reIconFront.material.mainTexture = txStateTexture[0];
		reBorder.material.color = Color.black;
		
		if (dOnBecameAvailable != null) {
			dOnBecameAvailable.Invoke();
		}
	}
	
	public void Ready() {
		CurrentState = PowerIconState.Ready;
		// Cutoff 1 is the value the cooldown fill reaches when it completes.
		reCoolDownTimer.material.SetFloat("_Cutoff", 1f);
		reIcon.material.mainTexture = txStateTexture[1];
		reIconFront.enabled = false;
		GetComponent<ButtonUI>().bInput = true;
		// The border shows only while this ability is the current selection.
		reBorder.enabled = SHOOTER_Mechanic.SM.CheckSelection(MyAbilityType);
		reBorder.material.color = Color.white;
		
	}
	
	/// <summary>
	/// fTimer is not cleared here. It starts at zero only because Update resets it at the end of
	/// each cooldown.
	/// </summary>
	public void CoolDown(float cooldowntime) {
		fCoolDownTime = cooldowntime;
		CurrentState = PowerIconState.CoolDown;
		reIcon.material.mainTexture = txStateTexture[0];
		reIconFront.enabled = true;
		reIconFront.material.mainTexture = txStateTexture[0];
		reBorder.enabled = true;
		reBorder.material.color = Color.black;
		reCoolDownTimer.enabled = true;
		GetComponent<ButtonUI>().bInput = false;
	}
	
	void Update() {
		
		if (CurrentState == PowerIconState.CoolDown) {
			fTimer += Time.deltaTime;
			
			// Example: with fCoolDownTime 2 and 0.5 seconds elapsed, the cutoff is 0.25. With a
			// cooldown of 0 the ratio is not finite, but the check below still hands over to Ready
			// on the same frame.
			float percent = fTimer / fCoolDownTime;
						
			reCoolDownTimer.material.SetFloat("_Cutoff", percent);
		
		
			if (fTimer >= fCoolDownTime) {
				fTimer = 0;
				Ready();
				
			}
		
		}
	}
	
}

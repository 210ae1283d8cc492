/*
 * Drives the match-three move-mode button; the on/off state lives in the shared bMoveMode flag of
 * RULES_MATCHTHREE, and each press toggles it while moves remain. Turning on pauses the game clock
 * and music, starts the drone and selection animation, and either shows the one-time move-mode
 * tutorial or starts a countdown. Turning off reverses these, restarts the clock in Play or
 * CheckForChains, and shows the exhausted button texture once no moves are left. FixedUpdate
 * shrinks the timer bar and toggles the mode off when the countdown ends in Play.
 */
using UnityEngine;

public class MoveMode : MonoBehaviour {

	public static MoveMode MM;
	
	
	public Texture[] txButton;
	public Transform trMoveModeFlash;
	public Transform trTimer;
	public GameObject goText;
	public GameObject goTimerGroup;
	
	public float fTimer;
	public float fPercent;
	public bool bStartTimer;
	
	public Renderer reTime;
	public Renderer reCountBlock;

	



	// Use this for initialization
	void Awake () {
		MM = this;
	}
	
	void OnEnable() {
	}
	
	
	void ButtonUpEvent() {
		// Presses count only during Play. With no moves left, a press only plays the no-match
		// sound and animates the counter block.
		if (MATCHTHREE.M3.GSM3_Current == GameStateM3.Play) {
			if (RULES_MATCHTHREE.RM3.iMoveModeCurrent > 0) {
				MoveModeToggle();
			} else {
				// bad move
				Sound.S.Play(Sound.S.acNoMatch);
				reCountBlock.animation.Play();
			}
		}
	}
	
	public void MoveModeToggle() {
				Debug.Log("MoveModeToggle()");
				RULES_MATCHTHREE RM3 = RULES_MATCHTHREE.RM3;
				// The shared flag flips first, but with no moves left the result is forced to off,
				// so a call at zero moves always ends in MoveModeOff whatever the flag held.
				RM3.bMoveMode = !RM3.bMoveMode;
				bool bOn = RM3.bMoveMode;
				
				if (RM3.iMoveModeCurrent == 0) bOn = false;
				
				if (bOn == false) {
					MoveModeOff();
				} else if (bOn) {
				
					HelpButton.HB.CanNotClick();
					
					StopBlink();
					reTime.material.color = new Color(1, 1, 1, 0.2f);
					
						
						trMoveModeFlash.animation.Play("MoveModeFlash");
						Sound.S.PauseMusic();
						Sound.S.PlayDrone();
						Sound.S.Play(Sound.S.acMoveModeOn);
						renderer.material.mainTexture = txButton[1];
							
						SelectionCross.SC.StartAnimation();
						RULES_MATCHTHREE.RM3.PauseClock();
						
						Debug.Log("Global.BShowedTutorial_MoveMode = " + GLOBAL.BShowedTutorial_MoveMode);
						
					
						if (MATCHTHREE.M3.GSM3_Current ==  GameStateM3.Play) {
							// A first-time player gets the tutorial window one second later
							// through DelayedEffect and no countdown; later activations start the
							// countdown at once.
							if (!GLOBAL.BShowedTutorial_MoveMode) Invoke("DelayedEffect", 1.0f);
							
							// already knows about MoveMode so just start the timer
							if (GLOBAL.BShowedTutorial_MoveMode) {
								StartTimer();
							}
						}
				}
	}
	
	public void MoveModeOff() {
		Debug.Log("MoveModeOff()");
		RULES_MATCHTHREE RM3 = RULES_MATCHTHREE.RM3;
		
			HelpButton.HB.CanClick();			
			
			Invoke("StartMusic", 1.0f);
			
			reTime.material.color = Color.white;
			
			trMoveModeFlash.animation.Play("MoveModeFlashReverse");
			Sound.S.Play(Sound.S.acMoveModeOff);
			Sound.S.StopDrone();
			RM3.bMoveMode = false;
				
				Debug.Log("game state = " + MATCHTHREE.M3.GSM3_Current); 
				
			if (MATCHTHREE.M3.GSM3_Current == GameStateM3.Play || MATCHTHREE.M3.GSM3_Current == GameStateM3.CheckForChains) {
				Debug.Log("StartClock MoveMode");
				RM3.StartClock();
			}
			
			renderer.material.mainTexture = txButton[0];	
				
			SelectionCross.SC.StopAnimation();
			
			
			// Stopping the countdown and swapping the timer bar back for the text keeps
			// FixedUpdate from toggling again once the mode is off.
			bStartTimer = false;
			fTimer = 0;
			goTimerGroup.SetActive(false);
			goText.SetActive(true);
			
			// With no moves left, the button shows the "none left" texture and the counter turns
			// red. It stays so until AddMove or Reset turns it white. The clock restarts only in
			// the same states as above.
			if (RM3.iMoveModeCurrent == 0) {
				Debug.Log("StartClock MoveMode2");
				if (MATCHTHREE.M3.GSM3_Current == GameStateM3.Play || MATCHTHREE.M3.GSM3_Current == GameStateM3.CheckForChains) RM3.StartClock();
				
				renderer.material.mainTexture = txButton[2];
				reCountBlock.material.color = Color.red;
				
			}
			if (RM3.iMoveModeCurrent != 0) reCountBlock.material.color = Color.white;

	}
	
	public void DelayedEffect() {
		trMoveModeFlash.animation.Play("MoveModeFlashBounce");
		
		if (!GLOBAL.BShowedTutorial_MoveMode) {
			UI_MATCHTHREE.UIM3.OpenWindow(Windows_MATCHTHREE.WM3.goMoveModeInfo);
			GLOBAL.BShowedTutorial_MoveMode = true;
		}
	}
	
	public void StartMusic() {
		Sound.S.PlayMusic(Sound.S.acGameMusic);
	}
	
	public void StartTimer() {
		Debug.Log("StartTimer()");
		goTimerGroup.SetActive(true);
		goText.SetActive(false);
		
		fTimer = GameBalance_MATCHTHREE.GBM3.fMoveModeTime;
		bStartTimer = true;
	}
	
	void FixedUpdate() {
		if (bStartTimer == true) {
			fTimer -= Time.deltaTime;
			// FixedUpdate steps at the fixed timestep, so the bar shrinks linearly from full to
			// empty: with fMoveModeTime 10, after 5 seconds fPercent is 0.5 and the bar is half
			// width.
			fPercent = fTimer/GameBalance_MATCHTHREE.GBM3.fMoveModeTime;
			trTimer.localScale = new Vector3(fPercent, trTimer.localScale.y, trTimer.localScale.z);

			// timer has run out
			if ((fTimer <= 0) && MATCHTHREE.M3.GSM3_Current ==  GameStateM3.Play) {
			
				Debug.Log("Turned off after time is up ");
				goTimerGroup.SetActive(false);
				bStartTimer = false;
				MoveModeToggle();
			}
		}

	}
	
	public void StopBlink() {
		CancelInvoke("Blink");
		// turn the on/off sign black 
		goText.renderer.material.color = Color.black;
	}
	
	public void StartBlink() {
		InvokeRepeating("Blink", 0, 0.5f);
		// turn the on/off sign white 
		goText.renderer.material.color = Color.white;
	}
	
	void Blink() {
		// Only the off and on textures swap; any other texture, such as the no-moves one, stays as
		// it is.
		Texture txCurrent = renderer.material.mainTexture;
		
		if (txCurrent == txButton[0]) {
			renderer.material.mainTexture = txButton[1];	
		} else if (txCurrent == txButton[1]) {
			renderer.material.mainTexture = txButton[0];
		}
		
	}
	
}

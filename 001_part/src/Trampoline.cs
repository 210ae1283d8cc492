/*
 * A trampoline the player stretches from its spawn point to the mouse. While the button is held,
 * Update aims it at the pointer and scales it along Z to the distance; past 2 units it turns
 * Ready, with its collider and stretch sound on. On release it becomes Set, or dies if shorter
 * than 2. Used schedules Die, which removes the trampoline from TrampolineController's list and
 * destroys it. Level select, results and game start each call Die.
 */
using UnityEngine;

public class Trampoline : MonoBehaviour {
	public TrampolineState CurrentState;
	public Renderer reTrampoline;
	
	bool bFade;
	/// <summary>
	/// The last pointer distance, kept between frames so that a release is judged by the length of
	/// the last held frame. It starts at 0, so a release before any held frame counts as too short.
	/// </summary>
	float dist;

	public AudioSource AS;
	public bool bPlayingSound;

	void OnEnable()
	{
		GameStates.GS.dOnLevelSelect += Die;
		GameStates.GS.dOnResults += Die;
		GameStates.GS.dOnStartGame += Die;
	}
	void OnDisable()
	{
		GameStates.GS.dOnLevelSelect -= Die;
		GameStates.GS.dOnResults -= Die;
		GameStates.GS.dOnStartGame -= Die;
	}

	void Update()
	{
		// Only a trampoline that is still being drawn reacts to input; Set, Fading and Dead ignore
		// it.
		if(CurrentState == TrampolineState.Set || CurrentState == TrampolineState.Fading || CurrentState == TrampolineState.Dead)
		{
			return;
		}
		//Changing position
		if(Input.GetMouseButton(0))
		{
			//Look at mouse
			transform.LookAt(AttachToMouse.ATM.transform.position);
			//Check dist
			dist = Vector3.Distance(transform.position, AttachToMouse.ATM.transform.position);
			//Force Z scale, it gets in own way
			transform.localScale = new Vector3(1, 1, dist);

			if(CurrentState == TrampolineState.Ready)
			{
				//Stretch sound pitch
				float fClampedDist = dist;
				// Distance is clamped to 10..30 and then divided by 15, so pitch runs from about
				// 0.67 to 2; e.g. dist 20 gives 1.33.
				if(fClampedDist < 10)
				{
					fClampedDist = 10;
				}
				if(fClampedDist > 30)
				{
					fClampedDist = 30;
				}
				AS.pitch = fClampedDist/15.0f;
			}

			if(CurrentState != TrampolineState.Ready)
			{
				if(dist >= 2)
				{
					Ready();
				}
			}
		}else
		{
			// On release, under 2 units dies and 2 or more sets it; a state still at its default
			// afterwards dies as well.
			if(dist < 2)
			{
				Die ();
			}
			if(dist >= 2)
			{
				Set();
			}
			//Not ready
			if(CurrentState == default(TrampolineState))
			{
				Die ();
			}
			AS.Stop();
		}
	}

	private void StretchSound()
	{
		if(!GLOBAL_OPTIONS.BSoundOn)
		{
			return;
		}

		bPlayingSound = true;
        AudioClip ac = Resources.Load("Sound/Stretch2") as AudioClip;
        if (BundleLoader.BL != null)
        {
            ac = BundleLoader.BL.assetBundle.Load("Stretch2") as AudioClip;
        }
		
        AS.clip = ac;
		AS.Play ();
	}

	public virtual void Used()
	{
		AS.Stop ();
		//Already not set, reset
		if(dist < 2)
		{
			Die();
			return;
		}
		//Not already set
		if(CurrentState != TrampolineState.Set)
		{
			//Reset Trampoline
			Set ();
		}
		// A zero-delay Invoke runs Die on a later frame, and Die cancels the FadeOut repeat
		// started below.
		Invoke("Die", 0);

		if(CurrentState != TrampolineState.Fading)
		{
			InvokeRepeating("FadeOut", .25f, .25f);
		}
	}

	public void Ready()
	{
		if(!bPlayingSound)
		{
			StretchSound();
		}
		CurrentState = TrampolineState.Ready;
		//Enable box collider
		reTrampoline.GetComponent<BoxCollider>().enabled = true;
	}
	/// <summary>
	/// In the tutorial, setting a trampoline meets tutorial condition 1.
	/// </summary>
	public virtual void Set()
	{
		CurrentState = TrampolineState.Set;
		
		if(GameStates.GS.CurrentState == GameState.Tutorial)
		{
			Tutorial.T.ConditionMet(1);
		}
	}
	
	public void FadeOut()
	{
		CurrentState = TrampolineState.Fading;
		// Alternates between full and half alpha on each call, giving a blink every 0.25 seconds
		// while it repeats.
		bFade = !bFade;
		if(!bFade)
		{
			reTrampoline.material.color = new Color(1, 1, 1, 1);
		}else
		if(bFade)
		{
			reTrampoline.material.color = new Color(1, 1, 1, .5f);
		}
	}

	public virtual void Die()
	{
		//get rid
		CancelInvoke("FadeOut");
		// Several events call Die; past this check, later calls only cancel FadeOut.
		if(CurrentState == TrampolineState.Dead)
		{
			return;
		}
		TrampolineController.TC.RemoveTrampolineFromScene(gameObject);
		CurrentState = TrampolineState.Dead;
		Destroy (gameObject);
	}
}

/*
 * Trampoline that stays in place from the start and, on game start, is shown or hidden per level
 * from bUseSafetyNet. Each Used call counts one use. At iMaxUses it dies by switching to Dead and
 * hiding goCube instead of destroying itself. Entering the tutorial kills it too.
 */
using UnityEngine;

public class SafetyNet : Trampoline {
	public int iUses;
	public int iMaxUses;
	public bool[] bUseSafetyNet;
	public GameObject goCube;

	void OnEnable()
	{
		GameStates.GS.dOnStartGame += Reset;
		GameStates.GS.dOnTutorial += Die;
	}
	void OnDisable()
	{
		GameStates.GS.dOnStartGame -= Reset;
		GameStates.GS.dOnTutorial -= Die;
	}


	void Start () {
		CurrentState = TrampolineState.Set;
	}
	
	public override void Used()
	{
		print ("SafetyNet Used()");
		iUses ++;

		if(iUses >= iMaxUses)
		{
			Die();
		}
	}

	private void Reset()
	{
		iUses = 0;
		goCube.SetActive(bUseSafetyNet[GameStates.GS.iLevel]);
		CurrentState = TrampolineState.Set;
	}
	public override void Die()
	{
		print("Die()");
		CancelInvoke("FadeOut");
		if(CurrentState == TrampolineState.Dead)
		{
			return;
		}
		CurrentState = TrampolineState.Dead;
		goCube.SetActive(false);
	}
}

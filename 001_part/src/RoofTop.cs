using UnityEngine;

/// <summary>
/// A permanent surface that always counts as Set and is never used up.
/// </summary>
public class RoofTop : Trampoline {

	// Use this for initialization
	void Start () {
		CurrentState = TrampolineState.Set;
	}
	
	public override void Used()
	{

	}

	public override void Die()
	{
	}
}

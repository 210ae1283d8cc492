using UnityEngine;

public class LevelProgression_ALCHEMY : MonoBehaviour 
{
	//All code for unlocking levels works off of level ID's and NOT level numbers

	public static LevelProgression_ALCHEMY LPA = null;
	public Renderer[] reLocks;

	// Use this for initialization
	void Start () 
	{
		LPA = this;
		CheckLocks ();
	}

	public void CheckLocks () 
	{
		// A lock renderer is shown while its level is still locked; elements 0 and 1 are never
		// touched here.
		reLocks[2].enabled = GLOBAL.BUnlockLevel2_ALCHEMY == false;
		reLocks[3].enabled = GLOBAL.BUnlockLevel3_ALCHEMY == false;
		reLocks[4].enabled = GLOBAL.BUnlockLevel4_ALCHEMY == false;

	}
}

using UnityEngine;

/// <summary>
/// Rolls the gem of a new block: an index into RULES_MATCHTHREE.RM3.txGems, where 5 and up are the rare gems,
/// dropped at the level's GameBalance_MATCHTHREE rare drop rate (0 to 1).
/// </summary>
public class RandomMetals : MonoBehaviour {

	public static RandomMetals RM;

	void Awake () {
		RM = this;
	}

	public int GetMetalType () {
		int iGems = RULES_MATCHTHREE.RM3.txGems.Length;
		if (iGems > 5 && Random.value < GameBalance_MATCHTHREE.GBM3.fRareDropRate[RULES_MATCHTHREE.RM3.iLevel]) {
			return Random.Range(5, iGems);
		}
		return Random.Range(0, Mathf.Min(iGems, 5));
	}
}

using UnityEngine;
using System.Collections;

namespace ALCHEMY
{
	/// <summary>
	/// The alchemy table: two mixing spots, the combination table (indexed by the potion a pair makes),
	/// the base grid of potions to mix, and the score kept on the GridMaker grid. The scene sets the
	/// spots, the potion prefab, the base grid, the score text and the combinations on this component;
	/// Awake hands them to the static members that Potion and GridMaker read.
	/// </summary>
	public class AL : MonoBehaviour
	{
		public Transform trPosition1;
		public Transform trPosition2;
		public Transform trPosition_Create;
		public GameObject goPotionPrefab;
		public GridPosition[] gpBaseGrid;
		public TextMesh tmScoreText;
		// 1 red, 2 yellow, 3 blue and 4 green make 5 purple, 6 orange, 7 magenta and 8 yellow-green.
		public Combo[] Combinations;

		public delegate void DPotion ();
		public static DPotion dPotionCounts;
		public static DPotion dConnectionCheck;
		public static DPotion dConnectionOff;
		public static DPotion dClearPotions;

		public static AlchemyGameState AGS_Current;

		public static Transform trPotionPosition1;
		public static Transform trPotionPosition2;
		public static Transform trPotionPosition_Create;
		public static Potion potion1;
		public static Potion potion2;

		public static GameObject goPotion;
		public static GridPosition[] BaseGrid;
		public static int iBaseGridIndex;
		public static TextMesh tmScore;
		static bool bMixed;
		public static Combo[] Combos;

		// A table started afresh: both spots empty and no listeners from an earlier visit.
		void Awake ()
		{
			trPotionPosition1 = trPosition1;
			trPotionPosition2 = trPosition2;
			trPotionPosition_Create = trPosition_Create;
			goPotion = goPotionPrefab;
			BaseGrid = gpBaseGrid;
			tmScore = tmScoreText;
			Combos = Combinations;
			potion1 = null;
			potion2 = null;
			bMixed = false;
			dPotionCounts = null;
			dConnectionCheck = null;
			dConnectionOff = null;
			dClearPotions = null;
		}

		public static bool HasOpenPosition ()
		{
			return potion1 == null || potion2 == null;
		}

		public static int GetOpenPosition (Potion potion)
		{
			if (potion1 == null) {
				potion1 = potion;
				return 1;
			}
			potion2 = potion;
			return 2;
		}

		public static void ResetOpenPosition (Potion potion)
		{
			potion.PourReset ();
			bMixed = false;
			if (potion1 == potion) {potion1 = null;}
			if (potion2 == potion) {potion2 = null;}
		}

		// The combination a pair still makes, 0 if none.
		static int OpenCombo (int ponum1, int ponum2)
		{
			for (int i = 0; i < Combos.Length; i++) {
				if (Combos[i].bCombinationFound == false && ((Combos[i].iPotion1 == ponum1 && Combos[i].iPotion2 == ponum2) || (Combos[i].iPotion1 == ponum2 && Combos[i].iPotion2 == ponum1))) {
					return i;
				}
			}
			return 0;
		}

		// True when the potion in a mixing spot and this one still make a combination.
		public static bool ConnectionCheck (int ponum)
		{
			Potion poWaiting = potion1 != null ? potion1 : potion2;
			return poWaiting != null && OpenCombo (poWaiting.iPotionNumber, ponum) > 0;
		}

		// How many combinations this potion still makes.
		public static int PotionCount (int ponum)
		{
			int iCount = 0;
			for (int i = 0; i < Combos.Length; i++) {
				if (Combos[i].bCombinationFound == false && (Combos[i].iPotion1 == ponum || Combos[i].iPotion2 == ponum)) {
					iCount++;
				}
			}
			return iCount;
		}

		public static void PotionResults ()
		{
			if (potion1 != null && potion2 != null && potion1.PS_Current == PotionState.Used && potion2.PS_Current == PotionState.Used) {
				// A pair already mixed stays as it is when the potion it replaced gets home.
				if (bMixed == false) {Mix ();}
			}
			else if (potion1 != null || potion2 != null) {
				if (dConnectionCheck != null) {dConnectionCheck ();}
			}
			else if (dConnectionOff != null) {
				dConnectionOff ();
			}
		}

		static void Mix ()
		{
			int iCombo = OpenCombo (potion1.iPotionNumber, potion2.iPotionNumber);
			if (iCombo > 0) {
				Combos[iCombo].bCombinationFound = true;
				bMixed = true;
				potion1.Pour ();
				potion2.Pour ();
				GridMaker.GM.StartCoroutine (CreatePotion (iCombo, true));
				if (dPotionCounts != null) {dPotionCounts ();}
				GetScore ();
				if (dConnectionOff != null) {dConnectionOff ();}
			}
			else {
				// A pair that makes nothing: the potion added last shatters.
				potion2.PotionBreak ();
				potion2 = null;
				if (dConnectionCheck != null) {dConnectionCheck ();}
			}
		}

		// A made potion flies from the creation spot to the next free GridMaker position, a base potion
		// to the free base grid position.
		static IEnumerator CreatePotion (int ponum, bool bCombo)
		{
			if (bCombo == true) {
				GridPosition[] gpGrid = GridMaker.GM.gpGridPosition;
				int i = 0;
				while (i < gpGrid.Length - 1 && gpGrid[i].bUsed == true) {i++;}
				GridMaker.GM.iGridPositionIndex = i;
				gpGrid[i].bUsed = true;
				gpGrid[i].iPotionNumber = ponum;
			}
			GameObject goNewPotion = Object.Instantiate (goPotion, trPotionPosition_Create.position, goPotion.transform.rotation) as GameObject;
			Potion poNewPotion = goNewPotion.GetComponent<Potion> ();
			poNewPotion.iPotionNumber = ponum;
			poNewPotion.bComboPotion = bCombo;
			poNewPotion.bBasePotion = true;
			// Start puts a new potion at rest; it sets off once that has run.
			yield return null;
			poNewPotion.trPotionPos = trPotionPosition_Create;
			poNewPotion.PS_Current = PotionState.Created;
			if (bCombo == true) {
				for (int i = 0; i < Combos.Length; i++) {
					if (Combos[i].iPotion1 > 0 && Combos[i].bCombinationFound == false) {yield break;}
				}
				ClearPotions ();
			}
		}

		// Every combination made ends the round: the table is fresh again, the base potions go home and
		// the made ones are cleared.
		static void ClearPotions ()
		{
			if (potion1 != null) {ResetOpenPosition (potion1);}
			if (potion2 != null) {ResetOpenPosition (potion2);}
			for (int i = 0; i < Combos.Length; i++) {
				Combos[i].bCombinationFound = false;
			}
			if (dClearPotions != null) {dClearPotions ();}
		}

		// A base potion that is gone leaves its grid position free; a new one of its colour takes it.
		public static void RemoveFromBaseGrid (int ponum)
		{
			for (int i = 0; i < BaseGrid.Length; i++) {
				if (BaseGrid[i].iPotionNumber == ponum) {
					iBaseGridIndex = i;
					GridMaker.GM.StartCoroutine (CreatePotion (ponum, false));
					return;
				}
			}
		}

		// One point for each potion on the GridMaker grid; each point is a level reached, which unlocks the next.
		public static void GetScore ()
		{
			int iScore = 0;
			for (int i = 0; i < GridMaker.GM.gpGridPosition.Length; i++) {
				if (GridMaker.GM.gpGridPosition[i].bUsed == true) {iScore++;}
			}
			tmScore.text = "" + iScore;
			if (iScore >= 1) {GLOBAL.BUnlockLevel2_ALCHEMY = true;}
			if (iScore >= 2) {GLOBAL.BUnlockLevel3_ALCHEMY = true;}
			if (iScore >= 3) {GLOBAL.BUnlockLevel4_ALCHEMY = true;}
		}
	}
}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace MATCHTHREE
{
	/// <summary>
	/// The match-three board. Cell i sits in row i / iColumns and column i % iColumns (Block.SetArrayNumber); a row
	/// runs down the screen, so the row number grows to the right (SelectionCross.DisplayCheck) and the blocks of a
	/// row fall toward its last column. Blocks are spawned above the board and fall into place on the Fall event.
	/// </summary>
	public class M3 : MonoBehaviour {

		static M3 m3;

		public GameObject goBlock;
		public GameObject goChainText;

		public static GameStateM3 GSM3_Current;
		public static bool bPlayAnimations;
		public static bool bGameOver;

		public static Block SelectedBlock1;
		public static Block SelectedBlock2;

		public const float fOffset = 1.5f;
		public const float fInitialDragDist = 5f;
		public const float fDragDivider = 50f;

		public static GameObject[] goPlayGrid;
		public static GameObject[] goBlocks;
		public static int iRows;
		public static int iColumns;

		static Block bSwap1;
		static Block bSwap2;
		static bool bSwapped;
		static bool bSwapBack;
		static bool bMoveModeSwap;
		static bool bPlayerMoved;
		static int[] iPowerUpGems;

		void Awake () {
			m3 = this;
			goPlayGrid = new GameObject[0];
			goBlocks = new GameObject[0];
		}

		/// <summary>
		/// Ends the round once the clock has run out and the board is still.
		/// </summary>
		void Update () {
			if (bGameOver && GSM3_Current == GameStateM3.Play && !bPlayAnimations) {
				bGameOver = false;
				GSM3_Current = GameStateM3.Setup;
				StopHintCheck();
				Invoke("EndScores", 2f);
			}
		}

		void EndScores () {
			RULES_MATCHTHREE.RM3.EndScores();
		}

		public static void ChangeState (GameStateM3 gs, float delay) {
			m3.StartCoroutine(m3.WaitChangeState(gs, delay));
		}

		IEnumerator WaitChangeState (GameStateM3 gs, float delay) {
			yield return new WaitForSeconds(delay);
			GSM3_Current = gs;
			switch (gs) {
				case GameStateM3.Setup:
					Setup();
					break;
				case GameStateM3.Fall:
					E.e.EventCheck("Fall");
					break;
				case GameStateM3.CheckForChains:
					CheckForChains();
					break;
				case GameStateM3.Play:
					bPlayAnimations = false;
					WaitToShowHints();
					break;
			}
		}

		/// <summary>
		/// Clears the last board, lays out the cells of the level's grid around this object and drops in new blocks.
		/// </summary>
		void Setup () {
			StopHintCheck();
			bGameOver = false;
			bPlayAnimations = true;
			bSwapped = false;
			bSwapBack = false;
			bPlayerMoved = false;
			SelectedBlock1 = null;
			SelectedBlock2 = null;

			E.e.EventCheck("RemoveBlocks");
			foreach (GameObject go in goPlayGrid) {
				if (go != null) Destroy(go);
			}

			int iLevel = RULES_MATCHTHREE.RM3.iLevel;
			iRows = GameBalance_MATCHTHREE.GBM3.iRows[iLevel];
			iColumns = GameBalance_MATCHTHREE.GBM3.iColumns[iLevel];
			goPlayGrid = new GameObject[iRows * iColumns];
			goBlocks = new GameObject[iRows * iColumns];
			iPowerUpGems = new int[iRows];
			for (int r = 0; r < iRows; r++) iPowerUpGems[r] = -1;

			Vector3 v3Corner = transform.position + new Vector3(-(iRows - 1) * fOffset / 2f, (iColumns - 1) * fOffset / 2f, 0);
			for (int i = 0; i < goPlayGrid.Length; i++) {
				goPlayGrid[i] = new GameObject("PlayGrid" + i);
				goPlayGrid[i].transform.parent = transform;
				goPlayGrid[i].transform.position = v3Corner + new Vector3((i / iColumns) * fOffset, -(i % iColumns) * fOffset, 0);
			}

			ReOrderColumns();
			ChangeState(GameStateM3.Fall, 0.5f);
		}

		/// <summary>
		/// Moves the blocks of each row down over the empty cells and spawns new blocks above the board for the cells
		/// left empty at the top. A row owed a power-up gets it on its first new block.
		/// </summary>
		public static void ReOrderColumns () {
			for (int r = 0; r < iRows; r++) {
				int iFree = iColumns - 1;
				for (int c = iColumns - 1; c >= 0; c--) {
					int i = r * iColumns + c;
					if (goBlocks[i] == null) continue;
					int iTo = r * iColumns + iFree;
					goBlocks[iTo] = goBlocks[i];
					if (iTo != i) goBlocks[i] = null;
					goBlocks[iTo].GetComponent<Block>().SetArrayNumber(iTo);
					iFree--;
				}
				Vector3 v3Top = goPlayGrid[r * iColumns].transform.position;
				for (int c = iFree; c >= 0; c--) {
					int i = r * iColumns + c;
					GameObject go = Instantiate(m3.goBlock, v3Top + new Vector3(0, (iFree - c + 1) * fOffset, 0), m3.goBlock.transform.rotation) as GameObject;
					go.transform.parent = m3.transform;
					Block b = go.GetComponent<Block>();
					b.iColumnNumber = r;
					b.SetArrayNumber(i);
					if (iPowerUpGems[r] >= 0) {
						b.PowerUp(iPowerUpGems[r]);
						iPowerUpGems[r] = -1;
					}
					goBlocks[i] = go;
				}
			}
		}

		public static void FirstSelection (Block b) {
			StopHintCheck();
			if (SelectedBlock1 != null && SelectedBlock1 != b) {
				SelectedBlock1.ChangeState(BlockState.NotSelected, 0);
			}
			SelectedBlock1 = b;
			SelectedBlock2 = null;
			Vector3 v3Cross = SelectionCross.SC.transform.position;
			SelectionCross.SC.transform.position = new Vector3(b.v3GridPosition.x, b.v3GridPosition.y, v3Cross.z);
			SelectionCross.SC.DisplayCheck(b.v2GridPos);
		}

		/// <summary>
		/// Swaps the first selection with this neighbour. In move mode the swap costs a move and stands even
		/// without a chain; a swap that makes a chain gives the move back.
		/// </summary>
		public static void SecondSelection (Block b) {
			SelectedBlock2 = b;
			bSwap1 = SelectedBlock1;
			bSwap2 = b;
			SelectionCross.SC.Reset();

			bPlayAnimations = true;
			bSwapped = true;
			bPlayerMoved = true;
			bMoveModeSwap = RULES_MATCHTHREE.RM3.bMoveMode;
			Swap(bSwap1, bSwap2);
			if (bMoveModeSwap) RULES_MATCHTHREE.RM3.UseMove();
		}

		static void Swap (Block b1, Block b2) {
			int i1 = b1.iArrayNumber;
			int i2 = b2.iArrayNumber;
			goBlocks[i1] = b2.gameObject;
			goBlocks[i2] = b1.gameObject;
			b1.SetArrayNumber(i2);
			b2.SetArrayNumber(i1);
			b1.MoveStart(goPlayGrid[i2].transform.position);
			b2.MoveStart(goPlayGrid[i1].transform.position);
			Sound.S.Play(Sound.S.acGemSpin);
		}

		/// <summary>
		/// Every block has stopped: a swap back ends the move, anything else is checked for chains. The check waits
		/// a moment, so the last block's own change to NotSelected has run before any block is moved again.
		/// </summary>
		public static void BlocksDoneMoving () {
			SelectedBlock1 = null;
			SelectedBlock2 = null;
			if (bSwapBack) {
				bSwapBack = false;
				ChangeState(GameStateM3.Play, 0);
				return;
			}
			ChangeState(GameStateM3.CheckForChains, 0.1f);
		}

		void CheckForChains () {
			List<List<int>> lChains = FindChains(Gems());

			if (lChains.Count == 0) {
				if (bSwapped && !bMoveModeSwap) {
					bSwapBack = true;
					Swap(bSwap2, bSwap1);
					Sound.S.Play(Sound.S.acNoMatch);
				} else {
					ChangeState(GameStateM3.Play, 0);
				}
				bSwapped = false;
				return;
			}
			if (bSwapped && bMoveModeSwap) RULES_MATCHTHREE.RM3.AddMove();
			bSwapped = false;

			GameBalance_MATCHTHREE GBM3 = GameBalance_MATCHTHREE.GBM3;
			foreach (List<int> lChain in lChains) {
				Block bFirst = goBlocks[lChain[0]].GetComponent<Block>();
				Block bMiddle = goBlocks[lChain[lChain.Count / 2]].GetComponent<Block>();
				int iGem = bFirst.iGemNumber;
				bool bVertical = lChain[1] - lChain[0] == 1;
				bool bWholeLine = lChain.Count == (bVertical ? iColumns : iRows);
				int iPowerUps = 0;
				foreach (int i in lChain) {
					Block b = goBlocks[i].GetComponent<Block>();
					if (b.bPowerUp) iPowerUps++;
					b.PartOfAChain(bWholeLine);
				}
				// Chains left on a new board by the falling blocks score nothing; from the first swap on, all do.
				if (!bPlayerMoved) continue;
				if (bWholeLine) RULES_MATCHTHREE.RM3.iAmountOfFullRowChains++;
				RULES_MATCHTHREE.RM3.AddPoints(Mathf.Min(lChain.Count, GBM3.iScoreReward.Length - 1), iPowerUps, iGem);

				int iFlavor = iGem >= 5 ? GBM3.iFlavorTextMatchCount_Rare : GBM3.iFlavorTextMatchCount;
				if (lChain.Count >= iFlavor) {
					Instantiate(goChainText, bMiddle.transform.position + new Vector3(0, 0, -1f), goChainText.transform.rotation);
				}
				if (lChain.Count >= 4) iPowerUpGems[bMiddle.iArrayNumber / iColumns] = iGem;
			}
			Sound.S.Play(Sound.S.acGemMatch);
			Invoke("RemoveChains", 0.5f);
		}

		void RemoveChains () {
			E.e.EventCheck("DestroyBlocks");
			ReOrderColumns();
			ChangeState(GameStateM3.Fall, 0.3f);
		}

		static int[] Gems () {
			int[] iGems = new int[goBlocks.Length];
			for (int i = 0; i < goBlocks.Length; i++) {
				iGems[i] = goBlocks[i] != null ? goBlocks[i].GetComponent<Block>().iGemNumber : -1 - i;
			}
			return iGems;
		}

		/// <summary>
		/// Every run of three or more equal gems down a row or across the rows, as lists of cell numbers.
		/// </summary>
		static List<List<int>> FindChains (int[] iGems) {
			List<List<int>> lChains = new List<List<int>>();
			for (int r = 0; r < iRows; r++) AddRuns(iGems, r * iColumns, 1, iColumns, lChains);
			for (int c = 0; c < iColumns; c++) AddRuns(iGems, c, iColumns, iRows, lChains);
			return lChains;
		}

		static void AddRuns (int[] iGems, int iStart, int iStep, int iCount, List<List<int>> lChains) {
			int iRun = 1;
			for (int k = 1; k <= iCount; k++) {
				if (k < iCount && iGems[iStart + k * iStep] == iGems[iStart + (k - 1) * iStep]) {
					iRun++;
					continue;
				}
				if (iRun >= 3) {
					List<int> lChain = new List<int>();
					for (int j = k - iRun; j < k; j++) lChain.Add(iStart + j * iStep);
					lChains.Add(lChain);
				}
				iRun = 1;
			}
		}

		public static void WaitToShowHints () {
			if (m3 == null) return;
			m3.CancelInvoke("ShowHints");
			m3.Invoke("ShowHints", GameBalance_MATCHTHREE.GBM3.iHintTime);
		}

		public static void StopHintCheck () {
			if (m3 == null) return;
			m3.CancelInvoke("ShowHints");
		}

		/// <summary>
		/// Marks the first pair of neighbours whose swap would make a chain. While blocks move, the next Play waits again.
		/// </summary>
		void ShowHints () {
			if (bPlayAnimations) return;
			int[] iGems = Gems();
			for (int i = 0; i < iGems.Length; i++) {
				int[] iNext = { i + iColumns, i % iColumns < iColumns - 1 ? i + 1 : -1 };
				foreach (int j in iNext) {
					if (j < 0 || j >= iGems.Length) continue;
					int[] iTry = (int[])iGems.Clone();
					iTry[i] = iGems[j];
					iTry[j] = iGems[i];
					if (FindChains(iTry).Count > 0) {
						goBlocks[i].GetComponent<Block>().HintBlock(i);
						goBlocks[j].GetComponent<Block>().HintBlock(i);
						return;
					}
				}
			}
		}
	}
}

/*
 * One cell of a potion grid; AL counts cells with bUsed for the score.
 */
using UnityEngine;

[System.Serializable]
public class GridPosition
{
	public GameObject goGrid;
	public bool bUsed;
	public int iPotionNumber;
}

/*
 * Serializable score entry: value, multiplier, display text, count and text mesh.
 */
using UnityEngine;

[System.Serializable]
public class ScoreHelper
{
	public float fScore;
	public float fMultiplier;
	public string sDisplayText;
	public TextMesh tmText;
	public int iCount;
}

/*
 * Serializable record of an ingredient id, amount and recipe id, all strings.
 */
using UnityEngine;

[System.Serializable]
public class NeededIngredient
{
	public string sId;
	public string sAmount;
	public string sRecipe_id;
}

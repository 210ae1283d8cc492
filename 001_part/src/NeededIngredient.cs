using UnityEngine;

/// <summary>
/// The amount is kept as a string, so callers parse it themselves.
/// </summary>
[System.Serializable]
public class NeededIngredient
{
	public string sId;
	public string sAmount;
	public string sRecipe_id;
}

/*
 * Shows one ingredient a recipe needs, marking it ready or needed by comparing how many the player
 * has with the recipe's amount. Tapping a needed ingredient hands it to IngredientFinder and
 * switches the crafting state so the player can hunt for it.
 */
using UnityEngine;

public class NeededIngredientButton : MonoBehaviour
{
	public Ingredient myIngredient;

	public NeededIngredient myNeededIngredient;
	
	public Button3D myButton;
	public TextMesh tmName;
	public TextMesh tmTotalAmount;
	public TextMesh tmAmountIHave;
	public Texture txThumbnail;
	public Renderer reThumbnail;
	public TextMesh tmNeeded;
	
	public bool bEnoughToCraft;

	public GameObject goTapText;

	public Texture[] txThumbnailLocal;

	/// <summary>
	/// Subscribes on enable and unsubscribes on disable, so each tap calls ButtonUp once.
	/// </summary>
	void OnEnable ()
	{
		myButton.dButtonUp += ButtonUp;
	}

	void OnDisable ()
	{
		myButton.dButtonUp -= ButtonUp;
	}
	
	void ButtonUp ()
	{
		// Both amounts must be integer strings, since int.Parse throws on anything else; ready
		// ingredients ignore taps.
		if (int.Parse (myIngredient.sAmountYouHave) < int.Parse (myIngredient.sTotalAmount))
		{
			IngredientFinder.IF.CurrentIngredient = myIngredient;
			CraftingStates.CS.IngredientFinder ();
		}
	}

	public void SetVariables (Ingredient ingredient)
	{
		myIngredient = ingredient;

		// The recipe's amount replaces the ingredient's total, so the comparison and displayed
		// total refer to this recipe.
		myIngredient.sTotalAmount = myNeededIngredient.sAmount;

		// For example, having "2" of a needed "3" shows "Needed" and the tap prompt; having "3"
		// shows "Ready".
		if (int.Parse (myIngredient.sAmountYouHave) >= int.Parse (myIngredient.sTotalAmount))
		{
			bEnoughToCraft = true;
			tmNeeded.text = "Ready";
			goTapText.SetActive (false);
		} else
		{
			bEnoughToCraft = false;
			tmNeeded.text = "Needed";
			goTapText.SetActive (true);
		}

		tmName.text = myIngredient.sName;
		tmTotalAmount.text = myIngredient.sTotalAmount;
		tmAmountIHave.text = myIngredient.sAmountYouHave;
		SetThumbnailLocal ();
	}

	void SetThumbnailLocal ()
	{
		// Six names map to txThumbnailLocal slots 0 to 5; any other name leaves the current
		// texture unchanged.
		switch (myIngredient.sName)
		{
		case "Wooden_Lumber":
			reThumbnail.material.mainTexture = txThumbnailLocal[0];
			break;
		case "Iron_Ore":
			reThumbnail.material.mainTexture = txThumbnailLocal[1];
			break;
		case "Gold_Ore":
			reThumbnail.material.mainTexture = txThumbnailLocal[2];
			break;
		case "Parchment":
			reThumbnail.material.mainTexture = txThumbnailLocal[3];
			break;
		case "Woven_Cloth":
			reThumbnail.material.mainTexture = txThumbnailLocal[4];
			break;
		case "Bundle_of_Herbs":
			reThumbnail.material.mainTexture = txThumbnailLocal[5];
			break;
		}
	}
}

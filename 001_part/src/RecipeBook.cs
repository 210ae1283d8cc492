/*
 * Fills the recipe slots and the flat list of needed-ingredient rows from the JSON that Inventory
 * fetched, then spawns one button per recipe in alphabetical order. Each needed-ingredient row
 * names its recipe by recipe_id, and SetNeededIngredients copies the rows for one recipe into
 * ViewRecipe for display. The recipe book view opens when the crafting state event fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RecipeBook : MonoBehaviour
{
	public static RecipeBook RB;

	public Recipe[] myRecipe;
	public NeededIngredient[] myNeededIngredients;
	public NeededIngredient nullNeededIngredient;
	public GameObject goRecipeButton;
	public Transform trSpawnPos;
	public Transform trRecipeGroup;
	public float fButtonOffset;

	public bool bSpawnedButtons;
	public GameObject[] SpawnedButtons;

	public string id3_0;
	public string id3_1;
	public string id3_2;

	void Awake ()
	{
		RB = this;
	}

	public void ParseJson (string json)
	{
		RemoveButtons ();

		print ("ParseJson");
		IDictionary data			= (IDictionary)MiniJSON.Json.Deserialize(json);
		IList		recipes			= (IList)data["recipes"];

		// Only min(JSON count, slot count) recipes are filled; concatenating with "" turns a
		// missing key into an empty string rather than null.
		for (int i = 0; i < recipes.Count && i < myRecipe.Length; i++)
		{
			IDictionary recipe		= (IDictionary)recipes[i];

			myRecipe[i].sId 			= "" + recipe["id"];
			myRecipe[i].sName 			= "" + recipe["name"];
			lNames.Add (myRecipe[i].sName);
			myRecipe[i].sDescription	= "" + recipe["description"];
			myRecipe[i].sHintInfo		= "" + recipe["hintinfo"];
			myRecipe[i].sGameFoundIn	= "" + recipe["gamefoundin"];
			myRecipe[i].sState 			= "" + recipe["state"];
		}

		IList neededIngredients = (IList)data["neededIngredients"];
		// Rows are kept in JSON order, and rows past the slot count are dropped.
		for (int i = 0; i < neededIngredients.Count && i < myNeededIngredients.Length; i++)
		{
			IDictionary ingredient			= (IDictionary)neededIngredients[i];

			myNeededIngredients[i].sId 			= "" + ingredient["id"];
			myNeededIngredients[i].sAmount 		= "" + ingredient["amount"];
			myNeededIngredients[i].sRecipe_id	= "" + ingredient["recipe_id"];
		}

		lNames.Sort ();
		// Buttons are placed fButtonOffset apart downward in name order; with an offset of 0.5,
		// the second name sits at y = -0.5.
		for (int i = 0; i < lNames.Count && i < SpawnedButtons.Length; i++)
		{
			SpawnButton (i, lNames[i]);
		}
	}

	void SpawnButton (int i, string name)
	{
		GameObject go = Instantiate (goRecipeButton, trSpawnPos.position, goRecipeButton.transform.rotation) as GameObject;
		RecipeButton rb = go.GetComponent <RecipeButton> ();

		// The first recipe with a matching name supplies the button's data.
		for (int ii = 0; ii < myRecipe.Length; ii++)
		{
			if (name == myRecipe[ii].sName)
			{
				rb.SetVariables (myRecipe[ii]);
				break;
			}			
		}

		go.transform.parent = trRecipeGroup;
		go.transform.localPosition = new Vector3 (0, -fButtonOffset * i, 0);

		SpawnedButtons[i] = go;
	}

	List<string> lNames = new List<string>();
	void RemoveButtons ()
	{
		lNames.Clear ();
		for (int i = 0; i < SpawnedButtons.Length; i++)
		{
			if (SpawnedButtons[i] != null)
			{
				Destroy (SpawnedButtons[i]);
			}
		}
	}

	public void SetNeededIngredients (string id)
	{
		int index = 0;

		// Matches are written consecutively from slot 0; for example, two rows with recipe_id "3"
		// fill NI_Current[0] and [1]. Later slots keep whatever they held before, so callers use
		// GetNeededIngredientsLength to know how many slots are valid.
		for (int i = 0; i < myNeededIngredients.Length; i++)
		{
			if (myNeededIngredients[i].sRecipe_id == id)
			{
				ViewRecipe.VR.NI_Current[index] = myNeededIngredients[i];
				index++;
			}
		}
	}

	/// <summary>
	/// Counts the needed ingredients of recipe id by sRecipe_id, as SetNeededIngredients fills them.
	/// </summary>
	public int GetNeededIngredientsLength (string id)
	{
		int total = 0;
		
		for (int i = 0; i < myNeededIngredients.Length; i++)
		{
			if (myNeededIngredients[i].sRecipe_id == id)
			{
				total ++;
			}
		}
		
		return total;
	}

	void OnEnable ()
	{
		CraftingStates.OnRecipeBookState += ShowRecipeBook;
	}
	void OnDisable ()
	{
		CraftingStates.OnRecipeBookState -= ShowRecipeBook;
	}
	
	void ShowRecipeBook ()
	{
		Windows.W.OpenState ("RecipeBook");

		// This only sets the flag; the buttons themselves are spawned in ParseJson.
		if (!bSpawnedButtons)
		{
			bSpawnedButtons = true;
		}
	}
}

/*
 * Fetches this device's crafting data as JSON, fills the ingredient slots and spawns one button
 * per ingredient in alphabetical order. The same response is passed to RecipeBook for parsing, so
 * both lists refresh from a single request. It also opens the inventory view when the crafting
 * state event fires, and looks ingredients up by id for other components.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Inventory : MonoBehaviour
{
	public static Inventory I;

	public Ingredient[] myIngredient;
	public Ingredient nullIngredient;
	public GameObject goIngredientButton;
	public Transform trSpawnPos;
	public Transform trIngredientGroup;
	public float fButtonOffset;
	public GameObject[] SpawnedButtons;

	void Awake ()
	{
		I = this;

		// Each ingredient keeps at most 10 found flags and 10 hint image names; extra JSON entries
		// are dropped when parsing.
		for (int i = 0; i < myIngredient.Length; i++)
		{
			myIngredient[i].sFound = new string[10];
			myIngredient[i].sHintImage = new string[10];
		}
	}

	// Use this for initialization
	void Start ()
	{
		JsonDemo ();
	}

	public void JsonDemo ()
	{
		string url = string.Empty;
		GLOBAL.UDID = SystemInfo.deviceUniqueIdentifier;

		// In debug builds the URL stays empty and no data address is built.
		if (!Debug.isDebugBuild)
		{
			url = "http://crafting.example/GetCraftData?udid=" + GLOBAL.UDID;
		}

		print ("url = " + url);
		WWW www = new WWW(url);
		StartCoroutine(WaitForJSON (www));
	}
	
	IEnumerator WaitForJSON(WWW www)
	{
		yield return www;

		// An empty response is ignored, leaving the previous ingredients and buttons in place.
		if (www.text != string.Empty)
		{
			Debug.Log (www.text);
			ParseJson (www.text);
			RecipeBook.RB.ParseJson (www.text);
		}
	}

	void ParseJson (string json)
	{
		// Old buttons are destroyed and the name list cleared before parsing, so names from
		// earlier responses do not pile up.
		RemoveButtons ();

		IDictionary data		= (IDictionary)MiniJSON.Json.Deserialize (json);
		IList		ingredients 	= (IList)data["ingredients"];

		// Only min(JSON count, slot count) ingredients are filled; slots beyond that keep their
		// previous values.
		for (int i = 0; i < ingredients.Count && i < myIngredient.Length; i++)
		{
			IDictionary ingredient		= (IDictionary)ingredients[i];

			myIngredient[i].sId 			= ingredient["id"] as string;
			myIngredient[i].sName 			= ingredient["Name"] as string;
			lNames.Add (myIngredient[i].sName);
			myIngredient[i].sTotalAmount 	= ingredient["TotalAmount"] as string;
			myIngredient[i].sGameFoundIn	= ingredient["GameFoundIn"] as string;
			myIngredient[i].sAmountYouHave 	= ingredient["AmountYouHave"] as string;
			myIngredient[i].sThumbnail 		= ingredient["Thumbnail"] as string;

			IList found = (IList)ingredient["Found"];
			for (int f = 0; f < found.Count && f < myIngredient[i].sFound.Length; f++)
			{
				myIngredient[i].sFound[f] = "" + found[f];
			}

			IList hintImage = (IList)ingredient["HintImage"];
			for (int f = 0; f < hintImage.Count && f < myIngredient[i].sHintImage.Length; f++)
			{
				myIngredient[i].sHintImage[f] = "" + hintImage[f];
			}
		}

		lNames.Sort ();
		// Buttons are stacked downward by fButtonOffset; with an offset of 0.5, the third name
		// alphabetically sits at y = -1.
		for (int i = 0; i < lNames.Count && i < SpawnedButtons.Length; i++)
		{
			SpawnButton (i, lNames[i]);
		}

		switch (GLOBAL.SScanType)
		{
		case "Ingredient":
			// An ingredient scan leaves the inventory showing.
			break;
		// After a recipe scan the recipe book opens in place of the inventory, once.
		case "Recipe":
			GLOBAL.SScanType = string.Empty;
			CraftingStates.CS.RecipeBook ();
			break;
		}
	}

	void SpawnButton (int i, string name)
	{
		GameObject go = Instantiate (goIngredientButton, trSpawnPos.position, goIngredientButton.transform.rotation) as GameObject;
		IngredientButton ingredientButton = go.GetComponent <IngredientButton> ();

		// Buttons are matched by name, so when two ingredients share a name, both buttons show the
		// first one.
		for (int ii = 0; ii < myIngredient.Length; ii++)
		{
			if (name == myIngredient[ii].sName)
			{
				ingredientButton.SetVariables (myIngredient[ii]);
				break;
			}			
		}

		go.transform.parent = trIngredientGroup;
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

	void OnEnable ()
	{
		CraftingStates.OnInventoryState += ShowInventory;
	}
	void OnDisable ()
	{
		CraftingStates.OnInventoryState -= ShowInventory;
	}
	
	void ShowInventory ()
	{
		Windows.W.OpenState ("Inventory");
	}

	public Ingredient GetIngredient (string id)
	{
		for (int i = 0; i < myIngredient.Length; i++)
		{
			if (myIngredient[i].sId == id)
			{
				return myIngredient[i];
			}
		}

		// An unknown id returns the placeholder nullIngredient instead of null.
		return nullIngredient;
	}
}

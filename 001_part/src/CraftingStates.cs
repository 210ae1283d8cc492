/*
 * Tracks which crafting screen is showing and announces each change through a static event per
 * state, which the inventory, recipe book and ingredient finder subscribe to so they can open
 * their own views. Awake publishes the instance in CS so other components can request changes.
 * Start wires the buttons, enters the inventory state and opens the tutorial window once.
 */
using UnityEngine;

public class CraftingStates : MonoBehaviour
{
	public static CraftingStates CS;
	public CraftState Current;
	public Button3D InventoryButton, RecipeBookButton;
	public Button3D BackButton;

	public delegate void InventoryState();
	public static event InventoryState OnInventoryState;

	public delegate void RecipeBookState();
	public static event RecipeBookState OnRecipeBookState;

	public delegate void IngredientFinderState();
	public static event IngredientFinderState OnIngredientFinderState;

	public delegate void ViewRecipeState();
	public static event ViewRecipeState OnViewRecipeState;

	void Awake()
	{
		CS = this;
	}
	// Use this for initialization
	void Start ()
	{
		InventoryButton.dButtonUp += Inventory;
		RecipeBookButton.dButtonUp += RecipeBook;

		BackButton.dButtonUp += BackButtonUp;

		// Only components whose OnEnable has already subscribed hear this first inventory event.
		Inventory ();

		print ("BShowedTutorial_Crafting = " + GLOBAL.BShowedTutorial_Crafting);
		if (!GLOBAL.BShowedTutorial_Crafting)
		{
			// The flag is set before the window opens, so the tutorial appears only while GLOBAL
			// still holds false.
			GLOBAL.BShowedTutorial_Crafting = true;
			Windows.W.OpenWindow ("Tutorial");
		}

	}

	public void BackButtonUp ()
	{
		// Sub-screens step back to their parent list, and either list leaves the crafting scene
		// for the quests scene.
		switch (Current)
		{
		case CraftState.IngredientFinder:
			Inventory ();
			break;
		case CraftState.ViewRecipe:
			RecipeBook ();
			break;
		case CraftState.Inventory:
			Application.LoadLevel ("1_Quests");
			break;
		case CraftState.RecipeBook:
			Application.LoadLevel ("1_Quests");
			break;
		}
	}
	
	public void Inventory ()
	{
		Current = CraftState.Inventory;
		// Raising an event with no subscribers would throw a NullReferenceException, so each
		// transition checks for null first.
		if (OnInventoryState != null)
		{
			OnInventoryState ();
		}
	}

	public void RecipeBook ()
	{
		Current = CraftState.RecipeBook;
		if (OnRecipeBookState != null)
		{
			OnRecipeBookState ();
		}
	}
	
	public void IngredientFinder ()
	{
		Current = CraftState.IngredientFinder;
		if (OnIngredientFinderState != null)
		{
			OnIngredientFinderState ();
		}
	}

	public void ViewRecipe ()
	{
		Current = CraftState.ViewRecipe;
		if (OnViewRecipeState != null)
		{
			OnViewRecipeState ();
		}
	}
}

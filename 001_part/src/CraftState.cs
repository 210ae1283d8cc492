/// <summary>
/// Four values, Inventory first, so an unset field reads as Inventory.
/// </summary>
public enum CraftState
{
	Inventory,
	RecipeBook,
	IngredientFinder,
	ViewRecipe
}

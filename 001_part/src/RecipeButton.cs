/*
 * Shows one recipe as a tappable button. SetVariables stores the recipe, writes its name and fits
 * it, and styles the button by the recipe's state and by its source game. OnEnable reapplies the
 * state styling each time the button is shown and hooks the release handler, which OnDisable
 * removes. A release opens that recipe in the shared recipe view.
 */
using UnityEngine;

public class RecipeButton : MonoBehaviour
{
	public Recipe R;
	public RecipeState	R_Current;
	public TextSize		tsName;
	public Button3D		myButton;
	public TextMesh		tmName;
	
	public Renderer		reThumbnail,reCraftedState,reBackground;
	public Color		LockedColor_text,UnlockedColor_text,LockedColor_bg,UnlockedColor_bg;
	public Texture[]	txEQGame;
	public Texture[]	txState;
	
	public Texture[]	txThumbnailLocal;
	
	public TextMesh		tmHelpText;
	
	// Use this for initialization
	void Awake () {
		tsName = new TextSize(tmName);
	}//Awake
	
	void OnEnable(){
		// R must already be set here, since the switch below reads R.sState; a state string that
		// matches none of the cases leaves the previous styling.
		myButton.dButtonUp += ButtonUp;
		
		switch(R.sState){
		case "Locked":LockedState();break;
		case "Unlocked":UnLockedState();break;
		case "Crafted":CraftedState();break;
		}
	}//OnEnable
	
	void OnDisable(){
		myButton.dButtonUp -= ButtonUp;
	}//OnDisable
	
	void ButtonUp(){
		RecipeBook.RB.SetNeededIngredients(R.sId);
		// Assigned before the state change so the recipe view, whose SetVariables reads R_Current,
		// shows this recipe and not the last one shown.
		ViewRecipe.VR.R_Current = R;
		CraftingStates.CS.ViewRecipe();
	}//ButtonUp
	
	public void SetVariables(Recipe r){
		R = r;
		
		//set variables
		tmName.text = R.sName;
		tsName.FitToWidth(7);
		
		switch(R.sState){
		case "Locked":LockedState();break;
		case "Unlocked":UnLockedState();break;
		case "Crafted":CraftedState();break;
		}
		
		switch(R.sGameFoundIn){
		case "eq":reThumbnail.material.mainTexture = txEQGame[0];break;
		case "eq2":reThumbnail.material.mainTexture = txEQGame[1];break;
		case "landmark":reThumbnail.material.mainTexture = txEQGame[2];break;
		}//switch
	}//SetVariables
	
	void LockedState(){
		tmHelpText.text = "( tap to start your search )";
		
		R_Current =RecipeState.Locked;
		// txState is indexed 0 for locked, 1 for unlocked and 2 for crafted.
		reCraftedState.renderer.material.mainTexture = txState[0];
		reBackground.renderer.material.color = LockedColor_bg;
		tmName.color = LockedColor_text;
	}//LockedState
	
	void UnLockedState(){
		tmHelpText.text = "( tap to start crafting )";
		
		R_Current = RecipeState.Unlocked;
		reCraftedState.renderer.material.mainTexture = txState[1];
		reBackground.renderer.material.color = UnlockedColor_bg;
		tmName.color = UnlockedColor_text;
	}//UnLockedState
	
	void CraftedState(){
		tmHelpText.text = "( tap to view reward )";
		
		R_Current = RecipeState.Crafted;
		reCraftedState.renderer.material.mainTexture = txState[2];
	}//CraftedState
}

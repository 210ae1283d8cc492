/*
 * Checks a scanned target's name against what the player was sent to find, and reports a match to
 * the server. Success routes by GLOBAL.SScanType to the recipe check or the ingredient check. A
 * match calls TargetFound.TF.FoundTarget, records the id in a field and sends an unlock or add
 * request. Each reply is parsed, and a true success value opens the matching success window one
 * second later.
 */
using UnityEngine;
using System.Collections;

public class ScanResults : MonoBehaviour {
	public static ScanResults SR;
	
	public int ingredient_id = 0;
	public int recipe_id = 0;
	
	// Use this for initialization
	void Awake () {
		SR = this;
	}//Awake
	
	public void Success(string name){
		switch(GLOBAL.SScanType){
		case "Ingredient":Ingredients(name);break;
		case "Recipe":Recipes(name);break;
		}
	}//Success
	
	void Recipes(string name){
		print ("recipe name = " + name);
		print ("SRecipeId = " + GLOBAL.SRecipeId);
		// The recipe check needs the whole name to equal the stored recipe id. That id is then
		// parsed as the numeric id sent to the server.
		if(name == GLOBAL.SRecipeId){
			print ("Recipe Success!!!");
			
			recipe_id = int.Parse(name);
			TargetFound.TF.FoundTarget();
			
			SendToServer_Recipe();
				
		}
	}//Recipes
	
	void Ingredients(string name){
		int iScannedIndex = 0;
		
		print ("ingredient name = " + name);
		print ("SIngredientToScan = " + GLOBAL.SIngredientToScan);
				
		// Any name containing "hint" is a hint marker, not an ingredient, and is skipped.
		if(name.Contains("hint")){
			print ("Found Hint!");
			return;
		}
		
		// Strips the ingredient prefix to leave the location number. With SIngredientToScan
		// "Iron_Ore", the name "Iron_Ore_3" gives "3", which must equal IHintImageIndex.
		// "Gold_Ore_3" keeps its full text, fails TryParse and returns.
		string sScannedIndex = name.Replace(GLOBAL.SIngredientToScan + "_",string.Empty);
		
		print ("number = " + sScannedIndex);
		
		if(!int.TryParse(sScannedIndex, out iScannedIndex)) return;
		
		if(iScannedIndex == GLOBAL.IHintImageIndex){
			print ("Success!!!");
			
			TargetFound.TF.FoundTarget();
			
			
			print ("name = " + name);
			// An ingredient name outside these cases keeps the ingredient_id left from the
			// previous match.
			switch(GLOBAL.SIngredientToScan){
			case "Wooden_Lumber":ingredient_id = 1;break;
			case "Iron_Ore":ingredient_id = 2;break;
			case "Gold_Ore":ingredient_id = 3;break;
			case "Parchment":ingredient_id = 4;break;
			case "Woven_Cloth":ingredient_id = 5;break;
			case "Bundle_of_Herbs":ingredient_id = 6;break;
			}//switch
			
			print ("ingredient_id = " + ingredient_id);
			print ("IHintImageIndex = " + GLOBAL.IHintImageIndex);
			
			SendToServer_Ingredient();
		}//if
		
	}//Ingredients
	
	void SendToServer_Recipe(){
		string url = string.Empty;
		
		if(Debug.isDebugBuild) url = "http://game-api.example/UnlockRecipe?udid=" + GLOBAL.UDID + "&recipeId=" + recipe_id;
		else url = "http://game-api.example/UnlockRecipe?udid=" + GLOBAL.UDID + "&recipeId=" + recipe_id;
		
		WWW www = new WWW(url);
		StartCoroutine(WaitForJSON(www));
	}//SendToServer_Recipe
	
	void SendToServer_Ingredient(){
		string url = string.Empty;
		
		if(Debug.isDebugBuild) url = "http://game-api.example/AddIngredient?udid=" + GLOBAL.UDID + "&ingredientId=" + ingredient_id + "&location=" + GLOBAL.IHintImageIndex;
		else url = "http://game-api.example/AddIngredient?udid=" + GLOBAL.UDID + "&ingredientId=" + ingredient_id + "&location=" + GLOBAL.IHintImageIndex;

		
		print ("url = " + url);
		WWW www = new WWW(url);
		StartCoroutine(WaitForJSON(www));
	}//SendToServer_Ingredient
	
	IEnumerator WaitForJSON(WWW www){
		yield return www;
		
		if(www.text != string.Empty){
			Debug.Log(www.text);
			ParseJson(www.text);
		}
	}//WaitForJSON
	
	private void ParseJson(string json){
		print ("ParseJson");
		var deserializedDictionary = MiniJSON.Json.Deserialize(json) as IDictionary;
		if(deserializedDictionary == null) return;
		
		print ("result = " + deserializedDictionary["success"]);
		
		string	sSuccess = string.Empty + deserializedDictionary["success"];
		
		if(sSuccess.ToLower() == "true"){
			print ("my true");
			// ShowWindow reads SScanType when it runs, a second later, not at this moment.
			Invoke ("ShowWindow",1f);
		}
	}//ParseJson
	
	void ShowWindow(){
		switch(GLOBAL.SScanType){
		case "Ingredient":Windows.W.OpenWindow("IngredientSuccess");break;
		case "Recipe":Windows.W.OpenWindow("RecipeSuccess");break;
		}//switch
	}//ShowWindow
}//ScanResults

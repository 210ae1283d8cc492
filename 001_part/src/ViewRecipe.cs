/*
 * Shows the recipe held in R_Current in one of four groups, chosen by its state. A locked recipe
 * shows a hint, an unlocked one shows its needed ingredients and a craft button, a crafted one
 * shows the reward, and a crafting group shows while a craft request is pending. The view opens
 * when CraftingStates raises OnViewRecipeState while this component is enabled. The craft button
 * sends a Craft request; a true success reply refreshes inventory and quest data, then shows the
 * reward a second later. The scan buttons store the recipe id for the AR scene.
 */
using UnityEngine;
using System.Collections;

public class ViewRecipe : MonoBehaviour {
	public	static ViewRecipe VR;
	
	public Recipe	R_Current;
	public TextSize	tsDescription,tsHint,tsName;
	
	public TextMesh tmName,tmDescription,tmHint;
	public GameObject	goLockedGroup,goUnlockedGroup,goRewardGroup,goCraftingGroup;
	public Renderer	reThumbnail,reThumbnail_Reward;
	public Texture[] txCraftButtonTexture;
	public Button3D CraftButton,ScanButton,ConfirmScanButton,RewardButton;
	
	//unlocked state
	public NeededIngredient[] 	NI_Current;
	public GameObject[] goNeededIngredient;
	
	public Texture[]	txThumbnailLocal;
	
	// Use this for initialization
	void Awake () {
		VR = this;
	}//Awake
	
	/// <summary>
	/// SetVariables uses these TextSize wrappers, so it relies on Start having run first.
	/// </summary>
	void Start(){
		CraftButton.dButtonUp += CraftCheck;
		ScanButton.dButtonUp += StartScan;
		ConfirmScanButton.dButtonUp += ConfirmScan;
		RewardButton.dButtonUp += GetReward;
		
		tsDescription = new TextSize(tmDescription);
		tsHint = new TextSize(tmHint);
		tsName = new TextSize(tmName);
	}//Start
	
	void OnEnable(){
		// Subscribed only while enabled, so a disabled view ignores recipe selections.
		CraftingStates.OnViewRecipeState += ShowViewRecipe;
	}//OnEnable
	
	void OnDisable(){
		CraftingStates.OnViewRecipeState -= ShowViewRecipe;
	}//OnDisable
	
	void StartScan(){
		print ("StartScan viewrecipe");
		// Marks the next scan as a recipe scan, so ScanResults compares the scanned name with
		// SRecipeId.
		GLOBAL.SScanType = "Recipe";
		
		GLOBAL.SRecipeId = R_Current.sId;
		
		Windows.W.OpenWindow("YesNoMenu");
	}//StartScan
	
	void ConfirmScan(){
		// The AR scene loads only while the crafting state is still ViewRecipe.
		if(CraftingStates.CS.Current == CraftState.ViewRecipe)
				Application.LoadLevel("17_ARCrafting");
	}//ConfirmScan
	
	void GetReward(){
		
	}//GetReward
	
	void ShowViewRecipe(){
		Windows.W.OpenState("ViewRecipe");
		SetVariables();
	}//ShowViewRecipe
	
	void SetVariables(){
		print ("SetVariables()");
		tmName.text = R_Current.sName;
		tmDescription.text = R_Current.sDescription;
		
		tsDescription.FitToWidth(8.5f);
		tsName.FitToWidth(7f);
		
		switch(R_Current.sState){
		case "Locked":ShowHint();break;
		case "Unlocked":ShowNeededIngredients();break;
		case "Crafted":ShowReward();break;
		}//switch
		
		SetThumbnailLocal();
		
	}//SetVariables
	
	void SetThumbnailLocal(){
		switch(R_Current.sName){
		// Matches the exact recipe name and sets both thumbnails. An unlisted name leaves the
		// textures from the previously shown recipe.
		case "Weapon Crate of the Mercenary":reThumbnail.material.mainTexture = txThumbnailLocal[0];reThumbnail_Reward.material.mainTexture = txThumbnailLocal[0];break;
		case "Draught of the Craftsman":reThumbnail.material.mainTexture = txThumbnailLocal[1];reThumbnail_Reward.material.mainTexture = txThumbnailLocal[1];break;
		case "House Actor":reThumbnail.material.mainTexture = txThumbnailLocal[2];reThumbnail_Reward.material.mainTexture = txThumbnailLocal[2];break;
		case "Handy Servant house pet":reThumbnail.material.mainTexture = txThumbnailLocal[3];reThumbnail_Reward.material.mainTexture = txThumbnailLocal[3];break;
		case "Potion Bundle":reThumbnail.material.mainTexture = txThumbnailLocal[4];reThumbnail_Reward.material.mainTexture = txThumbnailLocal[4];break;
		case "Land Mine Pack":reThumbnail.material.mainTexture = txThumbnailLocal[5];reThumbnail_Reward.material.mainTexture = txThumbnailLocal[5];break;
		}//switch
	}//SetThumbnailLocal
	
	void ShowHint(){
		goLockedGroup.SetActive(true);
		goUnlockedGroup.SetActive(false);
		goRewardGroup.SetActive(false);
		goCraftingGroup.SetActive(false);
		
		HideNeededIngredients();
		
		tmHint.text = R_Current.sHintInfo;
		tsHint.FitToWidth(8.5f);
	}//ShowHint
	
	void ShowNeededIngredients(){
		goLockedGroup.SetActive(false);
		goRewardGroup.SetActive(false);
		goCraftingGroup.SetActive(false);
		
		goUnlockedGroup.SetActive(true);
		CraftButton.gameObject.SetActive(true);
		
		// Fills up to three slots. A recipe needing two ingredients shows slots 0 and 1, each
		// given its NI_Current entry and the matching inventory ingredient, and hides slot 2.
		for(int i = 0;i < 3;i++){
			if(i < RecipeBook.RB.GetNeededIngredientsLength(R_Current.sId)){
				goNeededIngredient[i].SetActive(true);
				goNeededIngredient[i].GetComponent<NeededIngredientButton>().myNeededIngredient = NI_Current[i];
				goNeededIngredient[i].GetComponent<NeededIngredientButton>().SetVariables(Inventory.I.GetIngredient(NI_Current[i].sId));
			}else {if(goNeededIngredient[i] != null) goNeededIngredient[i].SetActive(false);}//else
		}//for
		
		
		// Read only after the slots are filled, since AbleToCraft checks each active slot's
		// bEnoughToCraft.
		bool bCanCraft = AbleToCraft();
		
		if(bCanCraft == false){
			// Texture 0 with input off marks the button unusable; texture 1 with input on enables
			// it.
			CraftButton.renderer.material.mainTexture = txCraftButtonTexture[0];
			CraftButton.bInput = false;
		}else if(bCanCraft == true){
			CraftButton.renderer.material.mainTexture = txCraftButtonTexture[1];
			CraftButton.bInput = true;
		}//else
	}//ShowNeededIngredients
	
	void ShowReward(){
		goRewardGroup.SetActive(true);
		goLockedGroup.SetActive(false);
		goUnlockedGroup.SetActive(false);
		goCraftingGroup.SetActive(false);
		
		HideNeededIngredients();
		
		// Copies the main thumbnail so the reward shows the same picture.
		reThumbnail_Reward.material.mainTexture = reThumbnail.material.mainTexture;
	}//ShowReward
	
	void ShowCrafting(){
		goCraftingGroup.SetActive(true);
		
		goRewardGroup.SetActive(false);
		goLockedGroup.SetActive(false);
		goUnlockedGroup.SetActive(false);
		
		HideNeededIngredients();
	}//ShowCrafting
	
	public bool AbleToCraft(){
		// Hidden slots are skipped, so a recipe with no active slots counts as craftable.
		for(int i = 0;i < goNeededIngredient.Length;i++){
			if(goNeededIngredient[i].activeSelf && goNeededIngredient[i].GetComponent<NeededIngredientButton>().bEnoughToCraft == false) return false;
		}//for
		
		return true;
	}//AbleToCraft
	
	void HideNeededIngredients(){
		for(int i = 0;i < 3;i++){
			goNeededIngredient[i].SetActive(false);
		}//for
	}//HideNeededIngredients
	
	void CraftCheck(){
		print ("CraftCheck()");
		
		GLOBAL.SRecipeId = R_Current.sId;
		print ("recipe id = "  + GLOBAL.SRecipeId);
		// The crafting group stays up until a successful reply swaps in the reward.
		ShowCrafting();
		
		string url = string.Empty;
		
		if(Debug.isDebugBuild) url = "http://game-api.example/Craft?udid=" + GLOBAL.UDID + "&recipeId=" + GLOBAL.SRecipeId;
		else url = "http://game-api.example/Craft?udid=" + GLOBAL.UDID + "&recipeId=" + GLOBAL.SRecipeId;
		
		
		print ("url = " + url);
		WWW www = new WWW(url);
		StartCoroutine(WaitForJSON(www));
	}//CraftCheck
	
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
		
		print ("json + " + json);
		
		print ("result = " + deserializedDictionary["success"]);
		
		string	sSuccess = string.Empty + deserializedDictionary["success"];
		
		// The success value is turned into a string and lowercased, so both a JSON true, which
		// becomes "True", and the text "true" pass.
		if(sSuccess.ToLower() == "true"){
			print ("my true");
			
			Inventory.I.JsonDemo();
			JSON.J.JsonDemo();
			
			// Invoke finds ShowReward by name, so renaming that method breaks this delayed call.
			Invoke ("ShowReward",1f);
		}
	}//ParseJson
}//ViewRecipe

using UnityEngine;
using System.Collections;

public class IngredientButton : MonoBehaviour
{
	
	public Ingredient myIngredient;
	public Button3D myButton;
    public TextMesh tmName;
    public TextMesh tmTotalAmount;
    public TextMesh tmAmountIHave;
	public Texture txThumbnail;
	public Renderer reThumbnail;
    public GameObject goTapText;
    /// <summary>
    /// Indexed by SetThumbnailLocal in a fixed order (lumber, iron ore, gold ore, parchment, cloth,
    /// herbs), so it must hold at least six textures.
    /// </summary>
    public Texture[] txThumbnailLocal;
	
	
	void Start ()
	{
		// Registers ButtonUp so it runs on each button release.
		myButton.dButtonUp += ButtonUp;
    }
	
	
	void ButtonUp ()
	{
        print("ButtonUp()");
        // A tap switches to the finder state only while something is still unfound, and it needs
        // SetVariables to have run first.
        if (AmountLeftToFind() > 0)
        {
            IngredientFinder.IF.CurrentIngredient = myIngredient;
            CraftingStates.CS.IngredientFinder();
        }
    }

	
	public void SetVariables (Ingredient ingredient)
	{
		myIngredient = ingredient;

        tmName.text = myIngredient.sName;
        tmTotalAmount.text = "" + myIngredient.sTotalAmount;
        tmAmountIHave.text = myIngredient.sAmountYouHave;

        // The tap hint shows while something is left to find and hides once the count reaches
        // zero.
        if(AmountLeftToFind() > 0)
        {
            goTapText.SetActive(true);
        }
        if (AmountLeftToFind() == 0)
        {
            goTapText.SetActive(false);
        }

        SetThumbnailLocal();
    }

    /// <summary>
    /// Counts sFound entries whose text is exactly "False"; for example {"True","False","False"}
    /// gives 2, and any other value counts as found.
    /// </summary>
    int AmountLeftToFind()
    {
        int ret = 0;
        for(int i = 0; i < myIngredient.sFound.Length; i ++)
        {
            if(myIngredient.sFound[i] == "False")
            {
                ret ++;
            }
        }
        return ret;
    }

    void SetThumbnailLocal ()
    {
        // Any name outside these six cases leaves the renderer's current texture unchanged.
        switch(myIngredient.sName)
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
	
	void SetThumbnail ()
	{
		WWW www = new WWW (myIngredient.sThumbnail);
		StartCoroutine (WaitForPic (www));
	}
	
	IEnumerator WaitForPic (WWW www)
	{
		// Suspends the coroutine until the request finishes, so the texture is read only after the
		// download completes.
		yield return www;
		
		print ("Done Getting Texture");
		txThumbnail = www.texture;
	
		reThumbnail.material.mainTexture = txThumbnail;
		
	}
	

	
}

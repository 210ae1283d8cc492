/*
 * Shows one page per hint image for the ingredient set in CurrentIngredient and lets the player
 * page through them and start a scan. The crafting state event triggers ShowIngredientFinder,
 * which opens the view and resets to the first page. The page number also indexes the ingredient's
 * sFound entries, its hint images and sGameFoundIn. StartScan writes the ingredient name and page
 * into GLOBAL before asking for confirmation, and ConfirmScan then loads the AR crafting scene.
 */
using UnityEngine;

public class IngredientFinder : MonoBehaviour
{
	public static IngredientFinder IF;

	public Ingredient CurrentIngredient;
	public HintImage[] hintImage;
	public int iCurrentPage;
	public int iIngredientIndex;
	public TextMesh 	tmNameOfIngredient;
	public TextMesh 	tmPageNum;
	public TextMesh 	tmTotalPages;
	public TextMesh 	tmGameFoundIn;
	public string[] sGameFoundIn;
	public Renderer reImage;

	public Button3D LeftButton;
	public Button3D RightButton;
	public Button3D ScanButton;
	public Button3D ConfirmScanButton;

	public Renderer reButton;
	public Texture[] txButtonTexture;
	public TextMesh tmButtonText;

	void Awake ()
	{
		IF = this;
	}
	void Start ()
	{
		LeftButton.dButtonUpValue += TurnPage;
		RightButton.dButtonUpValue += TurnPage;
		ScanButton.dButtonUp += StartScan;
		ConfirmScanButton.dButtonUp += ConfirmScan;
	}
	void OnEnable ()
	{
		CraftingStates.OnIngredientFinderState += ShowIngredientFinder;
	}
	void OnDisable ()
	{
		CraftingStates.OnIngredientFinderState -= ShowIngredientFinder;
	}
	
	void ShowIngredientFinder ()
	{
		Windows.W.OpenState ("IngredientFinder");

		SetVariables ();
	}

	void StartScan ()
	{
		GLOBAL.SScanType = "Ingredient";
		GLOBAL.SIngredientToScan = CurrentIngredient.sName;
		GLOBAL.IHintImageIndex = iIngredientIndex;

		Windows.W.OpenWindow ("YesNoMenu");
	}

	void ConfirmScan ()
	{
		// A confirmation arriving while another crafting state is current does nothing here.
		if (CraftingStates.CS.Current == CraftState.IngredientFinder)
		{
			Windows.W.OpenWindow ("Loading");
			Application.LoadLevel ("17_ARCrafting");
		}
	}

	void SetVariables ()
	{
		tmNameOfIngredient.text = CurrentIngredient.sName;

		// With no pages, the scan and arrow buttons are hidden and DisplayPage is not called, so
		// no sFound entry is read.
		if (GetTotalPages () == 0)
		{
			tmPageNum.text = "0";
			tmTotalPages.text = "0";

			ScanButton.gameObject.SetActive (false);
			LeftButton.gameObject.SetActive (false);
			RightButton.gameObject.SetActive (false);
			return;
		}

		ScanButton.gameObject.SetActive (true);
		LeftButton.gameObject.SetActive (true);
		RightButton.gameObject.SetActive (true);

		iCurrentPage = 0;
		// The ingredient index always equals the page index, so page 1 shows sFound[0] and the
		// hint image at index 0.
		iIngredientIndex = iCurrentPage;
		tmPageNum.text = "" + (iCurrentPage + 1);
		tmTotalPages.text = "" + GetTotalPages ();

		DisplayPage ();
	}

	void TurnPage (float turn)
	{
		iCurrentPage += (int)turn;
		
		// Out-of-range turns are clamped and return without redrawing. For example, turning left
		// on page 0 gives -1, which is reset to 0; with 3 pages, turning right from index 2 gives
		// 3, which is reset to 2.
		if (iCurrentPage < 0)
		{
			iCurrentPage = 0;
			return;
		}
		
		if (iCurrentPage > GetTotalPages () - 1)
		{
			iCurrentPage = GetTotalPages () - 1;
			return;
		}
				
		tmPageNum.text = "" + (iCurrentPage + 1);
		
		if (turn == -1)
		{
			print ("left");
			iIngredientIndex = iCurrentPage;
		}
		
		if (turn == 1)
		{
			print ("right");
			iIngredientIndex = iCurrentPage;
		}
		
		DisplayPage ();
	}

	void DisplayPage ()
	{
		for (int i = 0; i < hintImage.Length; i++)
		{
			// Only the hint entry whose name matches the current ingredient is drawn.
			if (CurrentIngredient.sName == hintImage[i].sName)
			{
				// Found flags are stored as text, so a JSON true stringifies to "True"; a found
				// page greys the button and disables its input.
				if (CurrentIngredient.sFound[iIngredientIndex] == "True")
				{
					reButton.material.mainTexture = txButtonTexture[1];
					tmButtonText.text = "Found";

					reButton.GetComponent <Button3D>().bInput = false;
				}

				if (CurrentIngredient.sFound[iIngredientIndex] == "False")
				{
					reButton.material.mainTexture = txButtonTexture[0];
					tmButtonText.text = "Scan";

					reButton.GetComponent <Button3D>().bInput = true;
				}

				reImage.material.mainTexture = hintImage[i].image[iIngredientIndex];
				tmGameFoundIn.text = "Find this scene at this angle \n in '" + sGameFoundIn[iIngredientIndex] + "' and scan the computer screen";
			}
		}
	}

	/// <summary>
	/// Returns the first slot not yet found, or -1 when every slot is found or empty.
	/// </summary>
	int GetFirstIngredientIndex ()
	{
		int index = -1;
		
		for (int i = 0; i < CurrentIngredient.sFound.Length; i++)
		{
			if (CurrentIngredient.sFound [i] == "False")
			{
				index = i;
				return index;
			}
		}

		return index;
	}

	/// <summary>
	/// Returns the first unfound slot after current, or current itself when none follows.
	/// </summary>
	int GetNextIngredientIndex (int current)
	{
		int index = -1;
		
		for (int i = 0; i < CurrentIngredient.sFound.Length; i++)
		{
			if (i > current)
			{
				if (CurrentIngredient.sFound [i] == "False")
				{
					index = i;
					return index;
				}
			}
		}

		return current;
	}

	int GetPreviousIngredientIndex (int current)
	{
		int index = -1;		
		print (current);
		print (CurrentIngredient.sFound.Length);
		for (int i = CurrentIngredient.sFound.Length; i > -1; i--)
		{
			if (i < current)
			{
				if (CurrentIngredient.sFound [i] == "False")
				{
					index = i;
					return index;
				}
			}
		}
		
		return current;
	} 
	
	/// <summary>
	/// Counts the non-null found slots. Inventory fills slots from index 0 upward, so three Found
	/// entries give 3 pages.
	/// </summary>
	int GetTotalPages ()
	{
		int total = 0;
		
		for (int i = 0; i < CurrentIngredient.sFound.Length; i++)
		{
			if (CurrentIngredient.sFound [i] != null)
			{
				total ++;
			}
		}

		return total;
	}
}

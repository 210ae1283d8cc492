/*
 * A button that on release either saves the game balance data and reveals the load button, or
 * loads the saved data, raising a matching event first; bSaveButton also makes it SGB.
 */
using UnityEngine;

public class Save_GameBalance : MonoBehaviour {
	
	public static Save_GameBalance SGB;
	
	public bool bSaveButton;
	
	public bool bGetSaveButton;
	public GameObject goGetSaveButton;
	
	public Color cSaveColor;
	public Color cGetSaveColor;
	
	// Use this for initialization
	void Awake () {
		if (bSaveButton) SGB = this;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	void ButtonUpEvent() {
		if (bSaveButton) {
			E.e.EventCheck("SaveBalanceData");
			GameBalance_MATCHTHREE.GBM3.SaveData();
			
			goGetSaveButton.SetActive(true);
		}
		if (bGetSaveButton) {
			E.e.EventCheck("GetSaveBalanceData");
			GameBalance_MATCHTHREE.GBM3.GetSaveData();
		}
	}
}

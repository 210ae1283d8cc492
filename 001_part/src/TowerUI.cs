/*
 * Moves one shared tower menu to a tapped post. It shows the build group for an empty post or the
 * upgrade group for a post with a tower, in answer to E's two select-post events. The chosen post
 * is kept in TowerPost_Current, and each button handler acts on that post and then calls HideUI,
 * which clears it. Costs are read from TOOLS_Balance each time the menu opens.
 */
using UnityEngine;

/* CANVAS */
public class TowerUI : MonoBehaviour {
	
	public static TowerUI 			TUI;
	public TowerPost 				TowerPost_Current;
	
	public GameObject				goCloseButton;
	public GameObject				goTowerGroup;
	public GameObject				goUpgradeGroup;
	
	public TextMesh					tmMagicCost;
	public TextMesh					tmCannonCost;
	public TextMesh					tmArcherCost;
	
	public TextMesh					tmUpgradeCost;
	
	public Button3D 				CloseButton;
	public Button3D 				CloseButtonUpgrade;
	public Button3D 				AddTower1Button;
	public Button3D 				AddTower2Button;
	public Button3D 				AddTower3Button;
	public Button3D					UpgradeButton;
	public Button3D					CraftButton;
	public Button3D					SelfDestructButton;
	
	/* Monobehavors */
	void Awake()
	{
		TUI 							= this;
		
		/* Hide or Close Tower Menu */
		CloseButton.dButtonUp 			+= HideUI;
		CloseButtonUpgrade.dButtonUp	+= HideUI;
		
		/* Add Tower */
		AddTower1Button.dButtonUpValue 	+= AddTower;
		AddTower2Button.dButtonUpValue 	+= AddTower;
		AddTower3Button.dButtonUpValue 	+= AddTower;
		
		/* Upgrade Tower */
		UpgradeButton.dButtonUp 		+= UpgradeTower;
		
		/* Craft Tower */
		CraftButton.dButtonUp 			+= Craft;
		
		/* SelfDestruct Tower */
		SelfDestructButton.dButtonUp 	+= SelfDestruct;
	}
	
	void OnEnable()
	{
		E.OnSelectTowerPostEvent 		+= ShowTowerUI;        /* <--- TowerPost Event */
		E.OnSelectTowerPostUpgradeEvent += ShowUpgradeUI;      /* <--- Tower Event */
	}
	
	void OnDisable()
	{
		E.OnSelectTowerPostEvent 		-= ShowTowerUI;
		E.OnSelectTowerPostUpgradeEvent -= ShowUpgradeUI;
	}
	
	// BUTTON FUNCTIONS
	void UpgradeTower()
	{
		TowerPost_Current.UpgradeTower();
		// Hiding comes after the call, because HideUI nulls TowerPost_Current.
		HideUI();
	}
	
	void Craft()
	{
		TowerPost_Current.Craft();
		HideUI();
	}
	
	void SelfDestruct()
	{
		TowerPost_Current.SelfDestruct();
		HideUI();
	}
	
	void AddTower(float type)
	{	
		// The button's float value is truncated to the post's prefab number.
		TowerPost_Current.AddTower((int) type);	
		HideUI();
	}
	
	void ShowTowerUI(Vector3 v3, TowerPost tp)
	{
		TowerPost_Current 		= tp;
		goTowerGroup.SetActive(true);
		goCloseButton.SetActive(true);
		transform.position 		= v3;
		
		// Each price is the level-0 cost, the amount InitialUpgrade charges.
		tmMagicCost.text 		= "" + TOOLS_Balance.TB.tower[0].iUpgradeCost[0] + "g";
		tmCannonCost.text 		= "" + TOOLS_Balance.TB.tower[1].iUpgradeCost[0] + "g";
		tmArcherCost.text 		= "" + TOOLS_Balance.TB.tower[2].iUpgradeCost[0] + "g";
	}

	void ShowUpgradeUI(Vector3 v3, TowerPost tp)
	{	
		TowerPost_Current 		= tp;
		goUpgradeGroup.SetActive(true);
		goCloseButton.SetActive(true);
		transform.position 		= v3;
		
		// Check Towers in game
		if(Tower.iTowersInGame <= 1 || TowerPost_Current.Tower_Current.bCrafted == true){
			CraftButton.gameObject.SetActive(false);
		}
		
		if(Tower.iTowersInGame > 1 && TowerPost_Current.Tower_Current.bCrafted == false){
			CraftButton.gameObject.SetActive(true);
		}
		
		// COST UPGRADE
		int level = TowerPost_Current.Tower_Current.iUpgradeLevel;
		
		// Level 3 is the top level Tower.Upgrade allows, so the button is hidden there.
		if( level >= 3){
			UpgradeButton.gameObject.SetActive(false);
		}
		
		if( level < 3){
			UpgradeButton.gameObject.SetActive(true);
			
			int iType		= TowerPost_Current.Tower_Current.type;
			
			// Shows the next level's price, so at level 1 this reads iUpgradeCost[2].
			tmUpgradeCost.text 	= "" + TOOLS_Balance.TB.tower[iType].iUpgradeCost[level + 1] + "g";
		}
		
	}
	
	void HideUI()
	{
		TowerPost_Current 		= null;
		
		goTowerGroup.SetActive(false);
		goUpgradeGroup.SetActive(false);
		goCloseButton.SetActive(false);
	}
}

/*
 * Holds one build spot and the Tower on it, creates towers from four prefabs and passes upgrade,
 * craft and self-destruct requests to that tower. During crafting, each post handles E's
 * start-craft event and offers its tower as a sacrifice. Choosing one sends its type through
 * EndCraft and destroys it, and the post that started crafting applies that type in
 * HideCraftButton.
 */
using UnityEngine;

public class TowerPost : MonoBehaviour {

	// Each TowerPost holds the current Tower
	public Tower 			Tower_Current;
	
	public GameObject		goTower1;
	public GameObject		goTower2;
	public GameObject		goTower3;
	public GameObject		goTower4;
	
	public Button3D 		CraftButton;
	public TextMesh 		tmCraftText;
	public bool				bCraftTower 	= false;
	public bool				bCrafting		= false;
	

	/* Monobehavior */
	void OnEnable()
	{
		E.OnStartCraftEvent += ShowCraftButton;
		E.OnEndCraftEvent += HideCraftButton;
	}
	
	void OnDisable()
	{
		E.OnStartCraftEvent -= ShowCraftButton;
		E.OnEndCraftEvent -= HideCraftButton;
	}
	
	void Start()
	{
		// Subscribed in Start, so this handler stays attached through disable and enable.
		CraftButton.dButtonUp += ChooseCraftTower;
	}

	/* Crafting */
	void ShowCraftButton(int type)
	{
		// The button is skipped on the post that started crafting, on posts without a tower and on
		// towers of the same type as the one offering itself.
		if( bCraftTower == false && Tower_Current != null && type != Tower_Current.type ){
			CraftButton.gameObject.SetActive(true);
			
			switch(Tower_Current.type){
				case 0:
					tmCraftText.text = "ADD \n Magic";
				break;
				case 1:
					tmCraftText.text = "ADD \n Damage";
				break;
				case 2:
					tmCraftText.text = "ADD \n Range";
				break;
			}
		}
		
		// Set on every post, even those showing no button, so their taps don't open menus while
		// crafting.
		bCrafting 					= true;
	}
	
	void HideCraftButton(int type)
	{
		if( bCraftTower == true){ // IF YOU decide to craft something
			bCraftTower = false;
			Tower_Current.CraftUpgrade(type);
		}
		
		CraftButton.gameObject.SetActive(false);
		bCrafting 					= false;
	}
	
	void ChooseCraftTower()
	{
		// The type is read first, because ChooseToCraft destroys the tower and clears
		// Tower_Current.
		E.e.EndCraft( Tower_Current.type );
		Tower_Current.ChooseToCraft();
	}
	
	/* Events */
	void ButtonUpEvent()
	{
		if(TOOLS_TD.TTD.bToolMode == false && bCrafting == false){
			if(Tower_Current == null){
				E.e.SelectTowerPost(transform.position, this);
			}
	
			if(Tower_Current != null){
				E.e.SelectTowerPostUpgrade(transform.position, this);
			}
		}
		
		if(bCrafting == true && bCraftTower == true){
			// The value 100 matches none of CraftUpgrade's cases 0 to 2.
			E.e.EndCraft(100);
		}
		
	}

	
	/* BUTTON FUNCTIONS */
	public void UpgradeTower()
	{
		Tower_Current.Upgrade();
	}
	
	public void Craft()
	{
		Tower_Current.StartCraft();
	}
	
	public void SelfDestruct()
	{
		Tower_Current.SelfDestruct();
	}
	
	public void AddTower(int type)
	{
		// Types 1 to 4 pick goTower1 to goTower4, and any other value falls back to goTower1.
		GameObject towerobject = goTower1;
		
		switch(type)
		{
			case 1:
				towerobject = goTower1;
			break;
			case 2:
				towerobject = goTower2;
			break;
			case 3:
				towerobject = goTower3;
			break;
			case 4:
				towerobject = goTower4;
			break;
		}
		
		GameObject go 			= Instantiate(towerobject, gameObject.transform.position, towerobject.transform.rotation) as GameObject;
		Tower_Current 			= go.GetComponent<Tower>();
		Tower_Current.TP 		= this;
	}
}

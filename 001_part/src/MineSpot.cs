/*
 * A ground spot that can hold one land mine. While the land-mine ability is selected, the dirt
 * blinks red and white every 0.25 s. A tap then places a mine through SHOOTER_Mechanic and hides
 * the dirt, and the spot stays used until the mine calls RemoveLandMine.
 */
using UnityEngine;

public class MineSpot : MonoBehaviour
{
	public Button3D button;
	
	public bool bUsed;
	
	public Renderer reDirt;
	private bool blink;
	
	void OnEnable()
	{
		SHOOTER_Mechanic.SM.dOnChangeSelection += Activate;	
	}
	
	void OnDisable()
	{
		SHOOTER_Mechanic.SM.dOnChangeSelection -= Activate;	
	}
	
	void Start()
	{
		button.dButtonUp += UsedCheck;
	}
	
	
	void UsedCheck()
	{
		if(SHOOTER_Mechanic.SM.currentSelection != ShooterAbilityType.LandMine)
		{
			return;
		}
		
		// Only an unused spot places a mine; a tap on a used spot does nothing.
		switch(bUsed)
		{
			case false :
				SHOOTER_Mechanic.SM.PlaceLandMine(this);
				bUsed = true;
				reDirt.enabled = false;
				break;
			
		}
	}
	
	public void RemoveLandMine()
	{
		reDirt.enabled = true;
		bUsed = false;
	}
	
	void Activate(ShooterAbilityType type)
	{
		if(type != ShooterAbilityType.LandMine)
		{
			DeActivate();
			return;
		}
		
		InvokeRepeating("Blink",0, .25f);
	}
	
	void Blink()
	{
		blink = !blink;
		
		switch(blink)
		{
			case false : 
				reDirt.material.color = Color.white;
				break;
			case true : 
				reDirt.material.color = Color.red;
				break;
		}
		
	}
	
	void DeActivate()
	{
		CancelInvoke("Blink");
		blink = false;
		reDirt.material.color = Color.white;
	}
	
	
}

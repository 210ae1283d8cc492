/*
 * Represents one slot on the gem board that a player selects and then fills with a color. Clicking
 * the slot while GLOBAL.GemSelected is No claims the shared selection. A later color-pick event
 * makes the selected slot take GLOBAL.CurrentColor, report it to BOM_Gameboard at iPosNum and
 * release the selection. Update keeps the button's input on only while the book page is in the
 * Game state.
 */
using UnityEngine;

public class Hole : MonoBehaviour 
{
	public GemType GT;
	public PageState PS;
	public Button3D Button3D;
	public Renderer reTexture;
	public bool bSelected;
	public bool bBlink;
	public Renderer reQuestionMark;
	public int iPosNum;
	
	void OnAwake()
	{
		if(BOM_Pages.bom_pages.PS_Current == PageState.Game)
		{
			TurnInputOn();
		}
		
		if(BOM_Pages.bom_pages.PS_Current != PageState.Game)
		{
			TurnInputOff();
		}
	}
	
	void OnEnable()
	{
		// Subscriptions last only while the hole is enabled, and OnDisable removes both.
		E.OnResetBoardEvent += OnResetBoardEvent;
		E.OnColorPickEvent += OnColorPickEvent;
		
		if(bBlink)
		{
			// Toggles the renderer every half second, so one full on-off cycle takes one second.
			InvokeRepeating("Blink",0,.5f);
			ShowGem(false);
			ResetCollider();
		}
	}
	
	void OnDisable()
	{
		E.OnResetBoardEvent -= OnResetBoardEvent;
		E.OnColorPickEvent -= OnColorPickEvent;
		
		bSelected = false;
		
		if(bBlink)
		{
			CancelInvoke("Blink");
			renderer.enabled = false;
			ColorSwitch("White");
		}
	}
	
	void TurnInputOn()
	{
		Button3D.bInput = true;
	}
	
	void TurnInputOff()
	{
		Button3D.bInput = false;
	}
	
	void Blink()
	{
		renderer.enabled = !renderer.enabled;
	}
	
	void QuestionMark(bool onoff)
	{
		reQuestionMark.enabled = onoff;
		
		if(onoff)
		{
			ColorSwitch("White");
		}
	}
	
	void ShowGem(bool onoff)
	{
		reTexture.enabled = onoff;
	}
	
	void ResetCollider()
	{
		GetComponent<Collider>().enabled = true;
	}
	
	void SetButton3DPref()
	{
		Button3D.sPPValue = Gem.gem.GetGemString(GT);
	}
	
	void SetColor()
	{
		print("SetColor()");
		
		ColorSwitch(GLOBAL.CurrentColor);
		
		renderer.enabled = false;
		
		bSelected = false;
		
		GLOBAL.GemSelected = "No";
	}
	
	/// <summary>
	/// Sets GT and the texture for known names. White resets GT to None and is not reported to the
	/// board. Any other name leaves GT and the texture unchanged but still reports the previous GT.
	/// </summary>
	void ColorSwitch(string color)
	{
		print(color);
		
		switch(color)
		{
			case "Red":
			{
				GT = GemType.Red;
				
				reTexture.material.mainTexture = Resources.Load("Gem_Red") as Texture;
			}
				break;
			case "Green":
			{
				GT = GemType.Green;
				
				reTexture.material.mainTexture = Resources.Load("Gem_Green") as Texture;
			}
				break;
			case "Blue":	
			{
				GT = GemType.Blue;
				
				reTexture.material.mainTexture = Resources.Load("Gem_Blue") as Texture;
			}
				break;
			case "Orange":
			{
				GT = GemType.Orange;
				
				reTexture.material.mainTexture = Resources.Load("Gem_Orange") as Texture;
			}
				break;
			case "Pink":
			{
				GT = GemType.Pink;
				
				reTexture.material.mainTexture = Resources.Load("Gem_Pink") as Texture;
			}
				break;
			case "Purple":
			{
				GT = GemType.Purple;
				
				reTexture.material.mainTexture = Resources.Load("Gem_Purple") as Texture;
			}
				break;
			case "White":
			{
				GT = GemType.None;
				
				reTexture.material.mainTexture = Resources.Load("Gem_White") as Texture;
			}
				break;
		}
		
		if(color != "White")
		{
			BOM_Gameboard.bom_gameboard.AddGemToRow(iPosNum,GT);
		}
	}
	
	void ButtonUpEvent()
	{
		print("Hole ButtonUpEvent()");

		// GLOBAL.GemSelected acts as a lock shared by all holes, so clicking a second hole while
		// one is selected does nothing.
		if(GLOBAL.GemSelected == "No")
		{
			print("GLOBAL.GemSelected = NO");
			
			GLOBAL.GemSelected = "Yes";
			
			this.Button3D.bButtonUp = false;
			
			bSelected = true;
			
			reTexture.enabled = true;
			
			renderer.enabled = false;
			
			ColorSwitch("White");
		}
	}
	
	void Update()
	{
		// Checked every frame so input follows page changes. The bInput test avoids rewriting the
		// flag when it already matches.
		if(BOM_Pages.bom_pages.PS_Current == PageState.Game && !this.Button3D.bInput)
		{
			TurnInputOn();
		}
		
		if(BOM_Pages.bom_pages.PS_Current != PageState.Game && this.Button3D.bInput)
		{
			TurnInputOff();
		}
	}
	
	void OnResetBoardEvent()
	{
		ShowGem(false);
		
		ResetCollider();
	}
	
	void OnColorPickEvent()
	{
		// Only the hole marked as selected by ButtonUpEvent responds to the pick.
		if(bSelected)
		{
			SetColor();
		}
	}
}

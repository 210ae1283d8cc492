/*
 * Drives one potion in the alchemy game as a state machine on PS_Current. A click while NotUsed
 * moves it into one of two pour slots (MoveTo, then Used), a click while Used sends it home
 * (MoveBack, then NotUsed), and a new potion glides from a creation point to a grid cell (Created,
 * then NotUsed). FixedUpdate performs every move, and ALCHEMY hears through PotionResults when a
 * potion arrives in a slot or returns from one. Which ALCHEMY delegates a potion joins depends on
 * bComboPotion and bBasePotion, and Die and Break drop those subscriptions before destroying the
 * object.
 */
using UnityEngine;

public class Potion : MonoBehaviour
{
	public PotionBreak PB;
	public Button3D myButton;
	public PotionState PS_Current;
	public int iPotionNumber;
	public Vector3 v3InitialPos;
	public Transform trPotionPos;
	public AnimationCurve acLerp;
	public bool bComboPotion;
	public bool bBasePotion;
	public TextMesh tmDebugPotionCount;
	public TextMesh tmDebugLethalCount;
	public GameObject goPotionShatter;
	public GameObject goSelection;
	public GameObject goPour;

	/// <summary>
	/// Move progress from 0 to 1, set back to 0 when each move ends.
	/// </summary>
	float fTimer;
	
	void Start ()
	{
		v3InitialPos = this.transform.position;
		myButton.dButtonUp += ButtonUp;

		// Combo potions skip count and connection updates; when potions are cleared, base potions
		// 1 to 4 return home and all others are destroyed.
		if (bComboPotion == false) {
			ALCHEMY.AL.dPotionCounts	+= CheckCounts;
			ALCHEMY.AL.dConnectionCheck += CheckConnection;
			ALCHEMY.AL.dConnectionOff 	+= ConnectionOff;
		}

		if (bBasePotion == false) {
			ALCHEMY.AL.dClearPotions	+= Die;	
		}
		else if(bBasePotion == true) {
			if (iPotionNumber <= 4) {
				GetColor();
				ALCHEMY.AL.dClearPotions	+= Reset;	
			}
			if(iPotionNumber > 4) {
				GetColor();
				ALCHEMY.AL.dClearPotions	+= Die;	
			}
		}
		
		PB.dShatter += Break;
		Reset ();
	}

	void GetColor ()
	{
		// Numbers 1 to 4 use built-in colours and 5 to 8 use mixed colours from MixColors; any
		// other number keeps the material's colour, which is still copied to the pour particles.
		switch (iPotionNumber) {
		case 1: 
			this.renderer.material.color = Color.red;
			break;
		case 2: 
			this.renderer.material.color = Color.yellow;
			break;
		case 3: 
			this.renderer.material.color = Color.blue;
			break;
		case 4: 
			this.renderer.material.color = Color.green;
			break;
		case 5: 
			this.renderer.material.color = MixColors.MC.Purple;
			break;
		case 6: 
			this.renderer.material.color = MixColors.MC.Orange;
			break;
		case 7: 
			this.renderer.material.color = MixColors.MC.Magenta;
			break;
		case 8: 
			this.renderer.material.color = MixColors.MC.YellowGreen;
			break;
		}

		goPour.GetComponent<ParticleSystem> ().startColor = this.renderer.material.color;
	}
	
	public void Reset ()
	{	
		// Base potions drop their slot, so the next MoveTo asks ALCHEMY for a new one.
		if (bBasePotion == true) {
			trPotionPos = null;
		}
		PS_Current = PotionState.NotUsed;
		this.transform.position = v3InitialPos;
		CheckCounts ();
	}
		
	public void Die ()
	{
		// Die mirrors Start: it leaves the same grid and delegates that Start joined, so a cleared
		// potion is not called after Destroy.
		if (bComboPotion == false) {ALCHEMY.AL.RemoveFromBaseGrid (iPotionNumber);}
		if (bComboPotion == true) {GridMaker.GM.RemoveFromGrid (iPotionNumber);}

		if (bBasePotion == false) {
			ALCHEMY.AL.dClearPotions  -= Die;
		}
		else if(bBasePotion == true) {
			if (iPotionNumber <= 4) {
				ALCHEMY.AL.dClearPotions	-= Reset;
			}
			if(iPotionNumber > 4) {
				ALCHEMY.AL.dClearPotions	-= Die;
			}
		}
		
	
		if (bComboPotion == false) {
			ALCHEMY.AL.dPotionCounts   -= CheckCounts;
			ALCHEMY.AL.dConnectionCheck -= CheckConnection;
			ALCHEMY.AL.dConnectionOff 	-= ConnectionOff;
		}
		
		Destroy (this.gameObject);
	}

	public void CheckConnection () 
	{
		goSelection.SetActive (ALCHEMY.AL.ConnectionCheck (iPotionNumber));
	}
	public void ConnectionOff () 
	{
		goSelection.SetActive (false);
	}

	public void CheckCounts ()
	{
		if (bComboPotion == false) {
			tmDebugPotionCount.text = "" + ALCHEMY.AL.PotionCount (iPotionNumber);
		}
		else if (bComboPotion == true) {
			tmDebugPotionCount.text = "" + iPotionNumber;
		}
	}

	public void PotionBreak ()
	{
		PB.Wiggle ();
	}

	void ButtonUp ()
	{
		if (ALCHEMY.AL.AGS_Current == AlchemyGameState.Play)
		{
			switch (PS_Current)
			{
				case PotionState.NotUsed:
					MoveTo ();
				break;
				case PotionState.Used:
					MoveBack ();
				break;
			}
		}
	}
	
	void MoveTo ()
	{
		// With a free slot, the potion takes slot 1 or 2 from ALCHEMY and keeps any slot it
		// already holds. With no free slot it takes slot 2, sends the potion there back, and
		// becomes ALCHEMY.AL.potion2.
		if (ALCHEMY.AL.HasOpenPosition ())
		{
			if (trPotionPos == null) {
				switch (ALCHEMY.AL.GetOpenPosition (this)) {
				case 1:
					trPotionPos = ALCHEMY.AL.trPotionPosition1;
					break;
				case 2:
					trPotionPos = ALCHEMY.AL.trPotionPosition2;
					break;
				}
			}
			PS_Current = PotionState.MoveTo;
		}
		else
		{
			if (trPotionPos == null)
			{
				trPotionPos = ALCHEMY.AL.trPotionPosition2;
				ALCHEMY.AL.potion2.MoveBack ();
				ALCHEMY.AL.potion2 = this;
			}
			PS_Current = PotionState.MoveTo;
		}
	}
	
	void MoveBack ()
	{
		// Only a potion resting in a slot can leave, and its slot is freed at once so another
		// potion can claim it during the move.
		if (PS_Current == PotionState.Used) {
			PS_Current = PotionState.MoveBack;
			ALCHEMY.AL.ResetOpenPosition (this);
		}
	}
		
	/// <summary>
	/// Called when a MoveTo glide finishes, after which ALCHEMY evaluates the slots.
	/// </summary>
	void Used ()
	{
		CheckCounts ();
		print ("Used()");
		PS_Current = PotionState.Used;
		ALCHEMY.AL.PotionResults ();
	}
	
	void NotUsed ()
	{
		// Arriving from creation does not report to ALCHEMY, while returning from a slot does.
		if (PS_Current != PotionState.Created)
		{
			ALCHEMY.AL.PotionResults ();
		}

		CheckCounts ();
		PS_Current = PotionState.NotUsed;
		ALCHEMY.AL.AGS_Current = AlchemyGameState.Play;
		trPotionPos = null;
		// The position reached becomes the new home, so a created potion later returns to its grid
		// cell.
		v3InitialPos = transform.position;
	}

	public void Pour ()
	{
		// Slot 1 plays the right pour and slot 2 the left one; a potion in neither slot only shows
		// the pour particles.
		if (trPotionPos == ALCHEMY.AL.trPotionPosition1)
		{
			animation.Play ("pour right");
			animation["pour right"].speed = 1;
		}
		if (trPotionPos == ALCHEMY.AL.trPotionPosition2)
		{
            animation.Play("pour left");
			animation["pour left"].speed = 1;
		}

		goPour.SetActive (true);
	}

	public void PourReset ()
	{
		print ("PourReset()");
		// A speed of 0 holds the pour clip still, and the particle stream is cleared and hidden.
		if (trPotionPos == ALCHEMY.AL.trPotionPosition1)
		{
			animation["pour right"].speed = 0;
			animation.Play("pour right");
		}
		if (trPotionPos == ALCHEMY.AL.trPotionPosition2)
		{
            animation.Play("pour left");
			animation["pour left"].speed = 0;
		}
		goPour.GetComponent<ParticleSystem> ().Clear ();
		goPour.SetActive (false);
	}
	
	void FixedUpdate ()
	{
		switch (PS_Current)
		{
			case PotionState.MoveTo:
				// Inside FixedUpdate, Time.deltaTime is the fixed step, and doubling it makes each
				// move last half a second of game time; with a 0.02 s step that is 25 steps.
				// acLerp turns the elapsed fraction into the blend.
				fTimer += Time.deltaTime * 2;
				transform.position = Vector3.Lerp (v3InitialPos, trPotionPos.position, acLerp.Evaluate (fTimer));
				if (fTimer >= 1) {
					fTimer = 0;
					Used ();
				}
			break;
			
			case PotionState.MoveBack:
				fTimer += Time.deltaTime * 2;
				transform.position = Vector3.Lerp (trPotionPos.position, v3InitialPos, acLerp.Evaluate (fTimer));
				if (fTimer >= 1) {
					fTimer = 0;
					NotUsed ();	
					trPotionPos = null;
				}
			break;


			case PotionState.Created:
				if (bComboPotion == false) {
					fTimer += Time.deltaTime * 2;
					// A base potion without a source slot starts from trPotionPosition_Create and
					// glides to the base grid cell at iBaseGridIndex.
					if(trPotionPos == null){
						trPotionPos =  ALCHEMY.AL.trPotionPosition_Create;
					}
					transform.position = Vector3.Lerp (trPotionPos.position, ALCHEMY.AL.BaseGrid[ALCHEMY.AL.iBaseGridIndex].goGrid.transform.position , acLerp.Evaluate (fTimer));
					if (fTimer >= 1) {
						fTimer = 0;
						NotUsed ();
					}
				} 
				else if (bComboPotion == true) {
					// A combo potion needs trPotionPos set before it is created. It glides to the
					// GridMaker cell at iGridPositionIndex and is scaled to 1.5 on arrival.
					fTimer += Time.deltaTime * 2;
					transform.position = Vector3.Lerp (trPotionPos.position, GridMaker.GM.gpGridPosition [GridMaker.GM.iGridPositionIndex].goGrid.transform.position, acLerp.Evaluate (fTimer));
					if (fTimer >= 1) {
						fTimer = 0;
						NotUsed ();
						transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
					}
				}
			break;
		}
	}
	
	public void Break ()
	{
		// The Die check stops a second shatter. Removing both Die and Reset from dClearPotions
		// covers whichever one Start added, because removing a handler that is absent does
		// nothing.
		if (PS_Current != PotionState.Die) {
			if (bComboPotion == false) {
				ALCHEMY.AL.dPotionCounts -= CheckCounts;
				ALCHEMY.AL.dConnectionCheck	-= CheckConnection;
				ALCHEMY.AL.dConnectionOff -= ConnectionOff;
			}
			ALCHEMY.AL.dClearPotions -= Die;
			ALCHEMY.AL.dClearPotions -= Reset;

			Instantiate (goPotionShatter, transform.position, goPotionShatter.transform.rotation);
			
			PS_Current = PotionState.Die;
			// Marks the combination for this number as not found.
			ALCHEMY.AL.Combos [iPotionNumber].bCombinationFound = false;
			if (bComboPotion == false) {ALCHEMY.AL.RemoveFromBaseGrid (iPotionNumber);}
			if (bComboPotion == true) {GridMaker.GM.RemoveFromGrid (iPotionNumber);}
			Destroy (this.gameObject);
		}
	}
}

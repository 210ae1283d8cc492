/*
 * A base panel for one quest, filled from GLOBAL.CurrentQuest. Each of the four state methods
 * writes the description, loads the badge from badge_id, and shows one of the login, start, verify
 * or completed objects while hiding the other three. Subclasses pick a state in Start and move
 * between states from button and server callbacks. LoginState and StartState divert to
 * CompletedState when completed equals "1" in either build type, but VerifyState does not check
 * it. Close returns input to the road map and destroys the panel.
 */
using UnityEngine;

public class SpawnedQuest : MonoBehaviour {
	public TextMesh tmDescription;
	public Renderer reBadge;

	public Button3D loginButton;
	public Button3D startButton;
	public Button3D verifyButton;
	public Button3D closeButton;

	public GameObject goLoginButton;
	public GameObject goStartButton;
	public GameObject goVerifyButton;
	public GameObject goCompleted;
	public GameObject goYesNoMenu;

	public TextSize tsDescription;

	public void LoginState(){
		// If quest is complete, activate the complete state
		if(Debug.isDebugBuild == false && (GLOBAL.CurrentQuest.completed == "1" ))
		{
			CompletedState();
			return;
		}
		if(Debug.isDebugBuild == true && (GLOBAL.CurrentQuest.completed ==  "1"))
		{
			CompletedState();
			return;
		}

		// The badge path is "Badges/badge_" plus the id, so id 7 loads Badges/badge_7; a missing
		// resource makes the as-cast give null. An alpha of 0.25 dims the badge until
		// CompletedState sets it to 1.
		reBadge.material.mainTexture = Resources.Load("Badges/badge_"+GLOBAL.CurrentQuest.badge_id) as Texture;
		reBadge.material.color = new Color(1, 1,1,0.25f);

		if(tmDescription != null)
		{
			tmDescription.text = GLOBAL.CurrentQuest.description;

			// A new TextSize wraps the mesh on every state change, then fits the description to a
			// width of 8.5; this is skipped when no description mesh is assigned.
			tsDescription = new TextSize(tmDescription);
			tsDescription.FitToWidth(8.5f);
		}
		
		//  Set Buttons Properly
		if (goLoginButton != null)
		{
			// Each state object is optional, and null ones are skipped, so a prefab can lack
			// states it never uses.
			goLoginButton.SetActive(true);
		}
		if (goStartButton != null)
		{
			goStartButton.SetActive(false);
		}
		if (goVerifyButton != null)
		{
			goVerifyButton.SetActive(false);
		}
		if (goCompleted != null)
		{
			goCompleted.SetActive(false);
		}		
	}
	public void StartState(){
		// If quest is complete, activate the complete state
		if(Debug.isDebugBuild == false && (GLOBAL.CurrentQuest.completed == "1" ))
		{
			CompletedState();
			return;
		}
		if(Debug.isDebugBuild == true && (GLOBAL.CurrentQuest.completed == "1" ))
		{
			CompletedState();
			return;
		}

		reBadge.material.mainTexture = Resources.Load("Badges/badge_"+GLOBAL.CurrentQuest.badge_id) as Texture;
		reBadge.material.color = new Color(1, 1,1,0.25f);

		if(tmDescription != null)
		{
			tmDescription.text = GLOBAL.CurrentQuest.description;
			
			tsDescription = new TextSize(tmDescription);
			tsDescription.FitToWidth(8.5f);
		}
		
		//  Set Buttons Properly
		if (goStartButton != null)
		{
			goStartButton.SetActive(true);
		}
		if (goLoginButton != null)
		{
			goLoginButton.SetActive(false);
		}
		if (goVerifyButton != null)
		{
			goVerifyButton.SetActive(false);
		}
		if (goCompleted != null)
		{
			goCompleted.SetActive(false);
		}		
	}
	public void VerifyState(){
		if(tmDescription != null)
		{
			tmDescription.text = GLOBAL.CurrentQuest.description;
			
			tsDescription = new TextSize(tmDescription);
			tsDescription.FitToWidth(8.5f);
		}
		reBadge.material.mainTexture = Resources.Load("Badges/badge_"+GLOBAL.CurrentQuest.badge_id) as Texture;
		reBadge.material.color = new Color(1, 1,1,0.25f);
		//  Set Buttons Properly
		if (goVerifyButton != null)
		{
			goVerifyButton.SetActive(true);
		}
		if (goLoginButton != null)
		{
			goLoginButton.SetActive(false);
		}
		if (goStartButton != null)
		{
			goStartButton.SetActive(false);
		}
		if (goCompleted != null)
		{
			goCompleted.SetActive(false);
		}			
	}

	public void CompletedState(){
		if(tmDescription != null)
		{
			tmDescription.text = GLOBAL.CurrentQuest.description;
			
			tsDescription = new TextSize(tmDescription);
			tsDescription.FitToWidth(8.5f);
		}
		reBadge.material.mainTexture = Resources.Load("Badges/badge_"+GLOBAL.CurrentQuest.badge_id) as Texture;
		reBadge.material.color = new Color(1, 1,1,1);
		//  Set Buttons Properly
		if (goCompleted != null)
		{
			goCompleted.SetActive(true);
		}
		if (goLoginButton != null)
		{
			goLoginButton.SetActive(false);
		}
		if (goStartButton != null)
		{
			goStartButton.SetActive(false);
		}
		if (goVerifyButton != null)
		{
			goVerifyButton.SetActive(false);
		}		
	}

	#region Close
	public void Close(){
		// Road map input is re-enabled before the panel destroys itself, and Destroy takes effect
		// at the end of the frame.
		RoadMapControls.rmc.bInput = true;
		Destroy(gameObject);
	}
	#endregion
}

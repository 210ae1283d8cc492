using UnityEngine;

public class Button3D : MonoBehaviour {

	//This script handles the Graphical changes to a button to make it feel like a "button"
	
	public delegate void DButtonUp();
	public DButtonUp dButtonUp;

	public delegate void DButtonUpValue(float value);
	public DButtonUpValue dButtonUpValue;

	public delegate void DButtonDown();
	public DButtonDown dButtonDown;

	public delegate void DButtonSlideOff();
	public DButtonSlideOff dButtonSlideOff;

	public delegate void DButtonOff();
	public DButtonOff dButtonOff;

	public Camera cCamera;
	public Texture txNormal;
	public Texture txOver;
	public Texture txDown;
	public Texture[] txStateTexture;
	public bool bInput = true;
	public bool bTouchingMe;
	Vector3 v3InitialMousePos;
	
	public bool bMoved;

	public string sEventFired;

	public bool bSetPlayerPref;
	public string sPlayerPref;
	public bool bPPString;
	public string sPPValue;
	public bool bPPInt;
	public int iPPValue;
	public bool bPPFloat;
	public float fPPValue;

	public string sQuestNum;
	public int iMissionNum;
	public string sMissionName;

	public bool bButtonUp;
	public bool bTouch;
	public bool bSendMessage;
	public bool bSendMessageDown;
	public bool bSendMessageOff;

	bool bSendOff;
	bool bSendDown;
	bool bSend;

	public string sCamera;

	float dist;
	public bool bChangeColorOnDown;
	public float fMoveDistance;
	// Use this for initialization
	void Start ()
	{
		// A value of zero from the inspector means the default of 50 pixels.
		if(fMoveDistance == 0)
		{
			fMoveDistance = 50;
		}
	}

	void InputToggle (bool onoff)
	{
		bInput = onoff;
	}

	void OnEnable ()
	{
		cCamera = Camera.main;

		if(cCamera == null && GameObject.Find("UI_Camera") != null)
		{
			cCamera = GameObject.Find("UI_Camera").GetComponent<Camera>();
		}

		bInput = true;
	}
						
	void OnDisable ()
	{

	}

	public bool bButtonDown;

	void Update ()
	{
		if(bInput)
		{
			// Raycasts use Camera.main, so input is ignored when there is no main camera, even if
			// cCamera fell back to UI_Camera.
			if(Camera.main == null)
			{
				return;
			}
					
			if(Input.GetMouseButtonDown(0))
			{
				dist = 0;
				v3InitialMousePos = Input.mousePosition;
			}
					
			if(Input.GetMouseButton(0))
			{
			
				// The SendMessage flags are armed on every held frame and consumed by the next
				// matching event, so each message fires at most once per arming.
				if(bSendMessage)
				{
					bSend = true;
				}
		
				if(bSendMessageDown)
				{
					bSendDown = true;
				}
		
				if(bSendMessageOff)
				{
					bSendOff = true;
				}
		
				// bTouch marks the start of a press, so the origin of the move distance is reset
				// only once per touch.
				if(!bTouch)
				{
					v3InitialMousePos = Input.mousePosition;
					dist = 0;
					bTouch=true;	
				}
		
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
			
				// Every Button3D in the scene casts its own ray, and each one not hit turns itself
				// off.
				if(Physics.Raycast(ray,out hit,100f))
				{
							if(hit.collider != null)
							{
								if(hit.collider.gameObject == gameObject)
								{
									bTouchingMe = true;
									ButtonDown();
								
								}
								// Once the finger travels fMoveDistance or more, Moved turns the
								// button off, so a drag cancels the press.
								bMoved = Moved(Input.mousePosition);
								if(hit.collider.gameObject != gameObject)
								{
										ButtonOff();
								
								}
							}
				}
				else
				{
						if(bTouchingMe)
						{
							SlideOff();
						}
						ButtonOff();
				}
			}
			
			// Release counts as a click only if the finger is still on this button; otherwise the
			// button is just reset.
			if(Input.GetMouseButtonUp(0) && bTouch)
			{
				if(bTouchingMe)
				{
					ButtonUp();
				}
			
				if(!bTouchingMe)
				{
					ButtonOff();
				}
		
				bTouch = false;
				bTouchingMe = false;
			}
		
			if(bTouchingMe)
			{
				Moved(Input.mousePosition);
			}
		}
	}

	public bool Moved (Vector3 v3MousePos)
	{
	
		if(dist < fMoveDistance)
		{
			dist = Vector3.Distance(v3MousePos, v3InitialMousePos);
		}
		
				
		// dist is clamped at fMoveDistance, so it is not recomputed until the next press resets
		// it.
		if(dist >= fMoveDistance)
		{
			dist = fMoveDistance;
			ButtonOff();
			return true;
		}
		return false;
	}
	
	public void ButtonOver()
	{
		if(txOver != null)
			renderer.material.mainTexture = txOver;
	}
	
	public void ButtonDown()
	{

		// bButtonDown keeps the down visuals and callback to once per press, even though
		// ButtonDown runs every held frame.
		if(!bButtonDown)
		{
			bButtonDown = true;
			//Code that changes button's color
			if(bChangeColorOnDown)
			{
				renderer.material.color = Color.gray;
			}

			if(dButtonDown != null)
			{
				dButtonDown();
			}

			if(txDown != null)
			{
				renderer.material.mainTexture = txDown;
			}
		}

			if(bSendDown)
			{
				bSendDown = false;
				// SendMessage with no options logs an error when no component has ButtonDownEvent.
				gameObject.SendMessage("ButtonDownEvent");
			}
		
		bTouchingMe = true;	
	}
	
	public void ButtonUp()
	{
		//Add this just in case someone didn't hook in the button up event.
		if(dButtonUp != null)
		{
			// Callbacks run before ButtonOff, so handlers still see the button in its pressed
			// state.
			dButtonUp();
		}

		//Check if the value up delegate has a call back. This sends a value to call back.
		if(dButtonUpValue != null)
		{
			dButtonUpValue(fPPValue);
			
		}

		if(bChangeColorOnDown)
		{
			renderer.material.color = Color.white;
		}

		//Check is also in for saving a value to player prefs.
		//Player Prefs is Android and iPhone's Dat file.
		if(bSetPlayerPref)
		{
			SetPlayerPrefValue();

		}

		//Certain cases might have you wanting to trigger an event via the fastevent script. This string names the event to trigger.
		if(sEventFired != string.Empty)
		{
			E.e.EventCheck(sEventFired);
		}
	

		ButtonOff();

		if(bSend)
		{
			bSend= false;
			gameObject.SendMessage("ButtonUpEvent", SendMessageOptions.DontRequireReceiver);
		}
	}

	void Clear ()
	{
	}

	public void SlideOff ()
	{
		if(dButtonSlideOff != null)
		{
			dButtonSlideOff();
		}	
		
		if(bChangeColorOnDown)
		{
			renderer.material.color = Color.white;
		}
	}

	public void ButtonOff()
	{
		if(dButtonOff != null)
		{
			dButtonOff();
		}	
	
		if(bChangeColorOnDown)
		{
			renderer.material.color = Color.white;
		}
		
		if(txNormal != null)
			renderer.material.mainTexture = txNormal;
			
		if(bSendOff)
		{
			bSendOff = false;
			// Unlike ButtonUpEvent, this SendMessage requires a receiver.
			gameObject.SendMessage("ButtonOffEvent");
		}
		
		bTouchingMe = false;
		bButtonDown = false;
	}

	//Check is also in for saving a player's decision to player preferences. This is used to carry a value between scenes.
	//Player Prefs is Android and iPhone's Dat file.
	public void SetPlayerPrefValue ()
	{
		if(bPPString)
		{
			PlayerPrefs.SetString(sPlayerPref, sPPValue);
		}
		
		if(bPPInt)
		{
			PlayerPrefs.SetInt(sPlayerPref, iPPValue);
		}
		
		if(bPPFloat)
		{
			PlayerPrefs.SetFloat(sPlayerPref, fPPValue);
		}
	}

	//This functions changes the state of the texture. Not the state of the button. Button state(actual button state) does not exist.
	public void SetTextureState(int state)
	{
		// state must be a valid index into txStateTexture.
		renderer.material.mainTexture = txStateTexture[state];
	}
}

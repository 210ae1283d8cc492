/*
 * Drags and flings the road map vertically with one touch or the mouse, presses and releases 3D
 * buttons under the pointer, and pushes the map back when an end bumper comes into view. While
 * dragging, the map is parented to this object, whose y follows the pointer. On release, Swipe
 * adds a velocity to rbRoadMap from the recorded deltas. MoveToQuest and StartPosition reposition
 * the map from outside through the static rmc. Update does nothing unless bInput is set.
 */
using UnityEngine;

public class RoadMapControls : MonoBehaviour 
{
	public static RoadMapControls rmc;
	
	public Transform trUICamera;
	
	public float fSpeedReduction;
	
	public float fMaxdSwipeSpeed;
	public Vector3 v3Delta;
	public Vector2 v2Delta;
	public Vector3 v3HighestDelta;
	public Vector3 v3LowestDelta;
	public Vector3 v3InitialPosition;
	public Vector3 v3InitialTouchPosition;
	public Vector2 v2InitialTouchPosition;
	
	public bool bTouching; //amI touching
	public bool bTouchDown;
	
	public bool bSwipeUp;
	public bool bSwipeDown;
	
	public Transform trRoadMap;
	public Rigidbody rbRoadMap;
	
	public Renderer reBumperTop;
	public Renderer reBumperBot;
	public bool bReturning;
	
	public Button3D buttonTouched;
	
	public bool bLerp;
	public Vector3 v3LerpTo;
	public Vector3 v3LerpStart;
	
	public Transform CenterOnMissionIcon;
	public Transform HighestCameraPos;
	public float timer;
	
	public bool bInput;
	
	// Use this for initialization
	void Awake () 
	{
		rmc = this;
		
		// The map's position at Awake is the one StartPosition later restores.
		v3InitialPosition = trRoadMap.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(bInput)
		{
			// While bReturning is set, pointer input is ignored until both bumpers are off screen
			// again.
			if(!bReturning)
			{
				if(bTouching)
				{
					timer += Time.deltaTime;
				}
				
				#region Touch Processing
				if (Input.touchCount == 1)
				{
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						//resetLerp
						ResetLerp();
						
						bTouching = true;
						v2InitialTouchPosition = Input.GetTouch(0).position;
						
						// The map is unparented on press, so it stays put when this object jumps
						// to the pointer. It is reparented on the first movement and follows from
						// there.
						trRoadMap.parent = null;
					}
					
					if (v2InitialTouchPosition != Input.GetTouch(0).position)
					{
						if(trRoadMap.parent == null)
						{
							trRoadMap.parent = transform;
						}
	
						TouchDelta();
					}
					
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						InputOff();
					}
				}
				#endregion
	
				#region Mouse Processing
				if(Input.GetMouseButtonDown(0))
				{
					//resetLerp
					ResetLerp();
					
					bTouching = true;
					v3InitialTouchPosition = Input.mousePosition;
					
					trRoadMap.parent = null;
				}
				
				if (Input.GetMouseButton(0)  && v3InitialTouchPosition != Input.mousePosition)
				{
					if(trRoadMap.parent == null)
					{
						trRoadMap.parent = transform;
					}
		
					v3Delta = MouseDelta();
				}	
				
				if(Input.GetMouseButtonUp(0))
				{
				
					InputOff();
				}
				#endregion
			}
			
			if(bTouching)
			{
				// The drag anchor moves to the pointer's height 10 units along the camera ray. A
				// parented map moves by the same amount.
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				transform.position = new Vector3(0,ray.GetPoint(10f).y,0);
				
				RaycastHit hit;
				
				if(Physics.Raycast(ray, out hit, 100))
				{	
					// bTouchDown limits this to one ButtonDown per press. The matching ButtonUp is
					// sent once touching ends.
					if(hit.collider.tag == "Button" && bTouchDown == false)
					{
						bTouchDown = true;
						buttonTouched = hit.collider.GetComponent<Button3D>();
						buttonTouched.ButtonDown();
					}
				}
			}
			
			if(!bTouching)
			{
				if(!bLerp)
				{
					ResetLerp();
					// With no lerp running, a visible top bumper sets velocity y to +20 and a
					// visible bottom bumper sets it to -20. The bottom check runs last, so it wins
					// when both bumpers are visible.
					if(reBumperTop.isVisible)
					{
		
						
						bReturning = true;
						rbRoadMap.velocity  = new Vector3(0, 20);
					}
					
					
					if(reBumperBot.isVisible)
					{
						
						bReturning = true;
						rbRoadMap.velocity  = new Vector3(0, -20);
					}
				}	
				
				if(!reBumperBot.isVisible && !reBumperTop.isVisible)
				{
					bReturning = false;
				}
				
				if(bTouchDown)
				{
					bTouchDown = false;
					buttonTouched.ButtonUp();
					buttonTouched = null;
				}
				
				
			}
		}
	}
	
	void InputOff()
	{
		//swipe map when you let go
		if(!reBumperBot.isVisible && !reBumperTop.isVisible)
		{
			Swipe();
		}
		
		v2InitialTouchPosition = new Vector2(0, 0);
		v3InitialTouchPosition = new Vector3(0, 0, 0);
		v2Delta = new Vector2(0, 0);
		v3Delta = new Vector3(0, 0, 0);
		v3HighestDelta = new Vector3(0, 0, 0);
		v3LowestDelta = new Vector3(0, 0, 0);
		
		bTouching = false;
	}
	
	void TouchDelta()
	{
		//mobile delta
		v2Delta = v2InitialTouchPosition - Input.GetTouch(0).position;
		
		//y
		if(v2Delta.y > v3HighestDelta.y)
		{
			v3HighestDelta.y = (v2Delta.y * -1);
			bSwipeUp = true;
			bSwipeDown = false;
		}
		
		if(Mathf.Abs(v2Delta.y) > v3LowestDelta.y)
		{
			v3LowestDelta.y = (v2Delta.y *-1);
			
			bSwipeUp = false;
			bSwipeDown = true;
		}
		
		if((v2Delta.y > -20) && (v2Delta.y < 20))
		{
			v3HighestDelta = new Vector3(0, 0, 0);
			v3LowestDelta = new Vector3(0, 0, 0);
		}
		
		//reset
		v2InitialTouchPosition = Input.GetTouch(0).position;
	}
	
	void Swipe()
	{
		float swipeStrength = 0;
		
		// bSwipeDown is tested last, so it sets the strength when both flags are true. With
		// neither flag set, strength stays 0 and the velocity is unchanged.
		if(bSwipeUp)
		{
			swipeStrength = v3HighestDelta.y;
		}
		
		if(bSwipeDown)
		{
			swipeStrength = v3LowestDelta.y;
		}
		
		rbRoadMap.velocity += new Vector3(0, swipeStrength, 0);
	}
	
	Vector3 MouseDelta()
	{
		// If the mouse rises 40 pixels, the delta is -40, which is below the lowest extreme of 0,
		// so v3LowestDelta.y becomes 40, bSwipeDown is set and Swipe later adds +40. A 30-pixel
		// fall gives v3HighestDelta.y = -30 and sets bSwipeUp. The extremes are reset only in
		// InputOff.
		v3Delta = v3InitialTouchPosition - Input.mousePosition;
		
		//y
		if(v3Delta.y > v3HighestDelta.y)
		{
			v3HighestDelta.y = (v3Delta.y * - 1);
			bSwipeUp = true;
			bSwipeDown = false;
		}
		
		if(v3Delta.y < v3LowestDelta.y)
		{
			v3LowestDelta.y = (v3Delta.y * - 1);
			bSwipeUp = false;
			bSwipeDown = true;
		}
		
		//reset
		v3InitialTouchPosition = Input.mousePosition;
		
		return v3Delta;
	}
	
	public void StartPosition()
	{
		print ("StartPosition()");
		
		if(trRoadMap == null)
		{
			trRoadMap = GameObject.Find("RoadMap").transform;
		}
		
		trRoadMap.position = v3InitialPosition;
	}
	
	/// <summary>
	/// Moves the map by parenting it to CenterOnMissionIcon, moving that pivot from a source height
	/// to the UI camera's height, then unparenting, which shifts the map by the difference. A quest
	/// within 25 of the top bumper uses HighestCameraPos as the source. A quest within 5 of only
	/// the bottom bumper causes no move. Otherwise the quest's own y is brought to the camera's
	/// height.
	/// </summary>
	public void MoveToQuest(Vector3 questPos)
	{
		bool mapInPosition = false;
		bool flipIcon = false;
		
		float topBumperDistance = Vector3.Distance(reBumperTop.transform.localPosition, questPos);
		float botBumperDistance = Vector3.Distance(reBumperBot.transform.localPosition, questPos);
		
		if(topBumperDistance < 25)
		{
			mapInPosition = true;
			flipIcon = true;
		}
		
		if(botBumperDistance < 5)
		{
			mapInPosition = true;
		}
		
		if(!mapInPosition && CenterOnMissionIcon != null)
		{
			CenterOnMissionIcon.position = new Vector3(CenterOnMissionIcon.position.x, questPos.y, CenterOnMissionIcon.position.z);
			trRoadMap.parent = CenterOnMissionIcon;
			CenterOnMissionIcon.position = new Vector3(CenterOnMissionIcon.position.x, trUICamera.position.y, CenterOnMissionIcon.position.z);
			trRoadMap.parent = null;
		}
		
		if(mapInPosition && flipIcon && CenterOnMissionIcon != null)
		{
			CenterOnMissionIcon.position = new Vector3(CenterOnMissionIcon.position.x, HighestCameraPos.localPosition.y, CenterOnMissionIcon.position.z);
			trRoadMap.parent = CenterOnMissionIcon;
			CenterOnMissionIcon.position = new Vector3(CenterOnMissionIcon.position.x, trUICamera.position.y, CenterOnMissionIcon.position.z);
			trRoadMap.parent = null;
		}
	}
	
	void ResetLerp()
	{
		bLerp = false;
		// Turns physics back on for the map, so bumper velocities and swipe impulses can move it.
		trRoadMap.rigidbody.isKinematic = false;
	}
}

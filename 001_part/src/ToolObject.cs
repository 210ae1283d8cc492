/*
 * Makes a tower post or path obstacle editable with the mouse in tool mode. Pressing its Button3D
 * marks it as held; a release without movement toggles its selection, and a release after a drag
 * deselects it. While held and moved, the selected object first leaves a copy in place, then
 * follows the mouse at its own height. TOOLS_TD holds the single SelectedObject and the mouse-held
 * object that all instances share.
 */
using UnityEngine;

public class ToolObject : MonoBehaviour
{
	public TOOLS_TD TOOLS;
	public Button3D myButton;
	
	public ToolObjectType TT_Current;

	public bool bButtonDown;
	/// <summary>
	/// Allows one copy per selection. Selected clears it, so each new selection can duplicate once.
	/// </summary>
	private bool bDuplicate;

	public Renderer reSelected;
	public bool bSelected;
	public bool BSelected
	{
		get { return bSelected; }
		set
		{
			bSelected = value;
			switch (bSelected)
			{
				case true:
					Selected ();
					break;
				case false:
					NotSelected();
					break;
			}
		}
	}
	
	void Start ()
	{
		TOOLS = TOOLS_TD.TTD;
		myButton.dButtonDown += new Button3D.DButtonDown (ButtonDown);
	}
	
	private void ButtonDown()
	{
		if (TOOLS_TD.TTD.bToolMode)
		{
			bButtonDown = true;
			
			// Only the first pressed object becomes the one that follows the mouse.
			if (TOOLS.MouseSelectedObject == null)
			{
				TOOLS.MouseSelectedObject = this;
			}
		}
	}
	private void ButtonUp()
	{
		if (TOOLS_TD.TTD.bToolMode)
		{
			bButtonDown = false;
			
			if (TOOLS.MouseSelectedObject == this)
			{
				TOOLS.MouseSelectedObject = null;
			}

			if (TT_Current != ToolObjectType.None)
			{
				switch (myButton.bMoved)
				{
					case false:
						switch (BSelected)
						{
							case false:
								BSelected = true;
								break;
							case true:
								BSelected = false;
								break;
						}
						break;
					case true:
						BSelected = false;
						break;
				}
			}
		}
	}
	
	public void Selected()
	{
		if (TOOLS.SelectedObject != null && TOOLS.SelectedObject != this)
		{
			TOOLS.SelectedObject.BSelected = false;
		}
		
		TOOLS.SELECTEDOBJECT = this;
		bDuplicate = false;
		reSelected.enabled = true;
	}
	public void NotSelected()
	{
		TOOLS.SELECTEDOBJECT = null;
		TOOLS.UIOff();
		reSelected.enabled = false;
	}

	void Update ()
	{
		if (TOOLS_TD.TTD.bToolMode)
		{
			// The release is read from Input here because Start wires only the Button3D down
			// event.
			if (Input.GetMouseButtonUp (0))
			{
				if (bButtonDown)
				{
					ButtonUp();
				}
			}
			
			if (bButtonDown)
			{
				if (myButton.bMoved)
				{
					// The copy stays at the starting spot while this object moves away.
					if (this == TOOLS.SelectedObject && !bDuplicate)
					{
						bDuplicate = true;
						
						Duplicate ();
					}
					
					if (TOOLS.MouseSelectedObject == this)
					{
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						
						// x and z come from the point 10 units along the mouse ray; the object's
						// own y is kept.
						transform.position = new Vector3 (ray.GetPoint(10).x, transform.position.y, ray.GetPoint(10).z);
					}
				}
			}
		}
	}
	
	public void Rotate(float scaleAmount)
	{
		transform.Rotate (0, scaleAmount, 0);
	}

	/// <summary>
	/// The copy takes this object's position and rotation and is registered in TOOLS_Balance so
	/// SaveData writes it.
	/// </summary>
	public void Duplicate()
	{
		print ("Duplicate()");

		switch (TT_Current)
		{
			case ToolObjectType.TowerPost:
				GameObject TPgo = Instantiate (TOOLS.goTowerPost, transform.position, transform.rotation) as GameObject;
				
				TOOLS_Balance.TB.AddTowerPost(TPgo);
				break;
			case ToolObjectType.PathObstacle:
				GameObject POgo = Instantiate (TOOLS.goPathObstacle, transform.position, transform.rotation) as GameObject;
				
				TOOLS_Balance.TB.AddPathObstacle(POgo);
				break;
		}
	}
	public void Die()
	{
		Destroy (gameObject);
	}
}

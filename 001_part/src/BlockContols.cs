using UnityEngine;
using MATCHTHREE;

public class BlockContols : MonoBehaviour {

	//This script gets attached to/instantiated to each piece.

	public Block _Block;
	public bool bMouseDown;
	float fDistVertical;
	float fDistHorizontal;
	Vector3 v3InitialMousePos;

	void Start () {

	}

	public void ButtonDownEvent()
	{
		ButtonDown ();
	}

	public void ButtonUpEvent()
	{
		ButtonUp ();
	}

	public void ButtonDown()
	{
		//When Clicked this script goes through the selection process.
		
		if (M3.GSM3_Current == GameStateM3.Play && M3.bPlayAnimations == false)
		{			
			// The press position is captured only once per hold, so later calls to GetDirection
			// measure the drag from the first touch.
			if(!bMouseDown)
			{
				bMouseDown = true;
				v3InitialMousePos = Input.mousePosition;
			}
			
			//Check if the first piece has be selected.
			if(M3.SelectedBlock1)
			{		
				if(_Block.bFirstSelected)
				{
					// Only the first selected block follows the finger; any other block touched
					// while it is selected is handled as a second or new first selection.
					GetDirection(v3InitialMousePos);
				}

				// Distance is from this block's grid slot to the first selected block, so a
				// neighbour counts when it lies within one grid step (fOffset) plus a 0.25
				// tolerance.
				float fDist = Vector3.Distance(_Block.v3GridPosition, M3.SelectedBlock1.gameObject.transform.position);
				if(M3.SelectedBlock1 != _Block)
				{	

					//If select piece is near the first piece that was selected then it becomes the second piece that was selected.
					if(fDist <= M3.fOffset+.25f && M3.SelectedBlock2 == null)
					{
						
						SecondSelection();
						
					}
					
					//If any other piece is selected, then that piece becomes the first piece selected.
					if(M3.SelectedBlock2 == null && fDist > M3.fOffset+.25f)
					{
						FirstSelection();
					}
				}
			}
			
			//On Start up if the first selection is not made, then the piece touched becomes the first piece selected.
			if(M3.SelectedBlock1 == null)
				{
					FirstSelection();
				}
		}
	}
	
	public void GetDirection(Vector3 v3)
	{
		Vector3 v3TouchPos = Input.mousePosition;
		float fDist = Vector3.Distance(v3, v3TouchPos);
		fDistHorizontal = v3TouchPos.x - v3.x;
		fDistVertical = v3TouchPos.y - v3.y;
		// When the horizontal and vertical distances are equal, neither branch runs and the block
		// keeps its last position.
		if(Mathf.Abs(fDistHorizontal) > Mathf.Abs(fDistVertical))
		{	//Test if drag is horizontal
			if(fDistHorizontal > M3.fInitialDragDist)	//Test for Right
			{
			// The block moves by the drag scaled down by fDragDivider, e.g. a 100 pixel drag with
			// a divider of 10 moves it 10 units.
			_Block._transform.position = _Block.v3GridPosition + new Vector3(fDistHorizontal/M3.fDragDivider, 0,0);
			}
			if(fDistHorizontal < -M3.fInitialDragDist)	//Test for Left
			{
				_Block._transform.position = _Block.v3GridPosition + new Vector3(fDistHorizontal/M3.fDragDivider, 0,0);
			}
			
			// Drags inside the dead zone of ±fInitialDragDist snap the block back to its grid
			// slot.
			if(fDistHorizontal > -M3.fInitialDragDist && fDistHorizontal < M3.fInitialDragDist)
			{
				_Block._transform.position = _Block.v3GridPosition;
			}		
		}
		
		if(Mathf.Abs(fDistHorizontal) < Mathf.Abs(fDistVertical))
		{	//Test if drag is vertical
			if(fDistVertical > M3.fInitialDragDist)	//Test for Up
			{
				_Block._transform.position = _Block.v3GridPosition + new Vector3(0, fDistVertical/M3.fDragDivider,0);
			}
			if(fDistVertical < -M3.fInitialDragDist)	//Test for Down
			{
				_Block._transform.position = _Block.v3GridPosition + new Vector3(0, fDistVertical/M3.fDragDivider,0);
			}
			if(fDistVertical > -M3.fInitialDragDist && fDistVertical < M3.fInitialDragDist)
			{
				_Block._transform.position = _Block.v3GridPosition;
			}
		}
	}
	
	public void ButtonUp()
	{
		//if the piece released is not the piece that is being moved, then move it back to it's position
		if(_Block.BS_Current != BlockState.Move)
		{
			_Block._transform.position = _Block.v3GridPosition;
		}
	}
	
	public void FirstSelection()
	{
		if(!bMouseDown)
		{
			bMouseDown = true;
		}
		_Block.bFirstSelected = true;
		M3.FirstSelection(_Block);
		_Block.ChangeState(BlockState.Selected, 0);
		Sound.S.Play(Sound.S.acTink);
	}
	
	public void SecondSelection()
	{
		M3.SecondSelection(_Block);
	}
}

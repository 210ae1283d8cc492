using UnityEngine;

public class Pegs : MonoBehaviour {

	//The little pegs beside one guess row of the Book of Magic board. One peg per hole of the row, in the same order.
	
	public Renderer[] rePegs;							//One peg per hole. Hidden when the hole scored nothing
	public Texture txRightPlace;						//Peg for a right colour in the right place (2)
	public Texture txRightColor;						//Peg for a right colour in another place (1)
	
	//Shows the score of the row: per slot 2 (right place), 1 (right colour) or 0 (no peg).
	public void SetPegs (Vector4 v4)
	{
		for(int i=0;i<rePegs.Length;i++)
		{
			switch((int)v4[i])
			{
			case 2:
				rePegs[i].material.mainTexture = txRightPlace;
				rePegs[i].enabled = true;
				break;
			case 1:
				rePegs[i].material.mainTexture = txRightColor;
				rePegs[i].enabled = true;
				break;
			default:
				rePegs[i].enabled = false;
				break;
			}
		}
	}
	
	//Takes every peg off the row.
	public void ResetPegs ()
	{
		SetPegs(new Vector4(0,0,0,0));
	}
}

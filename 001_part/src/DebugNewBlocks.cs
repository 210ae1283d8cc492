/*
 * Reorders the match-three columns, then changes to the Fall state, on button release.
 */
using UnityEngine;

public class DebugNewBlocks : MonoBehaviour {
	void ButtonUpEvent(){
		print ("ButtonUpEvent() SpawnBlocks");
		
		MATCHTHREE.M3.ReOrderColumns();
		MATCHTHREE.M3.ChangeState(GameStateM3.Fall,1f);
	}//ButtonUpEvent
}//DebugNewBlocks

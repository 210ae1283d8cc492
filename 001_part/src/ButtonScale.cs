using UnityEngine;

[ExecuteInEditMode]
public class ButtonScale : MonoBehaviour {

	public Transform[] trEndPos;
	public Transform[] trEndArt;
	public bool bGameOn;

	void Awake ()
	{
		bGameOn = Application.isPlaying;
	}
	//This function updates the position of the background art and conveyor belts while in the editor
	void Update ()
	{
		// bGameOn is true (set in Awake) only while playing, so the art follows the end positions only in edit mode;
		// trEndArt must be at least as long as trEndPos.
		if(!bGameOn)
		{
		for(int i=0;i<trEndPos.Length;i++)
		{
			trEndArt[i].position=trEndPos[i].position;

		}
			
		}
	}
}

using UnityEngine;

public class DisplayLevel_SHOOTER : MonoBehaviour 
{
	public TextMesh tmLevel;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Redrawn every frame, so level changes show up without a callback.
		tmLevel.text = string.Empty + GLOBAL_SHOOTER.iLevel;
	}
}

using UnityEngine;

//this class is just to make sure you add all the objects correctly into your scene without a null reference error
public class DebugObjects : MonoBehaviour {
	/// <summary>
	/// Filled in the inspector; Awake does nothing with these objects yet.
	/// </summary>
	public GameObject[] Objects;
	
	// Use this for initialization
	void Awake () {
	
	}//Awake
}//DebugObjects

using UnityEngine;

/// <summary>
/// An empty component: Start and Update do nothing.
/// </summary>
public class mytest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}//Start
	
	// Update is called once per frame
	void Update () {
	
	}//Update
}//mytest

using UnityEngine;

public class ShowObjectDebug : MonoBehaviour {

	public GameObject goDebugObject;
	
	void Start () {
		// Shows the object only in debug builds.
		goDebugObject.SetActive ( Debug.isDebugBuild );
	}
}

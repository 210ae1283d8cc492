using UnityEngine;

/// <summary>
/// Gives the object a downward starting velocity.
/// </summary>
public class FallingObject : MonoBehaviour {

    public float fInitialVelocity;

	// Use this for initialization
	void Start () {
        rigidbody.velocity += new Vector3(0, -fInitialVelocity, 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

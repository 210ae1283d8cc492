using UnityEngine;

/// <summary>
/// Expected to be called from an animation event to destroy the object.
/// </summary>
public class DieAfterAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    /// <summary>
    /// No code calls this; it is reached by name.
    /// </summary>
    private void Die()
    {
        Destroy(gameObject);
    }

}

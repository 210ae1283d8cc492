/*
 * On every pause or resume, finds all MeshRenderers in the scene and sets each material's main
 * texture to itself.
 */
using UnityEngine;

public class TextureFix : MonoBehaviour {

	void Start () {
	}
    void OnApplicationPause(bool paused)
    {
		Debug.Log("TextureFix()");
        // Reassign each renderer's texture after a pause
		Object[] meshRenderers = Object.FindObjectsOfType(typeof(MeshRenderer));

		foreach (MeshRenderer r in meshRenderers) {
            r.material.mainTexture = r.material.mainTexture;
        }
	}
	
	void Update () {
	
	}
}

/*
 * On pause or resume, puts txTexture back on reRenderer's material when a renderer is set.
 */
using UnityEngine;

public class TextureRefresh : MonoBehaviour {

	public Renderer reRenderer;
	public Texture txTexture;

    void OnApplicationPause()
    {
        if (reRenderer != null) {
            reRenderer.material.mainTexture = txTexture;
        }
    }
}

using UnityEngine;

/// <summary>
/// Fades the _TintColor from cStart to cEnd over one second while the renderer is enabled.
/// </summary>
public class GemFlare : MonoBehaviour {

	public Color cStart;
	public Color cEnd;
	public float fTimer;

	// Update is called once per frame
	void Update () {
		if(renderer.enabled)
		{
			// fTimer is never reset, so after one second it stays at cEnd. Disabling the renderer
			// only pauses the fade.
			fTimer += Time.deltaTime;
			renderer.material.SetColor("_TintColor", Color.Lerp(cStart, cEnd, fTimer));
		}
	}
}

/*
 * Scrolls the main texture sideways by offset units per second, so a tiled texture appears to
 * slide along the bar.
 */
using UnityEngine;

public class LoadingBar : MonoBehaviour {

    public float offset;
    float timer;

    void FixedUpdate()
    {
        timer += Time.deltaTime * offset;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(timer, 0));
    }
}

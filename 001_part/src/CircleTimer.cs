/*
 * A radial countdown. Each unpaused frame passes the elapsed fraction of the time given to
 * StartTime into the material's _Cutoff, and the renderer is hidden once the time runs out.
 */
using UnityEngine;

public class CircleTimer : MonoBehaviour {

    private float fTotalTime;
    private float fCurrentTime;

    public void StartTime(float time) {
        fTotalTime = time;
        fCurrentTime = 0;
    }

    private void Update() {
        if(GameStates.GS.CurrentState == GameState.Pause) { return; }

        fCurrentTime += Time.deltaTime;

        // Example: StartTime(4) with 1 second elapsed gives a cutoff of 0.25.
        float circleTick = fCurrentTime / fTotalTime;

        renderer.material.SetFloat("_Cutoff", circleTick);


        if(fCurrentTime >= fTotalTime) { renderer.enabled = false; }
        
    }

    public void ChangeColor(Color color) {
        renderer.material.color = color;
    }
}

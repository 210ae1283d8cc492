/*
 * A singleton popup shows "+score" with a flash, grows along acScale for one second, then hides
 * both renderers and restores its Awake scale. The renderer's enabled flag serves as the running
 * flag.
 */
using UnityEngine;

public class ScoreGrow : MonoBehaviour {
	public static ScoreGrow SG;

	Vector3 v3StartScale;
	public Vector3 v3EndScale;

	public AnimationCurve acScale;

	float fTimer;
	public Renderer reFlash;

	private void Awake() {
		SG = this;
		v3StartScale = transform.localScale;
	}

	public void Score(int score) {
		print("Score()");
		GetComponent<TextMesh>().text = "+" + score;
		// Re-enabling the renderer starts the Update animation, and resetting fTimer restarts it
		// if it is already running.
		renderer.enabled = true;
		reFlash.enabled = true;
		fTimer = 0;
	}

	private void Update() {
		if (renderer.enabled) {
			fTimer += Time.deltaTime;
			transform.localScale = Vector3.Lerp(v3StartScale, v3EndScale, acScale.Evaluate(fTimer));

			if (fTimer >= 1) {
				renderer.enabled = false;
				reFlash.enabled = false;
				fTimer = 0;
				transform.localScale = v3StartScale;
			}
		}
	}
}

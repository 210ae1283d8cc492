/*
 * Shakes an object for one second, then snaps it back and raises dShatter, which Potion hooks to
 * Break.
 */
using UnityEngine;

public class PotionBreak : MonoBehaviour {

	public DShatter dShatter;
	public AnimationCurve acWiggle;

	float timer;
	bool bWiggle;

	Vector3 v3InitialPosition;
	
	public void Wiggle ()
	{
		bWiggle = true;
		v3InitialPosition = this.transform.position;
		Invoke ("Reset", 1);
	}
	
	public void Reset ()
	{
		bWiggle = false;
		this.transform.position = v3InitialPosition;
		timer = 0;
		
		if (dShatter != null) {
			dShatter ();
		}
	}
	
	void FixedUpdate ()
	{
		if (bWiggle == true) {
			timer += Time.deltaTime;
			// Each step adds one random offset within a third of the curve value to both x and y,
			// so the shake builds up instead of centring on the start.
			float fShakeAmount = Random.Range (-acWiggle.Evaluate (timer)/3, acWiggle.Evaluate (timer)/3);
			this.transform.localPosition = new Vector3 (this.transform.localPosition.x + fShakeAmount, this.transform.localPosition.y + fShakeAmount, this.transform.localPosition.z);
		}
	}
		
	public delegate void DShatter ();
}

/*
 * Gives a short knockback look. Push stores the direction to a point and shows goPivot aimed at it
 * for 0.25 seconds. Each physics step then moves this object's local position away from that point
 * by acEffectDist times strength.
 */
using UnityEngine;

public class ForcePushNew : MonoBehaviour 
{
	public Vector3 v3Force;
	
	public AnimationCurve acEffectDist;
	public AnimationCurve acDistStrength;
	
	public float timer;
	public float fDistMultiplier;
	public float fTimeMultiplier;
	private Vector2 v2ToForce;
	
	public bool bPush;
	public float fDist;
	
	private Vector3 v3InitialPosition;
	
	public Transform _transform;
	
	public GameObject goPivot;
	
	private float fHighestDist = 16;
	
	// Use this for initialization
	void Start () 
	{
		_transform = transform;
		v3InitialPosition = _transform.localPosition;
	}
	
	public void Push(Vector3 v3, float strength, float time)
	{
		v3Force = v3;
		v2ToForce = new Vector2(v3Force.x,v3Force.y) - new Vector2(_transform.position.x, _transform.position.y);
		fDist = Vector2.Distance(v3, _transform.position);
		fDist = fDist/fHighestDist;
		fDistMultiplier = strength;
		fTimeMultiplier = time;
		timer = 0;
		bPush = true;
		goPivot.SetActive(true);
		goPivot.transform.LookAt(new Vector3(v3.x, v3.y, goPivot.transform.position.z));
		Invoke("FlashOff", 0.25f);
	}
	void FlashOff()
	{
		goPivot.SetActive(false);
	}
	
	void FixedUpdate()
	{
		if (bPush)
		{
			float fOffset = acEffectDist.Evaluate(timer) * fDistMultiplier;
			// The timer advances by deltaTime over time, so with time 0.5 it passes 3 after 1.5
			// seconds, which ends the push and restores the start position.
			timer += Time.deltaTime/fTimeMultiplier;
			_transform.localPosition = new Vector3(-v2ToForce.normalized.x, -v2ToForce.normalized.y, 0) * fOffset;
			if (timer > 3)
			{
				timer = 0;
				bPush = false;
				_transform.localPosition = v3InitialPosition;
			}
		}
	}
}

/*
 * Knocks the object away from a point raised through E.OnForcePushEvent and lets it drift back.
 * Push stores the direction from the object to that point and takes the distance, divided by 16
 * and then by strength. It samples acDistStrength there, using GBM3.acCurve instead when GBM3
 * exists, and uses that one sample for both size and speed. FixedUpdate offsets the local position
 * away from the point by acEffectDist over the timer. Once the timer passes 3, it restores the
 * start position.
 */
using UnityEngine;

public class ForcePush : MonoBehaviour 
{
    public Vector3 v3Force;

    public AnimationCurve acEffectDist;
    public AnimationCurve acDistStrength;

    Vector2 v2ToForce;

    public bool bPush;
    
    float fHighestDist = 16;

    public float timer;
    public float fDist;
    public float fDistMultiplier;
    public float fTimeMultiplier;

    Vector3 v3InitialPosition;
    public Transform _transform;

    void Start()
    {
        _transform = transform;
        v3InitialPosition = _transform.localPosition;
    }

    void OnEnable()
    {
        E.OnForcePushEvent += Push;
    }

    void OnDisable()
    {
        E.OnForcePushEvent -= Push;
    }
	
	public void Push(Vector3 v3, float strength)
    {
        v3Force = v3;
     
        v2ToForce = new Vector2(v3Force.x, v3Force.y) - new Vector2(_transform.position.x, _transform.position.y);
        
        fDist = Vector2.Distance(v3,_transform.position);
        // Example: a point 8 units away gives 0.5, and with strength 2 the curve is sampled at
        // 0.25.
        fDist = fDist / fHighestDist;

        if(GameBalance_MATCHTHREE.GBM3 != null)
            acDistStrength = GameBalance_MATCHTHREE.GBM3.acCurve;

        fDistMultiplier = acDistStrength.Evaluate(fDist/strength);
        fTimeMultiplier = acDistStrength.Evaluate(fDist/strength);
        
        timer = 0;

        bPush = true;
    }
   
    void GetNormalizedDist()
    {
    }

	void FixedUpdate ()
    {
        if(bPush)
        {
            float fOffset = acEffectDist.Evaluate(timer) * fDistMultiplier;
            // A larger fTimeMultiplier slows the timer, so the push lasts longer before the 3-unit
            // cutoff.
            timer += Time.deltaTime / fTimeMultiplier;


            _transform.localPosition = new Vector3(-v2ToForce.normalized.x,-v2ToForce.normalized.y,0) * fOffset;
            
            if(timer > 3)
            {
                timer = 0;
                bPush = false;
                _transform.localPosition = v3InitialPosition;
            }
        }
        
    }
}

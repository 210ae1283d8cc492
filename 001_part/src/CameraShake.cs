/*
 * Jitters the camera sideways around its start position for a short time per shake, then snaps it
 * back.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour 
{
	public static CameraShake CS;
	
	public bool bShake;
	
	public float fShakeTime;
	public float fShakeAmount;
	
	public Vector3 v3InitialPos;
	
	// Use this for initialization
	void Start () 
	{
		CS = this;
		v3InitialPos = transform.position;
	}
	
	public void Shake(int iStrength)
	{
		// Cancelling first lets a new shake restart the timer. Strengths other than 1 to 3 reuse
		// the last time and amount.
		CancelInvoke("StopShake");
		switch(iStrength)
		{
			case 1:
				fShakeTime = 0.035f;
				fShakeAmount = 0.35f;
				break;
			case 2: 
				fShakeTime = 0.05f;
				fShakeAmount = 0.5f;
				break;
			case 3: 
				fShakeTime = 0.25f;
				fShakeAmount = 2;
				break;
		}
		bShake = true;
		Invoke("StopShake", fShakeTime);
	}
	void StopShake()
	{		
		bShake = false;
		transform.position = v3InitialPos;
	}
	
	void FixedUpdate()
	{
		if (bShake)
		{
			float x = Random.Range(-fShakeAmount, fShakeAmount);
			// Only x moves, and z keeps its current value.
			transform.position = new Vector3(v3InitialPos.x + x, v3InitialPos.y, transform.position.z);
		}		
	}
}

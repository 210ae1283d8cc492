/*
 * Fades a particle effect out and then destroys it. Starting fFadeStartTime seconds after Start, a
 * one-second fade lerps the tint color toward cFadeColor and/or scales the emission rate and start
 * speed down linearly.
 */
using UnityEngine;

public class ParticlesFade : MonoBehaviour
{
	public float fFadeStartTime;
	bool bFade;
	float fTimer;
	
	public Color cFadeColor;
	
	public bool bFadeByTintColor;
	public bool bFadeByEmission;
	
	public float fInitialEmission;
	public float fInitialSpeed;
	public ParticleSystem psParticles;
	
	void Start()
	{
		Invoke("Fade", fFadeStartTime);
		
		if(psParticles != null)
		{
			fInitialEmission = psParticles.emissionRate;
			fInitialSpeed = psParticles.startSpeed;
		}
	}
	
	void Fade()
	{
		bFade = true;
	}
	
	
	void FixedUpdate()
	{
		if(!bFade)
		{
			return;
		}
		
		fTimer += Time.deltaTime;
		
		if(bFadeByTintColor)
		{
			renderer.material.SetColor("_TintColor", Color.Lerp(renderer.material.GetColor("_TintColor"), cFadeColor, fTimer));
		}
		
		if(bFadeByEmission)
		{
				
			// At 0.25 s into the fade, both values are 75% of their starting values; once fTimer
			// reaches 1 the object is destroyed.
			float fRemaining = 1.0f - fTimer;
			
			
			psParticles.emissionRate = fInitialEmission * fRemaining;
			psParticles.startSpeed = fInitialSpeed * fRemaining;
			
			print(psParticles.startSpeed);
		}
		
		if(fTimer >= 1)
		{
			Die();	
		}
	}
	
	void Die()
	{
		Destroy(gameObject);	
	}
	
	
}

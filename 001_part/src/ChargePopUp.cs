/*
 * Flies a pickup from where it spawned to its ability's UI slot, tinted and textured like that
 * slot, then adds one of that ability and destroys itself.
 */
using UnityEngine;

public class ChargePopUp : MonoBehaviour 
{
	public Transform trUI;
	
	private Vector3 v3InitialPos;
	
	private float timer;
	
	public float fSpeed;
	
	public ShooterAbilityType CurrentType;
	
	public Renderer reStar;
	
	private Color uiColor;
	
	void Start () 
	{
		// CurrentType must be set before Start, and GetUITarget must return a slot for it.
		trUI = AbilityController_SHOOTER.ACS.GetUITarget(CurrentType);
		v3InitialPos = transform.position;
		uiColor = trUI.renderer.material.color;
		reStar.material.color = uiColor;
		reStar.material.mainTexture = trUI.renderer.material.mainTexture;
	}
	
	void FixedUpdate () 
	{
		// The timer goes from 0 to 1 over fSpeed seconds, so with fSpeed 0.5 the pickup arrives
		// after 0.5 seconds.
		timer += Time.deltaTime / fSpeed;
		transform.position = Vector3.Lerp(v3InitialPos, trUI.position, timer);
		if (timer >= 1)
		{
			switch(CurrentType)
			{
				case ShooterAbilityType.ChargeShot:
					AbilityController_SHOOTER.ACS.AddCharge(1);
					break;
				case ShooterAbilityType.LandMine:
					AbilityController_SHOOTER.ACS.AddLandMine(1);
					break;
				case ShooterAbilityType.TimeFreeze:
					AbilityController_SHOOTER.ACS.AddTimeFreeze(1);
					break;
			}
			timer = 0;
			Die();
		}
	}
	
	void Die()
	{
		SoundController.SC.Play("GetResource");
		Destroy(gameObject);
	}
}

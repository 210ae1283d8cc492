/*
 * Moves a fired projectile toward its target point in FixedUpdate, shrinking it along the way, and
 * destroys it on arrival with effects that depend on its charged or time-freeze flag. A trigger
 * contact with an Enemy_SHOOTER records that enemy. Once the flight passes fAttackTime, a
 * non-charged shot damages the enemy, shakes the camera and dies. A touch marker is detached at
 * the target and removed after 0.25 s.
 */
using UnityEngine;

public class Shot : MonoBehaviour {

	public Transform trTouch;
	public Vector3 v3EndPos;	
	float fTimer;	
	public float fDieTime, fAttackTime, fSpeedMult;	
	
	public bool bAttack, bChargedShot, bTimeFreeze;	
	
	public GameObject goExplosion, goTimeFreeze, goHitParticles;	
	public Enemy_SHOOTER ES;
	
	public Transform trParticles;
	
	void Start() {
		
		// Detached so the marker stays at the target while the shot moves.
		trTouch.parent = null;
		trTouch.position = v3EndPos;
		
		switch(bChargedShot) {
			case false : fSpeedMult = GameBalance_SHOOTER.GBS.ShotSpeed[GLOBAL_SHOOTER.iLevel];
							break;
			case true : fSpeedMult = GameBalance_SHOOTER.GBS.ChargeShotSpeed[GLOBAL_SHOOTER.iLevel];
							break;	
		}
					
		Invoke ("TouchDie", 0.25f);
		
	}
	
	void TouchDie() {
	
		Destroy(trTouch.gameObject);	
	
	}
	
	void OnTriggerEnter(Collider other) {
					
		if (other.tag == "Heart") {
			
			print("HEART!!!");
			
		}		
		
				
		// Attack does nothing until bAttack is set, so an early contact only records ES for
		// FixedUpdate to strike later.
		if (other.tag == "Enemy" && other.tag != "Heart") {			
			ES = other.GetComponent<Enemy_SHOOTER>();		
			if (ES == null) {				
				return;
			}			
			
			int iDamage = GameBalance_SHOOTER.GBS.ShotDamage[GLOBAL_SHOOTER.iLevel];
		
			Attack(iDamage);	
		}
	}
	
	void OnTriggerExit(Collider other) {		
		if (other.tag == "Enemy") {
			if (ES != null) {		
				if (ES == other.GetComponent<Enemy_SHOOTER>()) {
					ES = null;			
				}
			}
		}
	}
	
	void FixedUpdate() {						
		// fTimer grows by deltaTime divided by the speed value, so a larger value means a slower
		// shot: 0.02 s steps with a value of 2 add 0.01 each. Lerping from the current position
		// with a rising fraction eases the shot in, and the target is reached once fTimer hits 1.
		fTimer += Time.deltaTime / fSpeedMult;				
		
		transform.position = Vector3.Lerp(transform.position, v3EndPos, fTimer);
		transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.25f,0.25f,0.25f), fTimer );
		
		if (fTimer >= fAttackTime) {					
			bAttack = true;
			int iDamage = GameBalance_SHOOTER.GBS.ShotDamage[GLOBAL_SHOOTER.iLevel];
			if (ES != null) {										
				Attack(iDamage);			
			}
				
		}
		
		if (fTimer >= fDieTime) {				
			HitGround();				
		}
		
	}
	
	void Attack(int iDamage) {
		
		// Charged shots never damage an enemy directly. They only explode when they land, through
		// Die.
		if (bAttack == true && bChargedShot == false) {			
				ES.TakeDamage(transform.position, iDamage, true);				
				CameraShake.CS.Shake(2);					
				Die();				
		}		
	}
	
	void HitGround() {
		
		// A time-freeze shot plays no ground sound here, because Die plays Freeze for it instead.
		if (!bChargedShot && !bTimeFreeze) {
			SoundController.SC.Play("HitGround");		
		}
		
		if (bChargedShot) {
			SoundController.SC.Play("HitGround");		
		}
		Die();
	}
	
	void Die() {
		
		// The particles are detached so they outlive the Destroy below.
		trParticles.parent = null;
		Instantiate(goHitParticles, transform.position, goHitParticles.transform.rotation);
		
		if (bChargedShot)
		{				
			Instantiate(goExplosion, transform.position, goExplosion.transform.rotation);				
			CameraShake.CS.Shake(3);
		}
		
		
		if (bTimeFreeze) {
			
			SoundController.SC.Play("Freeze");		
			Instantiate(goTimeFreeze, transform.position, goTimeFreeze.transform.rotation);
		}
		
		Destroy(gameObject);
		
	}
	
}

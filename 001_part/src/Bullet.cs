using UnityEngine;

public class Bullet : MonoBehaviour {

	public Tower T;
	public Enemy E;

	public float fSpeed;
	public float fDamage;
	public int iDamageType1, iDamageType2, iDamageType3;

	private Vector3 v3InitialPosition;
	public Vector3 v3TargetPosition;
	private float fTimer;

	public GameObject goExplosion;

	void Start() {
		v3InitialPosition = transform.position;
	}

	void FixedUpdate() {
		// If the enemy is gone, the shot finishes its flight to the last known position and deals
		// nothing; the tower then picks its next target.
		if (E != null) v3TargetPosition = E.transform.position;
		// fSpeed is the fraction of the flight covered per fixed step, so 0.1 lands after 10
		// steps.
		fTimer += fSpeed;
		transform.position = Vector3.Lerp(v3InitialPosition, v3TargetPosition, fTimer); 
		if (fTimer >= 1) Die();
	}

	void Bomb() {
		GameObject goExp = Instantiate(goExplosion, transform.position, goExplosion.transform.rotation) as GameObject;
		Explosion explosion = goExp.GetComponent<Explosion>();
		explosion.fRadius =1;
		explosion.fLifeTime = 0.5f;
		explosion.fDamage = fDamage;
		explosion.iDamageType = 2;
		explosion.T = T;
	}

	void Die() {
		if (E != null) { 
			// Damage type 2 blasts a radius of 1 for half a second instead of hitting the target
			// directly.
			if (iDamageType1 == 2) Bomb ();
			else {
				E.TakeDamage ( fDamage, iDamageType1, iDamageType2, iDamageType3);
				if (T != null) T.Attack();
			}
		}
		else if (T != null) T.Attack();
		Destroy (gameObject);
	}
	
}

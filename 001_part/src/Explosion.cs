using UnityEngine;

public class Explosion : MonoBehaviour {
	
	public TowerRadius trigger;
	public Tower T;
	
	public float 	fRadius;
	public float 	fDamage;
	public float 	fLifeTime;
	public int		iDamageType;
	
	void Awake()
	{
		trigger.dTriggerEnter += this.TriggerEnter;
	}
	
	void Start () 
	{
		// The explosion lives for fLifeTime seconds, then Die lets the tower (if it still stands)
		// attack again and destroys this object.
		Invoke("Die", fLifeTime);
		trigger.transform.localScale = new Vector3(fRadius, fRadius, fRadius);
	}
	
	/// <summary>
	/// Damage is applied once per collider entering the radius; colliders without an Enemy are
	/// ignored.
	/// </summary>
	void TriggerEnter(Collider other)
	{
		print("TriggerEnter() " + other.name);
		if(other.GetComponent<Enemy>() != null)
		{
			other.GetComponent<Enemy>().TakeDamage(fDamage, iDamageType, 0, 0);
		}
	}
	
	void Die()
	{
		if (T != null) T.Attack();
		Destroy(gameObject);
	}
	
}

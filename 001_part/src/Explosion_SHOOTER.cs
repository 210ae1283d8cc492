using UnityEngine;

public class Explosion_SHOOTER : MonoBehaviour 
{
	public float fLifeSpan;
	public Vector3 v3EndScale;
	private float timer;
	public bool bMini;
	
	public GameObject goSmoke;
	
	void Start () 
	{
		// The explosion grows from zero toward the level size. Mini explosions live a third as
		// long, and smoke always spawns at half of the explosion's life.
		transform.localScale = new Vector3(0,0,0);
		if (bMini == false)
		{
			float fSize = GameBalance_SHOOTER.GBS.ExplosionSize[GLOBAL_SHOOTER.iLevel];
			v3EndScale = new Vector3(fSize,fSize,fSize);
			Invoke("Die", fLifeSpan);
		}
		else if (bMini == true)
		{
			float fSize = GameBalance_SHOOTER.GBS.MiniExplosionSize[GLOBAL_SHOOTER.iLevel];
			v3EndScale = new Vector3(fSize,fSize,fSize);
			fLifeSpan = fLifeSpan/3;
			Invoke("Die", fLifeSpan);
		}
		Invoke("Smoke", fLifeSpan/2);
	}
	
	void FixedUpdate()
	{
		timer += Time.deltaTime;
		// Lerp from the current scale with a rising t eases the growth and reaches full size once
		// timer is at least 1.
		transform.localScale = Vector3.Lerp(transform.localScale, v3EndScale, timer);
	}
	
	void Smoke()
	{
		Instantiate(goSmoke, transform.position, goSmoke.transform.rotation);
	}
	
	void Die()
	{
		Destroy(gameObject);
	}
}

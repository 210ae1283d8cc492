/*
 * Destroys its own GameObject fDieTime seconds after it starts.
 */
using UnityEngine;

public class ParticlesAutoDestruct : MonoBehaviour
{

	public float fDieTime;
	
	void Start () {

		Destroy(gameObject, fDieTime);
	}
	
}

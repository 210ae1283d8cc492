/*
 * Destroys its own GameObject once the required particle system's duration has passed after Start.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class ParticleAutoDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ParticleSystem ps = GetComponent<ParticleSystem>();
		Destroy(gameObject, ps.duration);		
	}
}

/*
 * Destroys its whole GameObject when Die is called; nothing in this class calls Die.
 */
using UnityEngine;

public class ScorePopUp : MonoBehaviour {
	
	void Start () {
	}
	
	void Die () {
		Destroy(this.gameObject);
	}
	
}

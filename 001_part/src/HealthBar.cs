/*
 * Shows a health value by rescaling the trHealthBar transform.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {
	
	public Transform trHealthBar;
	
	public void SetHealth(float health)
	{
		trHealthBar.SetLocalScale(0, health);
	}
	
}

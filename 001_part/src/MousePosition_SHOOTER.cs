/*
 * On each new level, returns this object to its starting local position and clears its trigger's
 * touch count.
 */
using UnityEngine;

public class MousePosition_SHOOTER : MonoBehaviour
{
	public Vector3 v3InitialPos;
	public TriggerOnOff trigger;

	void Start()
	{
		v3InitialPos = transform.localPosition;
		
		Waves_SHOOTER.WS.dOnNewLevel += NewLevel;
	}
	
	void NewLevel()
	{
		print("NewLevel");
		transform.localPosition = v3InitialPos;
		trigger.iNumTouching = 0;
	}
}

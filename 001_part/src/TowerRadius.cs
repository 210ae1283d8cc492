/*
 * Passes trigger enter and exit events, for colliders tagged Enemy only, to the delegates Tower
 * subscribes to, so the tower tracks which enemies are inside its scaled radius.
 */
using UnityEngine;

public class TowerRadius : MonoBehaviour {
	public delegate void DTriggerEnter(Collider other);
	public DTriggerEnter dTriggerEnter;
	
	public delegate void DTriggerExit(Collider other);
	public DTriggerExit dTriggerExit;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Enemy"){
			print("TriggerEnter() + " + other.GetInstanceID());
			if(dTriggerEnter != null){ dTriggerEnter(other); }
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Enemy"){
			if(dTriggerExit != null){ dTriggerExit(other); }
		}
	}
}

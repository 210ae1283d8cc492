/*
 * Publishes itself as FC in Awake so others can read cLayer.
 */
using UnityEngine;

public class FogColors : MonoBehaviour 
{
	public static FogColors FC;
	
	public Color[] cLayer;
	
	void Awake()
	{
		FC = this;
	}
}

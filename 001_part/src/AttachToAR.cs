/*
 * Holds an inspector-set parent Transform and image target name.
 */
using UnityEngine;

public class AttachToAR : MonoBehaviour
{
	public Transform trARParent;
	public string sImageTarget;

	void OnLevelWasLoaded ()
	{
	}
}

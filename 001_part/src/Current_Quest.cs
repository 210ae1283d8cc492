/*
 * Declares a MonoBehaviour whose Start method has an empty body.
 */
using UnityEngine;
using Vuforia;

public class Current_Quest : MonoBehaviour 
{
	void Start () 
	{
	}
}

/*
 * Exposes itself as the static ET in Awake so other scripts can read its texture arrays.
 */
using UnityEngine;

public class EnemyTexture : MonoBehaviour 
{
	public static EnemyTexture ET;
	
	public Texture[] txGnoll;
	public Texture[] txKobold;
	public Texture[] txSkeleton;
	public Texture[] txAviak;
	
	// Use this for initialization
	void Awake () 
	{
		ET = this;
	}
}

/*
 * Cycles an enemy's texture through a frame list chosen by the current level, advancing one frame
 * every fInterval seconds while bAnimate is set and the game is in Play.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteAnimation : MonoBehaviour 
{
	public int iFrameIndex;
	public float fInterval;

	private IList<Texture> CurrentWave = new List<Texture>();
	private float fTimer;
	public bool bAnimate = true;

	// Use this for initialization
	void Start () 
	{
		switch( GLOBAL_SHOOTER.iLevel )
		{
			case 1:
				CurrentWave = EnemyTexture.ET.txGnoll;
				break;
			
			case 2:
				CurrentWave = EnemyTexture.ET.txAviak;
				break;
			
			case 3:
				CurrentWave = EnemyTexture.ET.txKobold;
				break;
			
			case 4:
				CurrentWave = EnemyTexture.ET.txSkeleton;
				break;
		}
		bAnimate = true;
	}
	
	void FixedUpdate () 
	{
		if( ! bAnimate ) { return; }
		
		if( Game_SHOOTER.GS.SS_Current != ShooterState.Play ) { return; }
		
		fTimer += Time.deltaTime;

		if( fTimer >= fInterval )
		{
			// Resetting to zero, rather than subtracting fInterval, drops any leftover time.
			fTimer = 0;
			iFrameIndex++;
			
			// Wraps to the first frame, so four textures run 0, 1, 2, 3, 0.
			if( iFrameIndex >= CurrentWave.Count )
			{
				iFrameIndex = 0;
			}

			renderer.material.mainTexture = CurrentWave[ iFrameIndex ];
		}
	}
}

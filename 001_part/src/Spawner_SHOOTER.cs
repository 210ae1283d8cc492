/*
 * Spawns enemies on a Timer whose interval and enemy mix both follow fGlobalTime, a progress value
 * from 0 to 1. Start hooks Spawn onto the Timer event, StartSpawning starts the Timer, and Update
 * advances fGlobalTime only in Play state.
 */
using UnityEngine;

public class Spawner_SHOOTER : MonoBehaviour {

	public static Spawner_SHOOTER SS;
	public GameObject[] goEnemy;
	public GameObject[] goLanes;
	public float fGlobalTime;
	public float fGlobalTime_Multiplier;
	public AnimationCurve acEnemy_0;
	public AnimationCurve acEnemy_1;
	public AnimationCurve acEnemy_2;
	public AnimationCurve acEnemy_3;
	public Timer timer;
	public AnimationCurve acTime;


	// Use this for initialization
	void Start () {
		SS = this;
		timer.dTimeEvent += Spawn;
	}

	public void StartSpawning()
	{
		timer.StartKeepingTime();
	}

	// Update is called once per frame
	void Update () 
	{
		if( Game_SHOOTER.GS.SS_Current != ShooterState.Play ) { return; }

		// Increases the Timer
		fGlobalTime += Time.deltaTime / fGlobalTime_Multiplier;

		// Timer takes animation curve to calculate Interval
		timer.fInterval = acTime.Evaluate( fGlobalTime );

		// fGlobalTime gains deltaTime divided by the multiplier, so a multiplier of 120 reaches 1
		// after 120 seconds in Play, and then timeScale 0 freezes the game.
		if( fGlobalTime >= 1 )
		{
			Time.timeScale = 0;
		}

		Game_SHOOTER.GS.tmTime.text = "Time = " + fGlobalTime;
	}

	void Spawn()
	{
		// Integer Random.Range excludes its upper bound, so the lane is 0 to 4 and goLanes needs
		// five entries; retries reuse this lane.
		int iRand = Random.Range(0, 5);
		bool bDone = false;

		while( ! bDone )
		{
			int iRoll = Random.Range(0, 100);

			// A curve value of 0.3 lets rolls 0 to 29 pass, a 30% chance; types are tried in order
			// 0 to 3, and the loop repeats until one passes.
			if( iRoll > -1 && iRoll < ( acEnemy_0.Evaluate( fGlobalTime ) * 100 ) )
			{
				Instantiate( goEnemy[ 0 ], goLanes[ iRand ].transform.position, goEnemy[ 0 ].transform.rotation );
				bDone = true;
				break;
			}

			iRoll = Random.Range(0, 100);

			if( iRoll > -1 && iRoll < ( acEnemy_1.Evaluate( fGlobalTime ) * 100 ) )
			{
				Instantiate( goEnemy[ 1 ], goLanes[ iRand ].transform.position, goEnemy[ 1 ].transform.rotation );
				bDone = true;
				break;
			}

			iRoll = Random.Range(0, 100);

			if( iRoll > -1 && iRoll < ( acEnemy_2.Evaluate( fGlobalTime ) * 100 ) )
			{
				Instantiate( goEnemy[ 2 ], goLanes[ iRand ].transform.position, goEnemy[ 2 ].transform.rotation );
				bDone = true;
				break;
			}

			iRoll = Random.Range(0, 100);

			if( iRoll > -1 && iRoll < ( acEnemy_3.Evaluate( fGlobalTime ) * 100 ) )
			{
				Instantiate( goEnemy[ 3 ], goLanes[ iRand ].transform.position, goEnemy[ 3 ].transform.rotation );
				bDone = true;
				break;
			}
		}
	}
}

/*
 * Runs the level's waves and the player's health and gold for a tower defense game, with GTD as
 * the static handle set in Awake. Start and Reset call GetWaveInfo, which arms a countdown when a
 * wave remains; Update counts it down, then spawns one enemy per 0.25 s spawn timer until the
 * wave's count runs out, which advances the wave and arms the next countdown. Update does nothing
 * in tool mode or outside PlayGame. PlayerTakeDamage and PlayerGold change stats and refresh their
 * text.
 */
using UnityEngine;

public class GAME_TD : MonoBehaviour {
	
	public static GAME_TD GTD;
	
	public TDGameState	TDG_Current;
	
	public int iPlayerHealth;
	public int iTotalPlayerHealth;
	public TextMesh tmPlayerHealth;
	
	public int iPlayerGold;
	public TextMesh tmPlayerGold;
	
	public int iWaveIndex;
	public int iTotalEnemiesThisWave;
	public float fNextWaveTime;
	public TextMesh tmNextWaveTime;
	public TextMesh tmWaveIndex;
	public float fSpawnTimer;
	public bool 	bCountDown;
	public bool 	bSpawnWave;
	public Transform trSpawnPos;
	
	public GameObject	goEnemyType1;
	public GameObject	goEnemyType2;
	public GameObject	goEnemyType3;
	public GameObject	goEnemyType4;
	public GameObject	goEnemyType5;
	
	public GameObject	goTowerSelection;
	
	public GameObject	goTowerType1;
	public GameObject	goTowerType2;
	public GameObject	goTowerType3;
	public GameObject	goTowerType4;
	
	void Awake()
	{
		GTD = this;
	}
	
	void Start () 
	{
		GetWaveInfo();
	}
	
	public void Reset()
	{
		iWaveIndex = 0;
		iTotalEnemiesThisWave = 0;
		fNextWaveTime = 0;
		bCountDown = false;
		TDG_Current = TDGameState.PlayGame;
		
		// Balance arrays are indexed by level minus one, so level 1 reads element 0.
		iTotalPlayerHealth = TOOLS_Balance.TB.iPlayerHealth[(TOOLS_TD.TTD.iLevel-1)];
		iPlayerHealth = iTotalPlayerHealth;
		tmPlayerHealth.text = "" + iPlayerHealth + " / " + iTotalPlayerHealth;
		
		iPlayerGold = TOOLS_Balance.TB.iPlayerGold[(TOOLS_TD.TTD.iLevel-1)];
		tmPlayerGold.text = "" + iPlayerGold;
		
		GetWaveInfo();
	}
	
	void GetWaveInfo()
	{
		print("GetWaveInfo()");
		if(!TOOLS_TD.TTD.bToolMode)
		{
			tmWaveIndex.text = "" + iWaveIndex + " / " + TOOLS_Balance.TB.iNumberOfWaves[(TOOLS_TD.TTD.iLevel-1)];
			// Once iWaveIndex reaches the level's wave count, no countdown is armed and spawning
			// stops.
			if(iWaveIndex < TOOLS_Balance.TB.iNumberOfWaves[(TOOLS_TD.TTD.iLevel-1)])
			{
				bCountDown = true;
				fNextWaveTime = TOOLS_Balance.TB.iTimeBtwnWaves[(TOOLS_TD.TTD.iLevel-1)];
				iTotalEnemiesThisWave = TOOLS_Balance.TB.iEnemiesPerWave[(TOOLS_TD.TTD.iLevel-1)];
				fSpawnTimer = 0.25f;
			}
		}
	}
	
	void SpawnWave()
	{		
		if(iTotalEnemiesThisWave > 0)
		{
			fSpawnTimer = 0.25f;
			
			// The int Range excludes its upper bound: with iEnemyTypes 3 this picks 0 to 2, so
			// only types 1 to 3 spawn.
			int iEnemyTypeNum = Random.Range(0, TOOLS_Balance.TB.iEnemyTypes[(TOOLS_TD.TTD.iLevel-1)]);
			GameObject enemy = goEnemyType1;
			
			switch(iEnemyTypeNum)
			{
				case 0: enemy = goEnemyType1; break;
				case 1: enemy = goEnemyType2; break;
				case 2: enemy = goEnemyType3; break;
				case 3: enemy = goEnemyType4; break;
				case 4: enemy = goEnemyType5; break;
			}
			
			Instantiate(enemy, trSpawnPos.position, trSpawnPos.rotation);
			
			iTotalEnemiesThisWave--;
		}
		
		// Checked after the decrement, so the wave's last spawn ends the wave in the same call.
		if(iTotalEnemiesThisWave == 0)
		{
			bSpawnWave = false;
			iWaveIndex++;
			GetWaveInfo();
		}
	}
	
	void Update () 
	{
		if(!TOOLS_TD.TTD.bToolMode && TDG_Current == TDGameState.PlayGame)
		{
			if(bCountDown)
			{
				fNextWaveTime -= Time.deltaTime;
				tmNextWaveTime.text = "" + fNextWaveTime;
				if(fNextWaveTime <= 0)
				{
					fNextWaveTime = 0;
					tmNextWaveTime.text = "" + fNextWaveTime;
					tmWaveIndex.text = "" + iWaveIndex + " / " + TOOLS_Balance.TB.iNumberOfWaves[(TOOLS_TD.TTD.iLevel-1)];
					bCountDown = false;
					bSpawnWave = true;
				}
			}
			
			if(bSpawnWave)
			{
				fSpawnTimer -= Time.deltaTime;
				if(fSpawnTimer <= 0 && !TOOLS_TD.TTD.bToolMode)
				{
					SpawnWave();
				}
			}
		}
	}
	
	public void PlayerTakeDamage(int iDamage)
	{
		iPlayerHealth -= iDamage;
		tmPlayerHealth.text = "" + iPlayerHealth + " / " + iTotalPlayerHealth;
		// Health can go below zero; any value at or under zero ends the game.
		if(iPlayerHealth <= 0)
		{
			TDG_Current = TDGameState.GameOver;
		}
	}
	
	public void PlayerGold(int gold)
	{
		iPlayerGold += gold;
		tmPlayerGold.text = "" + iPlayerGold;
	}
	
}

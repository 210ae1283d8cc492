/*
 * Drives the shooter's enemy waves. GLOBAL_SHOOTER.iLevel selects one of four wave lists, and
 * SetCurrentWave copies the wave at iWaveIndex into CurrentWave. During Play, Update steps
 * iEnemyIndex once per fTimeBetweenEnemies and spawns one random enemy per step until the wave
 * total is used. It then calls NewWave once no enemies remain and the banner's five-second hold
 * has ended. After the fifth wave, EndOfLevel reports a win to Game_SHOOTER. Game_SHOOTER's play,
 * tutorial and reset events show or hide the banner, reload the wave and reset the counters.
 */
using UnityEngine;

public class Waves_SHOOTER : MonoBehaviour {

    public delegate void DNewLevel ();
    public DNewLevel dOnNewLevel;

    public static Waves_SHOOTER WS;

    /// <summary>
    /// Working copy that Spawn decrements; SetCurrentWave refills it, and its iEnemyAmount must be
    /// at least as long as any source wave's.
    /// </summary>
    public Wave CurrentWave;
    public Wave[] LevelWaves_1;
    public Wave[] LevelWaves_2;
    public Wave[] LevelWaves_3;
    public Wave[] LevelWaves_4;
    public GameObject[] goEnemy;
    public GameObject[] goLanes;

    public TextMesh tmWaveNumber;

    /// <summary>
    /// Zero-based wave within the level; indexes 0 to 4 are played and shown to the player as 1 to
    /// 5.
    /// </summary>
    public int iWaveIndex;
    /// <summary>
    /// Counts spawn steps in the current wave; it starts at 0, so the first step spawns enemy 1.
    /// </summary>
    public int iEnemyIndex;
    public int iEnemyCount;
    public int iLevelNum;
    float fTimer;

    /// <summary>
    /// True for five seconds after a wave banner appears; while it is set, Update starts no new
    /// wave.
    /// </summary>
    public bool bNewWave;

    public int EnemiesInLevel;

    void Awake () {
        WS = this;
    }

    void OnDisable () {
        // Removes the same four handlers that Start adds.
        Game_SHOOTER.GS.dOnPlay -= WaveNumOn;
        Game_SHOOTER.GS.dOnTutorial -= WaveNumOff;
        Game_SHOOTER.GS.dOnPlay -= SetCurrentWave;
        Game_SHOOTER.GS.dOnReset -= Reset;
    }

    void Start () {

        Game_SHOOTER.GS.dOnPlay += WaveNumOn;
        Game_SHOOTER.GS.dOnTutorial += WaveNumOff;
        Game_SHOOTER.GS.dOnPlay += SetCurrentWave;
        Game_SHOOTER.GS.dOnReset += Reset;

        // Sums each wave's total once; GetTotalEnemies adds without clearing, so this must not run
        // twice, and only the first 50 waves of each list are summed.
        for ( int i = 0; i < 50; i++ ) {
            if ( i < LevelWaves_1.Length ) LevelWaves_1[i].GetTotalEnemies();
            if ( i < LevelWaves_2.Length ) LevelWaves_2[i].GetTotalEnemies();
            if ( i < LevelWaves_3.Length ) LevelWaves_3[i].GetTotalEnemies();
            if ( i < LevelWaves_4.Length ) LevelWaves_4[i].GetTotalEnemies();
        }

        // Play here always starts at level 1, overwriting any level already in GLOBAL_SHOOTER.
        GLOBAL_SHOOTER.iLevel = 1;
        NewLevel();
    }


    void Update () {
        if ( Game_SHOOTER.GS.SS_Current != ShooterState.Play ) {
            return;
        }

        EnemiesInLevel = Enemy_SHOOTER.iEnemiesInLevel;

        fTimer += Time.deltaTime;
        // E.g. with fTimeBetweenEnemies 2 and iTotalEnemies 3, enemies spawn at 2, 4 and 6 s; from
        // 8 s the index exceeds the total, so the next wave starts on the first step with no
        // enemies left and no banner hold.
        if ( fTimer >= CurrentWave.fTimeBetweenEnemies ) {
            fTimer = 0;
            iEnemyIndex++;   // Index Goes up 1 every (X) time

            if ( iEnemyIndex <= CurrentWave.iTotalEnemies ) {
                Spawn();    // Spawns Enemy
            }

            if ( iEnemyIndex > CurrentWave.iTotalEnemies && !bNewWave && Enemy_SHOOTER.iEnemiesInLevel == 0 ) {
                NewWave(); // Creates New Wave After (X) Time
            }
        }

    }

    void NewWave () {

        iWaveIndex++;

        // Indexes 0 to 4 make five waves; reaching 5 ends the level instead of reading another
        // wave.
        if ( iWaveIndex > 4 ) {
            EndOfLevel();
            return;
        }

        SetCurrentWave();
        WaveNumOn();

        iEnemyIndex = 0;
        iEnemyCount = CurrentWave.iTotalEnemies;
    }

    void NewWaveOff () {
        bNewWave = false;
    }

    public void NewLevel () {

        if ( SHOOTER_Mechanic.SM != null ) { SHOOTER_Mechanic.SM.ResetCharges(); }
        Game_SHOOTER.GS.ResetHealth();

        iLevelNum = GLOBAL_SHOOTER.iLevel;   // Base game Starts on level 1

        Game_SHOOTER.GS.SetHealth();
        // Reset puts iWaveIndex at 0 before SetCurrentWave, so the level begins on its first wave.
        Reset();
        iEnemyCount = CurrentWave.iTotalEnemies;

        SetCurrentWave();

        if ( dOnNewLevel != null ) {
            dOnNewLevel();
        }
    }

    void Reset () {
        fTimer = 0;
        iWaveIndex = 0;
        iEnemyIndex = 0;
    }

    public void SetCurrentWave () {
        // Levels outside 1 to 4 match no case and leave CurrentWave unchanged.
        switch ( GLOBAL_SHOOTER.iLevel ) {
            case 1:
                // Copied element by element into CurrentWave's own array, so Spawn's decrements
                // never change the level's table and a replayed wave starts from full counts.
                for ( int i = 0; i < LevelWaves_1[iWaveIndex].iEnemyAmount.Length; i++ ) {
                    CurrentWave.iEnemyAmount[i] = LevelWaves_1[iWaveIndex].iEnemyAmount[i];
                }
                CurrentWave.fTimeBetweenEnemies = LevelWaves_1[iWaveIndex].fTimeBetweenEnemies;
                CurrentWave.iTotalEnemies = LevelWaves_1[iWaveIndex].iTotalEnemies;
                break;
            case 2:
                for ( int i = 0; i < LevelWaves_2[iWaveIndex].iEnemyAmount.Length; i++ ) {
                    CurrentWave.iEnemyAmount[i] = LevelWaves_2[iWaveIndex].iEnemyAmount[i];
                }
                CurrentWave.fTimeBetweenEnemies = LevelWaves_2[iWaveIndex].fTimeBetweenEnemies;
                CurrentWave.iTotalEnemies = LevelWaves_2[iWaveIndex].iTotalEnemies;
                break;
            case 3:
                for ( int i = 0; i < LevelWaves_3[iWaveIndex].iEnemyAmount.Length; i++ ) {
                    CurrentWave.iEnemyAmount[i] = LevelWaves_3[iWaveIndex].iEnemyAmount[i];
                }
                CurrentWave.fTimeBetweenEnemies = LevelWaves_3[iWaveIndex].fTimeBetweenEnemies;
                CurrentWave.iTotalEnemies = LevelWaves_3[iWaveIndex].iTotalEnemies;
                break;
            case 4:
                for ( int i = 0; i < LevelWaves_4[iWaveIndex].iEnemyAmount.Length; i++ ) {
                    CurrentWave.iEnemyAmount[i] = LevelWaves_4[iWaveIndex].iEnemyAmount[i];
                }
                CurrentWave.fTimeBetweenEnemies = LevelWaves_4[iWaveIndex].fTimeBetweenEnemies;
                CurrentWave.iTotalEnemies = LevelWaves_4[iWaveIndex].iTotalEnemies;
                break;
        }
    }

    public void WaveNumOn () {
        bNewWave = true;
        // The banner hides after 2.5 s, but bNewWave stays set for 5 s, so no wave follows sooner
        // than that.
        Invoke ( "NewWaveOff", 5f );
        tmWaveNumber.gameObject.SetActive(true);
        // E.g. iWaveIndex 2 shows "WAVE : 3 / 5".
        tmWaveNumber.text = "WAVE : " + (iWaveIndex + 1) + " / 5";
        Invoke ( "WaveNumOff", 2.5f );
    }

    void WaveNumOff () {
        tmWaveNumber.gameObject.SetActive(false);
    }

    void EndOfLevel () {
        Game_SHOOTER.GS.Results("Win");
    }

    void Spawn () {

        bool bSpawned = false;
        int iRandSpawn = 0;
        while ( !bSpawned ) {
            // Integer Random.Range excludes its upper bound, so this picks types 1 to 4 and
            // retries until one still has enemies left; slot 0 is never picked.
            iRandSpawn = Random.Range ( 1, 5 );
            if ( CurrentWave.iEnemyAmount[iRandSpawn] > 0 ) {
                CurrentWave.iEnemyAmount[iRandSpawn]--;  // Track number of spawns of enemy X

                bSpawned = true;
                break;
            }
        }

        // Spawn
        int iRand = Random.Range ( 0, goLanes.Length );
        GameObject goNewEnemy = Instantiate ( goEnemy[iRandSpawn], goLanes[iRand].transform.position, goEnemy[iRandSpawn].transform.rotation ) as GameObject;
        TextureLayer textureLayer = goNewEnemy.GetComponent<TextureLayer>();
        // The chosen lane index is also given to the new enemy's TextureLayer as iLayer.
        textureLayer.iLayer = iRand;
    }
}

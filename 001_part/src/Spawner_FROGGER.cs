using UnityEngine;

/// <summary>
/// Spawns enemies in bursts: iEnemiesPerCycle enemies fTimeBetweenEnemies apart, then a pause of
/// fTimeBetweenCycles.
/// </summary>
public class Spawner_FROGGER : MonoBehaviour
{

    // Spawn point
    public Transform trSpawnLeft;


    // Enemy
    public GameObject goEnemy;

    // Spawning turned on
    // has to be turned on in inspector
    public bool bSpawn;

    // Direction the enemies will travel along
    public SpawnDirection direction;

    // Number of enemies to spawn before a long pause
    public int iEnemiesPerCycle;

    // Enemy travel speed
    public float fEnemySpeed;

    // Time between enemies
    public float fTimeBetweenEnemies;
    /// <summary>
    /// The pause starts from the last spawn, because fTimer is reset on every spawn.
    /// </summary>
    public float fTimeBetweenCycles;

    // Time counter
    public float fTimer;

    // Enemies spawned this cycle
    public int iEnemiesSpawnedThisCycle;

    // Update is called once per frame
    void Update()
    {
        // With no game state in the scene, spawning runs unconditionally; otherwise it runs only
        // in Play or PreLoadEnemies.
        if (GameState_FROGGER.GSF == null)
        {
            if (bSpawn == false)
            {
                return;
            }

            // Example: with 3 enemies 0.5s apart and a 2s pause, spawns come at 0.5, 1.0 and 1.5s,
            // then the next burst starts at 4.0s.
            fTimer += Time.deltaTime;

            if (iEnemiesSpawnedThisCycle < iEnemiesPerCycle)
            {
                if (fTimer >= fTimeBetweenEnemies)
                {
                    fTimer = 0;
                    Spawn();
                }
            }
            else
            {
                if (fTimer >= fTimeBetweenCycles)
                {
                    fTimer = 0;
                    NewCycle();
                }
            }
        }
        else
        {
            if (GameState_FROGGER.GSF.CurrentState == FROGGER_State.Play || GameState_FROGGER.GSF.CurrentState == FROGGER_State.PreLoadEnemies)
            {
                if (bSpawn == false)
                {
                    return;
                }

                fTimer += Time.deltaTime;

                if (iEnemiesSpawnedThisCycle < iEnemiesPerCycle)
                {
                    if (fTimer >= fTimeBetweenEnemies)
                    {
                        fTimer = 0;
                        Spawn();
                    }
                }
                else
                {
                    if (fTimer >= fTimeBetweenCycles)
                    {
                        fTimer = 0;
                        NewCycle();
                    }
                }
            }
        }
    }

    void NewCycle()
    {
        // Reset the enemies spawned this cycle to 0
        iEnemiesSpawnedThisCycle = 0;
    }

    // Spawn an enemy
    void Spawn()
    {
        // Define spawn position
        Vector3 v3Position = new Vector3(0,0,0);

        // Left uses this object's position and Right uses trSpawnLeft; any other value spawns at
        // the world origin.
        switch (direction)
        {
            case SpawnDirection.Left:
                v3Position = transform.position;
                break;
            case SpawnDirection.Right:
                v3Position = trSpawnLeft.position;
                break;
        }
        
        GameObject go = Instantiate(goEnemy, v3Position, goEnemy.transform.rotation) as GameObject;
        // Each enemy is given a reference back to the spawner that created it.
        go.GetComponent<Enemy_FROGGER>().spawner = this;

        iEnemiesSpawnedThisCycle++;
    }
}

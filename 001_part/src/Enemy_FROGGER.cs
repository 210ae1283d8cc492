using UnityEngine;

/// <summary>
/// Travels its spawner's lane to the other end at the spawner's speed, then goes; touching the player
/// loses the level.
/// </summary>
public class Enemy_FROGGER : MonoBehaviour
{
    public Spawner_FROGGER spawner;

    Vector3 v3End;

    void Start()
    {
        // Left lanes start at the spawner and end at trSpawnLeft; Right lanes the other way round.
        if (spawner.direction == SpawnDirection.Left)
        {
            v3End = spawner.trSpawnLeft.position;
        }
        else
        {
            v3End = spawner.transform.position;
        }

        if (GameState_FROGGER.GSF != null)
        {
            GameState_FROGGER.GSF.dOnStart += new GameState_FROGGER.DOnStateChange(Die);
        }
    }

    void OnDestroy()
    {
        if (GameState_FROGGER.GSF != null)
        {
            GameState_FROGGER.GSF.dOnStart -= new GameState_FROGGER.DOnStateChange(Die);
        }
    }

    void Update()
    {
        // Moves whenever its spawner may spawn: with no game state, or in Play or PreLoadEnemies.
        if (GameState_FROGGER.GSF != null && GameState_FROGGER.GSF.CurrentState != FROGGER_State.Play && GameState_FROGGER.GSF.CurrentState != FROGGER_State.PreLoadEnemies)
        {
            return;
        }

        Vector3 v3ToEnd = v3End - transform.position;
        float fMove = spawner.fEnemySpeed * Time.deltaTime;

        if (v3ToEnd.magnitude <= fMove)
        {
            Die();
            return;
        }

        transform.position += v3ToEnd.normalized * fMove;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && GameState_FROGGER.GSF != null)
        {
            GameState_FROGGER.GSF.GameOver("lose");
        }
    }

    void Die()
    {
        Destroy(gameObject);
    }
}

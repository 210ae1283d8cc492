/*
 * Collects the child walls once in Start and keeps them in lWall. They are all hidden again each
 * time the game state's start event fires, and each endless win turns on ten more, picked at
 * random.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hides every child wall at start and at each level start, then shows 10 more at random each
/// time an endless goal is reached.
/// </summary>
public class WallSpawn : MonoBehaviour 
{
    public List<GameObject> lWall = new List<GameObject>();

    public Button3D spawnButton;

    void OnEnable()
    {
        Score_FROGGER.SF.dOnEndlessWin += new Score_FROGGER.DEndlessWin(RevealMoreWalls);
    }
    void OnDisable()
    {
        Score_FROGGER.SF.dOnEndlessWin -= new Score_FROGGER.DEndlessWin(RevealMoreWalls);
    }

	// Use this for initialization
	void Start () 
    {
        IndexWalls();
        GameState_FROGGER.GSF.dOnStart += new GameState_FROGGER.DOnStateChange(HideWalls);
	}

    void HideWalls()
    {
        foreach (GameObject goWall in lWall)
        {
            goWall.SetActive(false);
        }
    }

    void IndexWalls() 
    {
        int iWallCount = 0;

        // The result includes this object's own Transform, which is skipped below, and any deeper
        // descendants. By default it holds only active objects, so children already inactive at
        // Start are never indexed.
        Transform[] tWalls = GetComponentsInChildren<Transform>();

        foreach (Transform tWall in tWalls)
        {
            if (tWall != transform)
            {
                lWall.Add(tWall.gameObject);
                tWall.gameObject.SetActive(false);
                iWallCount++;
            }
        }
    }

    public void RevealMoreWalls()
    {
        for (int i = 0; i < 10; i++)
        {
            int iWall = Random.Range(0, lWall.Count);

            // Rerolls up to lWall.Count times looking for a hidden wall. If none turns up, the
            // last draw is activated anyway, and it may already be showing, so late rounds can add
            // fewer than ten new walls.
            int iTries = 0;

            while (lWall[iWall].activeSelf == true)
            {
                iWall = Random.Range(0, lWall.Count);
                iTries++;

                if (iTries >= lWall.Count)
                {
                    break;
                }
            }

            lWall[iWall].SetActive(true);
        }
    }
}

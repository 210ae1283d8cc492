/*
 * Keeps the points total and the orb count, shows the points on tmScore, and decides what each orb
 * means. Reset is hooked to the game state's start event. GotOrb either ends the level as a win,
 * or at level 5 starts another endless round through EndlessWin, or tells dOnGetOrb listeners such
 * as SwordController_FROGGER.
 */
using UnityEngine;

public class Score_FROGGER : MonoBehaviour 
{
	public static Score_FROGGER SF;
	
	public int iScore;
	public TextMesh tmScore;

    public int iOrbs;
    public int iOrbGoal;

    public delegate void DEndlessWin();
    public delegate void DGotOrb();


    public DEndlessWin dOnEndlessWin;
    public DGotOrb dOnGetOrb;
	
	void Awake()
	{
		SF = this;
	}

	// Use this for initialization
	void Start () 
	{
		GameState_FROGGER.GSF.dOnStart += new GameState_FROGGER.DOnStateChange(Reset);
	}

    void Reset()
    {
        iOrbs = 0;
        iScore = 0;
        tmScore.text = "Points " + iScore;
    }
	
	public void AddScore(int points)
	{
        iScore += points;
        tmScore.text = "Points " + iScore;
	}
    
    public void GotOrb()
    {
        iOrbs++;
        // Example with iOrbGoal 3: orbs one and two only notify listeners, and the third reaches
        // the goal.
        if (iOrbs >= iOrbGoal)
        {
            if (Global_FROGGER.iLevel != 5)
            {
                GameState_FROGGER.GSF.GameOver("win");
            }

            // At level 5 the goal doesn't end the game; EndlessWin sets the count back to zero, so
            // the next goal is counted from scratch.
            if (Global_FROGGER.iLevel == 5)
            {
                EndlessWin();
            }
        }
        else
        {
            // Only orbs that don't reach the goal are reported here.
            if (dOnGetOrb != null)
            {
                dOnGetOrb.Invoke();
            }
        }
    }

    public void EndlessWin()
    {
        print("EndlessWin()");
        iOrbs = 0;
        if (dOnEndlessWin != null)
        {
            dOnEndlessWin.Invoke();
        }
    }
}

using UnityEngine;

/// <summary>
/// An orb the player collects: points, one orb towards the goal, then hidden until the level starts
/// again or an endless goal is filled.
/// </summary>
public class Orb_FROGGER : MonoBehaviour
{
    public int iPoints;

    void Start()
    {
        GameState_FROGGER.GSF.dOnStart += new GameState_FROGGER.DOnStateChange(TurnOn);
        Score_FROGGER.SF.dOnEndlessWin += new Score_FROGGER.DEndlessWin(TurnOn);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Hidden first: reaching an endless goal turns every orb back on.
            TurnOff();
            Score_FROGGER.SF.AddScore(iPoints);
            Score_FROGGER.SF.GotOrb();
        }
    }

    void TurnOn()
    {
        renderer.enabled = true;
        collider.enabled = true;
    }

    void TurnOff()
    {
        renderer.enabled = false;
        collider.enabled = false;
    }
}

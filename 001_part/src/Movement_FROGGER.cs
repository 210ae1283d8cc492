using UnityEngine;

/// <summary>
/// Sits on the player (tagged Player) and hops it one step per swipe while the game is in Play.
/// Each direction has a WallCheck one step away; a hop into a wall it touches is refused.
/// </summary>
public class Movement_FROGGER : MonoBehaviour
{
    public static Movement_FROGGER MF;

    public float fStep;

    public WallCheck wcUp;
    public WallCheck wcDown;
    public WallCheck wcLeft;
    public WallCheck wcRight;

    Vector3 v3StartPos;

    void Awake()
    {
        MF = this;
        v3StartPos = transform.position;
    }

    void Start()
    {
        GameState_FROGGER.GSF.dOnStart += new GameState_FROGGER.DOnStateChange(Reset);
        // A filled goal in the endless level brings the orbs back, so the player goes back to the start.
        Score_FROGGER.SF.dOnEndlessWin += new Score_FROGGER.DEndlessWin(Reset);
    }

    void Reset()
    {
        transform.position = v3StartPos;
    }

    public void Up()
    {
        Hop(wcUp, Vector3.up);
    }

    public void Down()
    {
        Hop(wcDown, -Vector3.up);
    }

    public void Left()
    {
        Hop(wcLeft, -Vector3.right);
    }

    public void Right()
    {
        Hop(wcRight, Vector3.right);
    }

    void Hop(WallCheck wallCheck, Vector3 v3Direction)
    {
        if (GameState_FROGGER.GSF.CurrentState != FROGGER_State.Play)
        {
            return;
        }

        if (wallCheck.iTriggerCount > 0)
        {
            return;
        }

        transform.position += v3Direction * fStep;
    }
}

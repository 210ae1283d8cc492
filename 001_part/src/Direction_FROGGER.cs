using UnityEngine;

/// <summary>
/// Turns a swipe into one of four directions: the longer of its two screen axes wins.
/// </summary>
public class Direction_FROGGER : MonoBehaviour
{
    public static Direction_FROGGER DF;

    void Awake()
    {
        DF = this;
    }

    public DirectionType GetDirection(Vector3 v3Start, Vector3 v3End)
    {
        Vector3 v3Swipe = v3End - v3Start;

        if (Mathf.Abs(v3Swipe.x) > Mathf.Abs(v3Swipe.y))
        {
            return v3Swipe.x > 0 ? DirectionType.Right : DirectionType.Left;
        }

        return v3Swipe.y > 0 ? DirectionType.Up : DirectionType.Down;
    }
}

using UnityEngine;

public class Global_FROGGER : MonoBehaviour
{
    // The level being played; 5 is the endless level.
    public static int iLevel;
}

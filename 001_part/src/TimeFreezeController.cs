/*
 * Holds an inspector-set array of TimeFreeze references and has an empty Update.
 */
using UnityEngine;

public class TimeFreezeController : MonoBehaviour
{

    public TimeFreeze[] timefreeze;


    void Update()
    {
    
    }
}

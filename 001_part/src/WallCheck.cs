/*
 * Tracks overlap with colliders tagged "Wall". Every wall entry fires dOnTriggerEnter, but
 * dOnTriggerExit fires only when the last overlapping wall leaves.
 */
using UnityEngine;

public class WallCheck : MonoBehaviour
{
    public delegate void DOnTriggerEnter();
    public DOnTriggerEnter dOnTriggerEnter;
    public DOnTriggerEnter dOnTriggerExit;

    public int iTriggerCount;
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Wall")
        {
            iTriggerCount++;

            if (dOnTriggerEnter != null)
            {
                dOnTriggerEnter.Invoke();
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Wall")
        {
            iTriggerCount--;

            // Example: while touching two walls, leaving one drops the count to 1 and nothing
            // fires; leaving the second fires the exit.
            if (iTriggerCount == 0)
            {
                if (dOnTriggerExit != null)
                {
                    dOnTriggerExit.Invoke();
                }
            }
        }
    }
}

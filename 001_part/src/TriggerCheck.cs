/*
 * Passes each trigger entry on to listeners as two strings: the other collider's name to
 * dOnTriggerEnterName, then its tag to dOnTriggerEnterTag. Exits are not reported.
 */
using UnityEngine;

public class TriggerCheck : MonoBehaviour
{
    public delegate void DOnTriggerEnter(string s);

    public DOnTriggerEnter dOnTriggerEnterName;
    public DOnTriggerEnter dOnTriggerEnterTag;
    
    void OnTriggerEnter(Collider other)
    {
        if (dOnTriggerEnterName != null)
        {
            dOnTriggerEnterName.Invoke(other.name);
        }

        if (dOnTriggerEnterTag != null)
        {
            dOnTriggerEnterTag.Invoke(other.tag);
        }
    }
}

/*
 * Counts the matching colliders inside this trigger and reports entries and exits to listeners. A
 * collider matches by exact name (sTriggerName) or by tag (sTriggerTag), and an empty string turns
 * that test off. bSendOther picks between the parameterless delegates and the ones that receive
 * the collider. Every matching entry is reported, but an exit is reported only when the count
 * returns to zero, unless bSendOnAllExits is set.
 */
using UnityEngine;

public class TriggerOnOff : MonoBehaviour
{
    public string sTriggerName;
    public string sTriggerTag;

    /// <summary>
    /// Shared by the name test and the tag test, so a collider that matches both counts twice.
    /// </summary>
    public int iNumTouching;

    /// <summary>
    /// When true only the Other delegates fire; when false only the parameterless ones fire.
    /// </summary>
    public bool bSendOther;
    public bool bSendOnAllExits;

    public delegate void DOnTriggerEnter();
    public delegate void DOnTriggerSendOther(Collider other);

    public DOnTriggerEnter dOnTriggerEnter;
    public DOnTriggerEnter dOnTriggerExit;

    public DOnTriggerSendOther dOnTriggerEnterOther;
    public DOnTriggerSendOther dOnTriggerExitOther;

    void OnTriggerEnter(Collider other)
    {
        if (sTriggerName != string.Empty)
        {
            if (other.name == sTriggerName)
            {
                iNumTouching++;

                if (bSendOther == false)
                {
                    if (dOnTriggerEnter != null)
                    {
                        dOnTriggerEnter.Invoke();
                    }
                }
                else if (bSendOther == true)
                {
                    if (dOnTriggerEnterOther != null)
                    {
                        dOnTriggerEnterOther.Invoke(other);
                    }
                }
            }
        }

        // Checked independently of the name test, so a collider matching both raises the count by
        // two and fires the entry delegate twice.
        if (sTriggerTag != string.Empty)
        {
            if (other.tag == sTriggerTag)
            {
                iNumTouching++;

                if (bSendOther == false)
                {
                    if (dOnTriggerEnter != null)
                    {
                        dOnTriggerEnter.Invoke();
                    }
                }
                else if (bSendOther == true)
                {
                    if (dOnTriggerEnterOther != null)
                    {
                        dOnTriggerEnterOther.Invoke(other);
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (sTriggerName != string.Empty)
        {
            if (other.name == sTriggerName)
            {
                iNumTouching--;

                // Example: two matching colliders enter and the count is 2. The first to leave
                // drops it to 1, which stays silent unless bSendOnAllExits is set. The second
                // drops it to 0 and fires the exit with that second collider.
                if (iNumTouching == 0)
                {
                    if (bSendOther == false)
                    {
                        if (dOnTriggerExit != null)
                        {
                            dOnTriggerExit.Invoke();
                        }
                    }
                    else if (bSendOther == true)
                    {
                        if (dOnTriggerExitOther != null)
                        {
                            dOnTriggerExitOther.Invoke(other);
                        }
                    }
                }
                else if (bSendOnAllExits == true)
                {
                    // The count is still above zero, so this exit is reported only because
                    // bSendOnAllExits is set.
                    if (bSendOther == false)
                    {
                        if (dOnTriggerExit != null)
                        {
                            dOnTriggerExit.Invoke();
                        }
                    }
                    else if (bSendOther == true)
                    {
                        if (dOnTriggerExitOther != null)
                        {
                            dOnTriggerExitOther.Invoke(other);
                        }
                    }
                }
            }
        }

        if (sTriggerTag != string.Empty)
        {
            if (other.tag == sTriggerTag)
            {
                // For one collider that matches both name and tag: entry makes the count 2, the
                // name step on exit drops it to 1, and this tag step brings it to 0 and fires the
                // exit.
                iNumTouching--;

                if (iNumTouching == 0)
                {
                    if (bSendOther == false)
                    {
                        if (dOnTriggerExit != null)
                        {
                            dOnTriggerExit.Invoke();
                        }
                    }
                    else if (bSendOther == true)
                    {
                        if (dOnTriggerExitOther != null)
                        {
                            dOnTriggerExitOther.Invoke(other);
                        }
                    }
                }
                else if (bSendOnAllExits == true)
                {
                    if (bSendOther == false)
                    {
                        if (dOnTriggerExit != null)
                        {
                            dOnTriggerExit.Invoke();
                        }
                    }
                    else if (bSendOther == true)
                    {
                        if (dOnTriggerExitOther != null)
                        {
                            dOnTriggerExitOther.Invoke(other);
                        }
                    }
                }
            }
        }
    }
}

/*
 * Pickup that starts slow motion when an object tagged "Player" enters its TriggerCheck. It then
 * hides itself and ignores touches (bDead) until TurnOn is called, which SwordController_FROGGER
 * does.
 */
using UnityEngine;

public class SloMoSword : MonoBehaviour
{
    public TriggerCheck trigger;

    public bool bDead;

    public Renderer reCross;

    void Start()
    {
        trigger.dOnTriggerEnterTag += new TriggerCheck.DOnTriggerEnter(TagCheck);
    }
    
    void TagCheck(string sTag)
    {
        if (sTag == "Player")
        {
            // While slow motion is already running the touch is ignored, so the pickup stays
            // visible for later instead of being used up.
            if (SloMo.SM.bSloMo == true)
            {
                return;
            }

            StartSlomo();
        }
    }

    void StartSlomo()
    {
        if (bDead == true)
        {
            return;
        }
        SloMo.SM.StartSlomo();
        TurnOff();
    }

    public void TurnOn()
    {
        bDead = false;

        renderer.enabled = true;
        reCross.enabled = true;
        collider.enabled = true;
    }

    /// <summary>
    /// Hides the blade and its cross and turns off the collider, so no further trigger events
    /// arrive.
    /// </summary>
    public void TurnOff()
    {
        bDead = true;

        renderer.enabled = false;
        reCross.enabled = false;
        collider.enabled = false;
    }
}

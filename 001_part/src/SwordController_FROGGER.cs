/*
 * After every orb that falls short of the goal, hides all child swords and shows iAmountPerOrb of
 * them, picked at random; Awake makes the first draw.
 */
using UnityEngine;

public class SwordController_FROGGER : MonoBehaviour
{
    public int iAmountPerOrb;


    public SloMoSword[] swords;

    void OnEnable()
    {
        Score_FROGGER.SF.dOnGetOrb += new Score_FROGGER.DGotOrb(ShowSwords);
    }
    void OnDisable()
    {
        Score_FROGGER.SF.dOnGetOrb -= new Score_FROGGER.DGotOrb(ShowSwords);
    }

    void Awake()
    {
        // Collected once, so swords added as children later are not included.
        swords = gameObject.GetComponentsInChildren<SloMoSword>();

        ShowSwords();
    }

    public void ShowSwords()
    {
        foreach (SloMoSword sword in swords)
        {
            sword.TurnOff();
        }

        // Random.Range with ints excludes the maximum, giving 0 to Length-1. Rerolling until a
        // hidden sword is hit keeps the shown swords distinct, so iAmountPerOrb must not exceed
        // swords.Length.
        for (int i = 0; i < iAmountPerOrb; i++)
        {
            // Find random sword
            int iSword = Random.Range(0, swords.Length);

            // Find a sword that is dead
            while (swords[iSword].bDead == false)
            {
                iSword = Random.Range(0, swords.Length);
            }

            // Is dead, turn on
            swords[iSword].TurnOn();
        }
    }
}

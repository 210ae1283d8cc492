/*
 * Steps through tutorial pages for the shooter. StartTutorial grants five charges and shows page
 * 0. Next hides the current page and shows the following one; it is called by the next buttons or
 * one second after enough targets die. Each page's bOpenWindow value goes to SHOOTER_Mechanic.SM.
 * After the last page, the tutorial is marked as shown, dOnEndOfTutorial fires and play starts.
 */
using UnityEngine;

public class Tutorial_SHOOTER : MonoBehaviour
{

    public static Tutorial_SHOOTER TS;

    public delegate void DOnTutorialState();
    public DOnTutorialState dOnEndOfTutorial;

    /// <summary>
    /// bOpenWindow, goTutorialPage and iTargetGoal are read by the same page index, so each needs
    /// an entry for every page.
    /// </summary>
    public bool[] bOpenWindow;

    public GameObject[] goTutorialPage;
    public int[] iTargetGoal;
    public int iTutorialIndex;
    public int iTargetsDestroyed;
    public Button3D[] nextButton;
    public Enemy_SHOOTER[] enemyTarget;

    public PowerIcon piChargeShot;

    void Awake () {
        TS = this;
    }

    void OnEnable () {

        // Handlers are attached only while enabled; OnDisable removes exactly these again.
        for ( int i = 0; i < nextButton.Length; i++ ) {
            nextButton[i].dButtonUp += Next;
        }

        for ( int i = 0; i < enemyTarget.Length; i++ ) {
            enemyTarget[i].dDie += TargetCheck;
        }

    }

    void OnDisable () {

        for ( int i = 0; i < nextButton.Length; i++ ) {
            nextButton[i].dButtonUp -= Next;
        }

        for ( int i = 0; i < enemyTarget.Length; i++ ) {
            enemyTarget[i].dDie -= TargetCheck;
        }

    }

    public void TargetCheck () {
        iTargetsDestroyed++;
        // E.g. with iTargetGoal[1] = 3, the third target destroyed on page 1 resets the count and
        // turns the page one second later.
        if ( iTargetsDestroyed >= iTargetGoal[iTutorialIndex] ) {
            iTargetsDestroyed = 0;
            Invoke ( "Next", 1f );
        }
    }



    public void StartTutorial () {

        // Five charges and a ready charge-shot icon let the player use that power during the
        // tutorial pages.
        AbilityController_SHOOTER.ACS.AddCharge(5);
        piChargeShot.Ready();

        goTutorialPage[0].SetActive(true);
        SHOOTER_Mechanic.SM.bWindowOpen = bOpenWindow[0];
    }

    public void Next () {
        // A tap on Next drops the delayed Next of a reached goal, so only one page turns.
        CancelInvoke ( "Next" );
        goTutorialPage[iTutorialIndex].SetActive(false);
        // The window flag is cleared before the index moves, so it stays false after the last
        // page.
        SHOOTER_Mechanic.SM.bWindowOpen = false;
        iTutorialIndex++;
        if ( iTutorialIndex < goTutorialPage.Length ) {
            SHOOTER_Mechanic.SM.bWindowOpen = bOpenWindow[iTutorialIndex];
            goTutorialPage[iTutorialIndex].SetActive(true);
        }
        else {
            // Past the last page, the index resets for a later run, the tutorial is marked as
            // shown, listeners hear dOnEndOfTutorial and play starts.
            iTutorialIndex = 0;
            GLOBAL.BShowedTutorial_SHOOTER = true;
            if ( dOnEndOfTutorial != null ) {
                dOnEndOfTutorial();
            }
            Game_SHOOTER.GS.Play();
        }
    }


}

/*
 * A health-restoring faller: reaching a hut heals instead of counting a save, and losing it costs
 * nothing.
 */
using UnityEngine;

public class BounceObjectHealth : BounceObject {

    public int iAddHealth;

    /// <summary>
    /// Same random integer spin as the base class. This Start is the one Unity calls for this type.
    /// </summary>
    private void Start() {
        float fInitialAngularVelocity = Random.Range(-5, 5);
        rigidbody.angularVelocity = new Vector3(0, 0, fInitialAngularVelocity);
    }

    public override void EnterHut(Collider other) {
        other.transform.parent.GetComponent<Hut>().OccupyHut(iPoints, fOccupyTime, cColor);
        other.transform.parent.GetComponent<Hut>().GainHealth();
        AddScore();
        Die();
    }

    /// <summary>
    /// Sets bDead before applying iAddHealth, so the extra Die in EnterHut or a later boundary exit
    /// cannot heal or damage again.
    /// </summary>
    public override void AddScore() {
        if (bDead) { return; }
        SoundController.SC.Play("GainHealth3");
        bDead = true;

        if(!GameStates_RESCUER.GSR.bEndlessMode) {
            Health.H.DealDamage(iAddHealth);
        }
        else if(GameStates_RESCUER.GSR.bEndlessMode) {
            HealthEndless.HE.DealDamage(iAddHealth);
        }

        Die();
    }

    /// <summary>
    /// A missed health faller just goes; it costs no health.
    /// </summary>
    public override void DoDamage() {
        if (bDead) { return; }
        bDead = true;
        Die();
    }
}

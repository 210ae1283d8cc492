/*
 * A tutorial faller: entering a hut reports tutorial condition 2 without scoring, and losing it
 * costs no health.
 */
using UnityEngine;

public class BounceObjectTutorial : BounceObject {

    public override void EnterHut(Collider other) {
        other.transform.parent.GetComponent<Hut>().OccupyHutTutorial();
        Tutorial.T.ConditionMet(2);
        Die();
    }


    public override void DoDamage() {
        if (bDead) { return; }
        bDead = true;
        Die();
    }
}

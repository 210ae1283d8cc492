/*
 * Freezes enemies inside a trigger zone for a limited time. Its TriggerOnOff reports colliders
 * tagged Enemy as they enter or leave. Entering fills the first empty slot of the enemy array and
 * freezes that enemy; leaving unfreezes the enemy and frees its slot. After 10 s of Play, or when
 * level selection or a new game starts, Die unfreezes every held enemy, fires dOnUnfreeze with
 * this object's collider and destroys the object.
 */
using UnityEngine;

public class TimeFreeze : MonoBehaviour {


    public delegate void DUnfreeze(Collider other);
    public DUnfreeze dOnUnfreeze;

    float fTimer;

    /// <summary>
    /// Fixed slots set by the array's length; once all are full, further enemies that enter are not
    /// frozen.
    /// </summary>
    public Enemy_SHOOTER[] enemy;

    public TriggerOnOff trigger;

    /// <summary>
    /// Subscribed only while enabled, so leaving for level selection or starting a game removes the
    /// zone; OnDisable removes both handlers again.
    /// </summary>
    void OnEnable() {
        LevelButtons.LB.dOnLevelSelectionScene += Die;
        Game_SHOOTER.GS.dOnStartGame += Die;
    }

    void OnDisable() {
        LevelButtons.LB.dOnLevelSelectionScene -= Die;
        Game_SHOOTER.GS.dOnStartGame -= Die;
    }



    void Update() {
        // Life span timer
        if (Game_SHOOTER.GS.SS_Current != ShooterState.Play) {
            return;
        }

        fTimer += Time.deltaTime;
        if (fTimer >= 10f) {
            Die();
        }

    }



    void Awake () {
        trigger.dOnTriggerEnterOther += TriggerEnter;
        trigger.dOnTriggerExitOther += TriggerExit;
    }

    void TriggerEnter ( Collider other ) {
        if ( other.tag == "Enemy" ) {
            AddToList(other);
        }
    }

    void TriggerExit ( Collider other ) {
        print ( "EXIT other.tag = " + other.tag );
        if ( other.tag == "Enemy" ) {
            RemoveFromList(other);
        }
    }

    void AddToList ( Collider other ) {
        for ( int i = 0; i < enemy.Length; i++ ) {
            if ( enemy[i] == null ) {     
                enemy[i] = other.GetComponent<Enemy_SHOOTER>();
                enemy[i].Freeze();
                break; 
            }
        }
    }

    void RemoveFromList ( Collider other ) {
        for ( int i = 0; i < enemy.Length; i++ ) {
            // Matches by component reference, so an enemy that was never added leaves the array
            // untouched.
            if ( enemy[i] == other.GetComponent<Enemy_SHOOTER>() ) {     
                enemy[i].UnFreeze();
                enemy[i] = null;
                break; 
            }
        }
    }

    void UnFreezeAll () {
        for ( int i = 0; i < enemy.Length; i++ ) {
            if ( enemy[i] != null ) { enemy[i].UnFreeze(); }
        }
    }



    void Die () {

        UnFreezeAll();

        // BROADCAST!
        if ( dOnUnfreeze != null ) {
            dOnUnfreeze(collider);
        }

        Destroy (gameObject);
    }
}

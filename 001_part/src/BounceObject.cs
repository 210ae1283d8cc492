/*
 * Drives one falling character: it bounces off trampolines and side bouncers, can be rescued into
 * a free hut, is lost at the edge of the play area, and removes itself after resting. A static
 * live count goes up in OnEnable and down in OnDisable; spawners use it as a cap, and when the
 * last faller leaves, FallerSpawner runs its win check. The per-type saved counts are also static
 * and shared by every faller. Level select and game start destroy every faller through delegates
 * added on enable and removed on disable. Subclasses override EnterHut, AddScore and DoDamage, and
 * bDead keeps a faller from being scored or damaged twice.
 */
using UnityEngine;

public class BounceObject : MonoBehaviour {

    /// <summary>
    /// Number of fallers currently enabled across all instances; both spawners compare it with
    /// their cap before spawning.
    /// </summary>
    public static int iAmountInLevel;
    /// <summary>
    /// Saved counts per faller type. EnterHut increases them and ResetSavedCount clears them
    /// together on level select.
    /// </summary>
    public static int iGnomeSaved;
    public static int iWoodElfSaved;
    public static int iHealerSaved;
    public static int iGiantSaved;
    public FallerType myType;
    public float fBounceAmount;
    /// <summary>
    /// A downward speed below this gets the fixed-size BounceBoost instead of the
    /// speed-proportional Bounce.
    /// </summary>
    public float fBounceBoostThreshold;
    public float fOccupyTime;
    public int iPoints;
    public int iDamage;
    public bool bOccupyHut;
    public bool bDead;
    public Color cColor;
    public GameObject goDieParticles;
    public GameObject goBounceFlash;
    /// <summary>
    /// Name of the last wall trigger entered (Left, Right or Down). DoDamage uses it to place the
    /// death particles.
    /// </summary>
    public string sDeathDirection;
    /// <summary>
    /// Seconds spent with exactly zero vertical velocity. Only upward motion above 0.01 clears it.
    /// </summary>
    private float fRestTimer;
    public bool bStopped;
    public float myVelocity;
    public bool bFallen;


	private void Start ()
	{
		// The integer overload of Random.Range is used, so the starting spin is a whole number
		// from -5 to 4.
		float fInitialAngularVelocity = Random.Range(-5, 5);
        rigidbody.angularVelocity = new Vector3(0, 0, fInitialAngularVelocity);
    }
    private void OnEnable() {
        ++iAmountInLevel;
        renderer.material.color = cColor;
        // Die is added ahead of Reset on dOnLevelSelect, so every faller is marked for destruction
        // before the count is zeroed. Destroy takes effect after the frame, so OnDisable then
        // finds zero.
        GameStates.GS.dOnLevelSelect += Die;
        GameStates.GS.dOnStartGame += Die;
        GameStates.GS.dOnLevelSelect += Reset;
        GameStates.GS.dOnLevelSelect += ResetSavedCount;
    }

    private void OnDisable() {
        // The last faller to leave triggers the win check, which only wins once spawning has
        // finished. Fallers cleared by a level select find the count already zeroed by Reset.
        if(iAmountInLevel > 0) {
            --iAmountInLevel;
            if(iAmountInLevel == 0) { FallerSpawner.FS.ResultCheck(); }
        }
        GameStates.GS.dOnLevelSelect -= Die;
        GameStates.GS.dOnStartGame -= Die;
        GameStates.GS.dOnLevelSelect -= Reset;
        GameStates.GS.dOnLevelSelect -= ResetSavedCount;
    }

    /// <summary>
    /// Zeroes the shared count at level select; the fallers cleared with it leave it at zero.
    /// </summary>
    public void Reset() {  iAmountInLevel = 0; }

    public static void ResetSavedCount() {
        iGnomeSaved = 0;
        iWoodElfSaved = 0;
        iHealerSaved = 0;
        iGiantSaved = 0;
    }

    private void OnTriggerEnter(Collider other) {

        // Side bouncers are matched by object name, trampolines and huts by tag. None of these
        // checks returns early, so every one is tested on each trigger.
        if(other.name == "SideBounce_Left") {
            print("SideBounce left");
            SideBounce(false);
        }

        if(other.name == "SideBounce_Right") {
            print("SideBounce right");
            SideBounce(true);
        }


        // Only a faller moving downward bounces. With fBounceBoostThreshold 5, one falling at 3
        // gets the fixed BounceBoost, while one falling at 12 gets Bounce scaled by its own speed.
        if (other.tag == "Trampoline")
        {
            // checks player is falling downwards
            if (rigidbody.velocity.y < 0)
            { 
                // tells the trampoline that its been used
                other.transform.parent.GetComponent<Trampoline>().Used(); 

                // apply the force to the faller
                if (Mathf.Abs(rigidbody.velocity.y) < fBounceBoostThreshold) { BounceBoost(other.transform); }
                else { Bounce(other.transform); }
            }
        }

        // Occupied huts are skipped, so a faller passes through a taken hut and keeps falling.
        if(other.tag == "Hut" && !other.transform.parent.GetComponent<Hut>().bOccupied) {

            EnterHut(other);
        }
    
        // trigger for the wall colliders
        if(other.name == "Left" || other.name == "Right" || other.name == "Down") {
            sDeathDirection = other.name;
        }
    }


    /// <summary>
    /// Records the save by type, gives the hut this faller's points, occupy time and colour, then
    /// scores and destroys the faller. A type outside the four cases still occupies the hut, but no
    /// count goes up.
    /// </summary>
    public virtual void EnterHut(Collider other) {
        switch(myType) {
            case FallerType.Gnome:
                ++iGnomeSaved;
                break;
            case FallerType.WoodElf:
                ++iWoodElfSaved;
                break;
            case FallerType.Healer:
                ++iHealerSaved;
                break;
            case FallerType.Giant:
                ++iGiantSaved;
                break;
        }


        other.transform.parent.GetComponent<Hut>().OccupyHut(iPoints, fOccupyTime, cColor); // occupies the hut
        AddScore(); // adds points
        Die();
    }

    private void OnTriggerExit(Collider other) {

        // trigger for the wall colliders
        if(other.tag == "GameBoundary" ) {
            // Leaving the play area while moving vertically costs health. A faller with exactly
            // zero vertical speed at the boundary takes no damage here.
            if(Mathf.Abs(rigidbody.velocity.y) > 0) { DoDamage(); }
        }

        // Crossing the SpawnCount trigger lowers the remaining-faller display once per faller, in
        // level mode only; bFallen stops a second crossing from counting again.
        if(GameStates.GS.CurrentState == GameState.Play && !GameStates_RESCUER.GSR.bEndlessMode &&  other.name == "SpawnCount" && !bFallen) {
            bFallen = true;
            FallerSpawner.FS.SetFallerUI();
        }
       
    }

    /// <summary>
    /// Adds an upward push along the trampoline's up axis, proportional to the current vertical
    /// speed: fBounceAmount 1.5 and a fall speed of 10 add 15.
    /// </summary>
    private void Bounce(Transform tr) {
        Instantiate(goBounceFlash, transform.position, tr.rotation);
        rigidbody.velocity += (tr.up * Mathf.Abs(fBounceAmount * rigidbody.velocity.y) );

        // The sound pitch is vertical speed over 20, floored at 0.5: a speed of 30 plays at 1.5, a
        // speed of 6 at 0.5.
        float speed = Mathf.Abs(rigidbody.velocity.y) / 20;
        if(speed < 0.5f) { speed = 0.5f; }
        SoundController.SC.PlayOptions("Bounce8", 1, speed);
    }

    /// <summary>
    /// Gives a fixed push of fBounceAmount times 30, the same for any incoming speed.
    /// </summary>
    private void BounceBoost(Transform tr) {
        Instantiate(goBounceFlash, transform.position, tr.rotation);
        rigidbody.velocity += (tr.up * Mathf.Abs(fBounceAmount * 30));

        float speed = Mathf.Abs(rigidbody.velocity.y) / 20;
        if(speed < 0.5f) { speed = 0.5f; }
        SoundController.SC.PlayOptions("Bounce8", 1, speed);
    }

    /// <summary>
    /// Replaces the whole velocity with a horizontal push of ten times fBounceAmount: positive off
    /// the left bouncer, negative off the right. Any vertical speed is dropped.
    /// </summary>
    private void SideBounce(bool bLeftRight) {

        print("SideBounce");

        if(bLeftRight == false) {
            print("False");
            rigidbody.velocity = new Vector3 (fBounceAmount * 10, 0, 0);
        }
        else if(bLeftRight == true) {
            print("true");
            rigidbody.velocity = new Vector3 (-fBounceAmount * 10, 0, 0);
        }
    }

    /// <summary>
    /// Plays the save sound and destroys the faller. Unlike DoDamage, it leaves bDead unset.
    /// </summary>
    public virtual void AddScore() {
        if (bDead) { return; }
        SoundController.SC.Play("Bounce6");
        Die();
    }

    /// <summary>
    /// The bDead check applies damage at most once per faller, even if several boundary exits fire
    /// before destruction.
    /// </summary>
    public virtual void DoDamage() {
        if (bDead) { return; }
        if(GLOBAL_OPTIONS.BVibrateOn) { Handheld.Vibrate(); }
        SoundController.SC.Play("Faller_Die4");
        if(goDieParticles != null) {

            Vector3 partPos = new Vector3(0, 0, 0);

            // The particles are placed at the edge the faller left by: x -19 for Left, x 39 for
            // Right, y -20 for Down, keeping the other coordinates. Any other value leaves them at
            // the origin.
            switch(sDeathDirection) {
                case "Left":
                    partPos = new Vector3(-19, transform.position.y, transform.position.z);
                    break;
                case "Right":
                    partPos = new Vector3(39, transform.position.y, transform.position.z);
                    break;
                case "Down":
                    partPos = new Vector3(transform.position.x, -20, transform.position.z);
                    break;
            }

            GameObject part = Instantiate(goDieParticles, partPos, goDieParticles.transform.rotation) as GameObject;
            part.GetComponentInChildren<TextMesh>().text = "-" + iDamage;
        }

        bDead = true;

        if(!GameStates_RESCUER.GSR.bEndlessMode) {
            // The damage is passed negated, while BounceObjectHealth passes its positive
            // iAddHealth to the same call. The endless flag decides which health object receives
            // it.
            Health.H.DealDamage(-iDamage);
        }
        else if(GameStates_RESCUER.GSR.bEndlessMode) {
            HealthEndless.HE.DealDamage(-iDamage);
        }
        
        Die();
    }

    public void Die() { Destroy(gameObject); }

    private void FixedUpdate() {
        myVelocity = rigidbody.velocity.y;

        // stops the faller when at the bottom
        if(!bStopped) {
            // A faller that keeps zero vertical speed for 5 seconds in total counts as resting: it
            // scores iPoints and removes itself. Inside FixedUpdate, Time.deltaTime is the fixed
            // step. bStopped keeps this from happening twice.
            if(rigidbody.velocity.y == 0) {
                fRestTimer += Time.deltaTime;
                if(fRestTimer >= 5) {
                    // removes itself from the screen
                    bStopped = true;
                    fRestTimer = 0;
                    Score.S.AddScore(iPoints);
                    Die();
                }
            }
        }

        if(rigidbody.velocity.y > 0.01f) {
            fRestTimer = 0;
        }
    }

}

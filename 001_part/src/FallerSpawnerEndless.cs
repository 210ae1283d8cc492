/*
 * Runs endless-mode spawning from Update on a timer. Every fTimeBeforeIncrease seconds its
 * interval is multiplied by a SpawnCurve value, so the pace follows the curve over time. Play
 * start shuffles the huts, switches two on and queues the rest; each queued hut opens when the
 * spawn total reaches its entry in iAddHutLevel. A health faller takes every (iFallersBeforeHealth
 * + 1)th spawn, and the on-screen number shows the total spawned. Its delegates tell listeners
 * about a reset, each difficulty step and the countdown to the next hut.
 */
using UnityEngine;
using System.Collections.Generic;

public class FallerSpawnerEndless : MonoBehaviour {

    public static FallerSpawnerEndless FSE;
    public GameObject[] goFaller;
    public Transform trLeft, trRight;
    public int iMaxFallersInLevel;
    public int iSpawned;
    public bool bDoneSpawning;
    public TextMesh tmFallerUI;
    /// <summary>
    /// All huts, shuffled at play start. The first two go into myFirstHuts; the rest go, in
    /// shuffled order, into myRandomHuts for later unlocking.
    /// </summary>
    public List<HutState> myHuts = new List<HutState>();
    public List<HutState> myFirstHuts = new List<HutState>();
    public List<HutState> myRandomHuts = new List<HutState>();

    /// <summary>
    /// Ordinary fallers to spawn between health fallers; iFallers counts them since the last health
    /// faller.
    /// </summary>
    public int iFallersBeforeHealth;
	public int iFallers;
    
    public float fTimeBeforeIncrease;
    public float fTimer;
    
    /// <summary>
    /// Spawn totals at which the next hut in myRandomHuts turns on; iAddHutIndex points at the next
    /// one.
    /// </summary>
    public int[] iAddHutLevel;
    public int iAddHutIndex;

    public float fSpawnTimer;
    public float fSpawnTime;
    public float fInitialSpawnTime;

    /// <summary>
    /// Position on SpawnCurve. Each difficulty step moves it by 0.05, and Reset sets it back to 0.
    /// </summary>
    public float fCurveIndex;
    public AnimationCurve SpawnCurve;

    public float fHutIndex;
    public AnimationCurve HutTimeCurve;

    public int iDebugIndex;


    public DOnCurveIndex dOnCurveIndex;
    public DOnResetEndless dOnReset;
    public DOnCountDownChange dOnCountDownChange;

    private void OnDisable() {
        GameStates.GS.dOnStartGame -= Reset;
        GameStates.GS.dOnReset -= Reset;
    }

    private void Awake() {
        FSE = this;
    }

    /// <summary>
    /// Turns every hut off and restores the starting interval, so a new run begins at the initial
    /// pace, then dOnReset tells listeners.
    /// </summary>
    private void Reset() {
        iSpawned = 0;
        CancelInvoke("Spawn");
		iFallers = 0;
        fCurveIndex = 0;
        iDebugIndex = 0;
        fSpawnTime = fInitialSpawnTime;
        iAddHutIndex = 0;

        for(int i = 0; i < myHuts.Count; i++) { myHuts[i].Off(); }

        if(dOnReset != null) { dOnReset(); }
    }

    private void Start() {
        GameStates.GS.dOnStartGame += Reset;
        GameStates.GS.dOnReset += Reset;

        GameStates.GS.dOnPlay += StartSpawning;
        GameStates.GS.dOnStartGame += SetFallerUI;
    }

    /// <summary>
    /// Spawns one faller at once. Later spawns come from the timer in Update, not from an invoke,
    /// so both CancelInvoke calls only clear leftover repeats.
    /// </summary>
    private void StartSpawning() {
        if(!GameStates_RESCUER.GSR.bEndlessMode) { return; }
        
        fSpawnTime = fInitialSpawnTime;
        ChooseFirstHuts();
        bDoneSpawning = false;
        Spawn();
        CancelInvoke("SpawnTutorial");
        CancelInvoke("Spawn");
    }

    private void ChooseFirstHuts() {
        print("ChooseFirstHuts()");

        for(int i = 0; i < myHuts.Count; i++) { myHuts[i].Off(); }

        System.Random rng = new System.Random();

        // Fisher-Yates shuffle: each position i swaps with a random j from 0 to i inclusive. The
        // code below needs at least three huts: two for the first pair and one to mark as waiting.
        for(int i = myHuts.Count - 1; i > 0; i--) {
            int j = rng.Next(i + 1);
            HutState temp = myHuts[i];
            myHuts[i] = myHuts[j];
            myHuts[j] = temp;
        }

        myFirstHuts.Clear();
        myRandomHuts.Clear();

        myFirstHuts.Add(myHuts[0]);
        myFirstHuts.Add(myHuts[1]);

        for(int i = 0; i < myFirstHuts.Count; i++) { myFirstHuts[i].On(); }
        for(int i = 2; i < myHuts.Count; i++) { myRandomHuts.Add(myHuts[i]); }
        // The first queued hut is shown as waiting to open.
        myRandomHuts[0].Waiting();
    }

    private void Spawn() {

        if(GameStates.GS.CurrentState != GameState.Play) return;
        
        if(BounceObject.iAmountInLevel >= this.iMaxFallersInLevel) return;

        float fSpawnX = UnityEngine.Random.Range(trLeft.position.x, trRight.position.x);
        int fallerType = 0;

        // Example: iFallersBeforeHealth 4 gives four random fallers of types 0 to 2, then a type 3
        // faller with iFallers back at 0, so every fifth spawn.
        if(iFallers == iFallersBeforeHealth) {
            fallerType = 3;
            iFallers = 0;
        }
        else {
            fallerType = Random.Range(0, 3);
            iFallers++;
        }

        UnityEngine.Object.Instantiate(goFaller[fallerType], new Vector3(fSpawnX, trLeft.position.y, 0f), goFaller[fallerType].transform.rotation);
        iSpawned++;

        // When the total reaches the current threshold, the matching queued hut opens and the next
        // one is set to waiting. Example: with thresholds {10, 25} and 12 spawned, the countdown
        // is 25 - 12 = 13.
        if(iAddHutIndex < iAddHutLevel.Length) {
            if(iSpawned == iAddHutLevel[iAddHutIndex]) {
                print("iAddHutIndex = " + iAddHutIndex);
                myRandomHuts[iAddHutIndex].On();
                iAddHutIndex++;
                if(iAddHutIndex < myRandomHuts.Count) { myRandomHuts[iAddHutIndex].Waiting(); }
            }



            if(iAddHutIndex < myRandomHuts.Count) {
                if(dOnCountDownChange != null) { dOnCountDownChange(iAddHutLevel[iAddHutIndex] - iSpawned); }
            }


        }
        
       
        SetFallerUI();
    }

    private void SetFallerUI() { tmFallerUI.text = "" + iSpawned; }


    private void Update() {
        if(!GameStates_RESCUER.GSR.bEndlessMode) { return; }

        if(GameStates.GS.CurrentState != GameState.Play) return;

        // Both timers run on scaled frame time and only during play, so a paused game neither
        // spawns nor speeds up.
        fSpawnTimer += Time.deltaTime;
        if(fSpawnTimer >= fSpawnTime) {
            fSpawnTimer = 0;
            Spawn();
        }

        fTimer += Time.deltaTime;
        if(fTimer >= fTimeBeforeIncrease) {
            fTimer = 0;
            fCurveIndex += 0.05f;
            iDebugIndex++;
            // The interval compounds: 2 seconds with the curve returning 0.9 becomes 1.8, and that
            // is then multiplied by the next value. Curve values above 1 lengthen it.
            fSpawnTime *= SpawnCurve.Evaluate(fCurveIndex);

            if(dOnCurveIndex != null) { dOnCurveIndex(); }
        }
    }

    public delegate void DOnCurveIndex();
    public delegate void DOnResetEndless();
    public delegate void DOnCountDownChange(int countdown);

}

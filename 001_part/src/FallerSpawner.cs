/*
 * Spawns the fallers for a numbered level, reading every per-level setting from arrays indexed by
 * GameStates.GS.iLevel. Game start resets the counters and picks which spawn positions will be
 * health fallers. Entering play starts a repeating Spawn that stops once the level's total is
 * reached; the tutorial uses its own repeating SpawnTutorial. The displayed counter counts down as
 * fallers cross the SpawnCount trigger. When the last live faller leaves, ResultCheck wins the
 * level if spawning has finished and health remains.
 */
using UnityEngine;
using System.Collections.Generic;

public class FallerSpawner : MonoBehaviour {

    /// <summary>
    /// Instance set in Awake; fallers use it to call SetFallerUI and ResultCheck.
    /// </summary>
    public static FallerSpawner FS;

    public GameObject[] goFaller;
    public GameObject[] goFallerTutorial;
    public Transform trLeft, trRight;
    /// <summary>
    /// Per-level arrays: the cap on live fallers at one time, the total number of fallers, the
    /// number of health fallers, and the seconds between spawn attempts.
    /// </summary>
    public int[] iMaxFallersInLevel;
    public int[] iSpawnMax;
    public int[] iHealthFallers;
    public float[] fSpawnInterval;
    /// <summary>
    /// The next entry of lHealthFallersSpawnIndex that Spawn is waiting for.
    /// </summary>
    public int iHealthFallerIndex;
    public int iSpawned;
    public bool bDoneSpawning;
    public TextMesh tmFallerUI;
    public HutState[] myHutStates;
    public Button3D debugFallerButton;
    private int iFallen;

    /// <summary>
    /// Sorted spawn numbers at which Spawn places prefab index 3.
    /// </summary>
    public List<int> lHealthFallersSpawnIndex = new List<int>();

    private void OnEnable() {
        GameStates.GS.dOnStartGame += Reset;
        GameStates.GS.dOnReset += Reset;
    }

    private void OnDisable() {
        GameStates.GS.dOnStartGame -= Reset;
        GameStates.GS.dOnReset -= Reset;

    }

    private void Awake() {
        FS = this;
    }

    /// <summary>
    /// Also cancels both repeating spawns, so after a restart or reset nothing spawns until play or
    /// the tutorial starts them again.
    /// </summary>
    private void Reset() {
        iSpawned = 0;
        iFallen = 0;
        bDoneSpawning = false;
        iHealthFallerIndex = 0;
        lHealthFallersSpawnIndex.Clear();
        CancelInvoke("SpawnTutorial");
        CancelInvoke("Spawn");
    }

    private void Start() {
        GameStates.GS.dOnTutorial += StartTutorialSpawning;
        GameStates.GS.dOnPlay += StartSpawning;
        // Added here, after Reset was added in OnEnable, so on game start the list is cleared
        // before new indices are chosen.
        GameStates.GS.dOnStartGame += ChooseFallerSpawnIndex;
    }

    private void TurnHutsOn() {
        for(int i = 0; i < myHutStates.Length; i++) {
            myHutStates[i].On();
        }
    }

    private void StartTutorialSpawning() {
        TurnHutsOn();
        base.InvokeRepeating("SpawnTutorial", 0f, fSpawnInterval[GameStates.GS.iLevel]);
    }

    private void SpawnTutorial() {
        if(GameStates.GS.CurrentState != GameState.Tutorial) return;
        // When the live-count cap is reached the tick is skipped, not queued. The integer
        // Random.Range(0, 2) picks tutorial type 0 or 1.
        if(BounceObject.iAmountInLevel >= this.iMaxFallersInLevel[GameStates.GS.iLevel]) return;
        
        float fSpawnX = UnityEngine.Random.Range(trLeft.position.x, trRight.position.x);
        int fallerType = Random.Range(0, 2);

        UnityEngine.Object.Instantiate(goFallerTutorial[fallerType], new Vector3(fSpawnX, trLeft.position.y, 0f), goFallerTutorial[fallerType].transform.rotation);
    }

    private void ChooseFallerSpawnIndex() {
        if(GameStates_RESCUER.GSR.bEndlessMode) { return; }

        // Picks iHealthFallers spawn numbers in [0, iSpawnMax), all different. The first is taken
        // directly; later ones are drawn again until they match no earlier pick, and setting k to
        // 100 ends the scan on a match. Example: iSpawnMax 20 and two health fallers might give
        // {13, 4}.
        for(int j = 0; j < iHealthFallers[GameStates.GS.iLevel]; j++) {
            int iRandomIndex = Random.Range(0, iSpawnMax[GameStates.GS.iLevel]);
            bool bItemAdded = false;

            if(lHealthFallersSpawnIndex.Count > 0) {
                while(bItemAdded == false) {
                    iRandomIndex = Random.Range(0, iSpawnMax[GameStates.GS.iLevel]);

                    for(int k = 0; k < lHealthFallersSpawnIndex.Count; k++) {
                        if(iRandomIndex != lHealthFallersSpawnIndex[k]) { bItemAdded = true; }
                        if(iRandomIndex == lHealthFallersSpawnIndex[k]) {
                            bItemAdded = false;
                            k = 100;
                        }
                    }
                }
            }

            if(lHealthFallersSpawnIndex.Count == 0) { bItemAdded = true; }

            if(bItemAdded) {
                lHealthFallersSpawnIndex.Add(iRandomIndex);
            }
        }

        // Sorting lets Spawn use the picks in order with one advancing index; {13, 4} becomes {4,
        // 13}.
        lHealthFallersSpawnIndex.Sort();

        SetFallerCount();
    }

    /// <summary>
    /// Runs in level mode only. Starting the Spawn repeat also ends any tutorial spawning.
    /// </summary>
    private void StartSpawning() {
        if(GameStates_RESCUER.GSR.bEndlessMode) { return; }
        TurnHutsOn();
        bDoneSpawning = false;
        base.InvokeRepeating("Spawn", 0f, fSpawnInterval[GameStates.GS.iLevel]);
        CancelInvoke("SpawnTutorial");
    }

    private void Spawn() {
        if(GameStates.GS.CurrentState != GameState.Play) return;
        
        // Reaching the level total ends the repeat. A tick blocked by the live cap returns before
        // iSpawned changes, so the health-faller schedule stays in step with the real spawn
        // numbers.
        if(this.iSpawned >= this.iSpawnMax[GameStates.GS.iLevel]) { DoneSpawning(); return; }
        if(BounceObject.iAmountInLevel >= this.iMaxFallersInLevel[GameStates.GS.iLevel]) return;

        float fSpawnX = UnityEngine.Random.Range(trLeft.position.x, trRight.position.x);
        int fallerType = 0;

        // Prefab index 3 is used exactly at the chosen spawn numbers; every other spawn picks 0, 1
        // or 2 from the integer Random.Range. With picks {4, 13}, the spawns made when iSpawned is
        // 4 and 13 use index 3.
        if(iHealthFallerIndex < lHealthFallersSpawnIndex.Count) {
            if(iSpawned == lHealthFallersSpawnIndex[iHealthFallerIndex]) {
                fallerType = 3;
                iHealthFallerIndex++;
            }
            else {
                fallerType = Random.Range(0, 3);
            }
        }
        else { fallerType = Random.Range(0, 3); }

        UnityEngine.Object.Instantiate(goFaller[fallerType], new Vector3(fSpawnX, trLeft.position.y, 0f), goFaller[fallerType].transform.rotation);
        iSpawned++;
    }

    /// <summary>
    /// Shows the full level total at game start, before any faller has crossed.
    /// </summary>
    private void SetFallerCount() { tmFallerUI.text = "" + iSpawnMax[GameStates.GS.iLevel]; }

    /// <summary>
    /// Runs once per faller crossing SpawnCount. Example: iSpawnMax 20 after three crossings shows
    /// 17.
    /// </summary>
    public void SetFallerUI() {
        iFallen++;
        tmFallerUI.text = "" + (iSpawnMax[GameStates.GS.iLevel] - iFallen);
    }

    /// <summary>
    /// Setting bDoneSpawning is what lets ResultCheck declare a win; iSpawned goes back to 0 here.
    /// </summary>
    private void DoneSpawning() {
        iSpawned = 0;
        bDoneSpawning = true;
        CancelInvoke("Spawn");
    }

    /// <summary>
    /// Wins only when spawning has finished and level health is above zero.
    /// </summary>
    public void ResultCheck() {
        if(bDoneSpawning && Health.H.iCurrentHealth > 0) { Results.R.Win(); }
    }

    /// <summary>
    /// Counts every faller as fallen, updates the display and finishes spawning at once.
    /// </summary>
    private void DebugFaller() {
        iFallen = iSpawnMax[GameStates.GS.iLevel];
        SetFallerUI();
        DoneSpawning();
    }

}

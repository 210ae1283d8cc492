/*
 * Runs the countdown shown on timeBar and calls GameOver("lose") when it reaches zero. The clock
 * drains only in the Play state, and at half speed during slow motion. At level 5 the length comes
 * from fEndlessTime scaled by endlessTimeCurve, and each endless win moves 0.1 along the curve and
 * refills the clock. Reset restores the length saved in Awake.
 */
using UnityEngine;

public class Time_FROGGER : MonoBehaviour
{
    public float fTotalTime;
    public float fCurrentTime;
    public float fTimeCurveIndex;

    public float fEndlessTime;

    // The level clock's own length, kept while level 5 overwrites fTotalTime.
    private float fLevelTime;

    public HealthBar timeBar;

    public delegate void DOnTimesUp();

    public AnimationCurve endlessTimeCurve;

    void Awake()
    {
        // Awake runs before OnEnable and Start, so the inspector length is saved before any
        // endless change overwrites fTotalTime.
        fLevelTime = fTotalTime;
    }

    void OnEnable()
    {
        StartGame();
    }

    // Use this for initialization
    void Start()
    {
        GameState_FROGGER.GSF.dOnPlay += new GameState_FROGGER.DOnStateChange(StartGame);
        GameState_FROGGER.GSF.dOnStart += new GameState_FROGGER.DOnStateChange(Reset);
        Score_FROGGER.SF.dOnEndlessWin += new Score_FROGGER.DEndlessWin(EndlessTimeLengthChange);
    }

    // Resets the time bar, called on game start
    void Reset()
    {
        print("Reset()");
        fTotalTime = fLevelTime;
        fCurrentTime = fTotalTime;
        fTimeCurveIndex = 0;
    }
    
    void StartGame()
    {
        if (Global_FROGGER.iLevel == 5)
        {
            fCurrentTime = fTotalTime;
            SetEndlessTime();
        }
    }

    void EndlessTimeLengthChange()
    {
        // Example: after three endless wins the index is 0.3; with fEndlessTime 20 and a curve
        // value of 0.5 there, the new clock is 10 seconds.
        fTimeCurveIndex += .1f;

        SetEndlessTime();
    }

    void SetEndlessTime()
    {
        fTotalTime = fEndlessTime * endlessTimeCurve.Evaluate(fTimeCurveIndex);

        fCurrentTime = fTotalTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameState_FROGGER.GSF.CurrentState != FROGGER_State.Play)
        {
            return;
        }

        // Always Subtract some time
        // When sloMo, only subtract half the time

        bool bSlomo = SloMo.SM.bSloMo;

        if (bSlomo == false)
        {
            fCurrentTime -= Time.deltaTime;
        }
        else if (bSlomo == true)
        {
            // Example: at 60 fps deltaTime is about 0.0167 and only about 0.0083 is taken, so one
            // real second costs half a second of clock.
            fCurrentTime -= Time.deltaTime / 2;
        }

        // Gives a fraction from 1 (full) down to 0, e.g. 15 seconds left of 30 gives 0.5.
        float fTimePercent = fCurrentTime / fTotalTime;
        timeBar.SetHealth(fTimePercent);

        if (fCurrentTime <= 0)
        {
            fCurrentTime = 0;
            TimesUp();
        }
    }

    void TimesUp()
    {
        GameState_FROGGER.GSF.GameOver("lose");
    }
}

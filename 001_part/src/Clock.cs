/*
 * Counts a minutes-and-seconds clock down once a second during play, shows it on a text mesh and
 * raises static start, end and periodic events. StartClock begins the repeating CountDown. Reset
 * restores the values recorded in Start but does not restart the countdown.
 */
using UnityEngine;

public class Clock : MonoBehaviour
{

    public static Clock C;

    public int iMinutes;
    public int iSeconds;

    public TextMesh tmTime;
    private int iInitialMinutes;
    private int iInitialSeconds;
    public int iEventCount = 5;

    public bool bDebugClock;

    public Button3D debugClockButton;

    public delegate void ClockStart();
    public static event ClockStart OnClockStart;

    public delegate void ClockEnd();
    public static event ClockEnd OnClockEnd;

    public delegate void ClockEvent();
    public static event ClockEvent OnClockEvent;



	// Use this for initialization
	void Start () 
    {
        C = this;
        // Recorded here so that Reset can restore the starting time.
        iInitialMinutes = iMinutes;
        iInitialSeconds = iSeconds;
	}

    private void DebugClockToggle()
    {
    }
	
	void FixedUpdate () 
    {
	
	}


    public void StartClock()
    {
        if (OnClockStart != null) { OnClockStart(); }
        DisplayTime();

        // Cancelling first means that repeated StartClock calls leave only one countdown running.
        CancelInvoke("CountDown");
        InvokeRepeating("CountDown", 1.0f, 1.0f);
    }

    private void CountDown()
    {
        if (WORDGAME.WG.WGS_Current == WordGameState.PlayGame)
        {
            iSeconds--;

            // Seconds borrow from minutes, so 1:00 becomes 0:59. At 0:00 the decrement reaches -1,
            // the repeat stops and OnClockEnd fires.
            if (iSeconds < 0)
            {
                if (iMinutes == 0)
                {
                    CancelInvoke("CountDown");
                    if (OnClockEnd != null) { OnClockEnd(); }
                }
                else
                {
                    iMinutes--;
                    iSeconds = 59;
                }
            }
            DisplayTime();

            // Each tick while still in play counts down to the timed letter reveal; a tapped letter
            // or a new word puts the count back to 5.
            if (WORDGAME.WG.WGS_Current == WordGameState.PlayGame && --iEventCount == 0)
            {
                iEventCount = 5;
                if (OnClockEvent != null) { OnClockEvent(); }
            }
        }
    }

    private void DisplayTime()
    {
        tmTime.text = string.Empty + iMinutes + ":" + iSeconds;

        // Pads single digits, so 2:5 shows as 2:05; a zero, or the -1 left at the end, shows as
        // :00.
        if (iSeconds < 10)
        {
            tmTime.text = string.Empty + iMinutes + ":0" + iSeconds;
        }

        if (iSeconds <= 0)
        {
            tmTime.text = string.Empty + iMinutes + ":00";
        }
    }

    public void Reset()
    {
        iMinutes = iInitialMinutes;
        iSeconds = iInitialSeconds;

        iEventCount = 5;
    }


}

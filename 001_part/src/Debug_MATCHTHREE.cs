/*
 * Shows one match-three balance value, picked by gb, as editable text, and writes edits straight
 * into the shared GameBalance_MATCHTHREE.GBM3 instance. On enable it subscribes to the save and
 * load events, then copies the chosen value into sCurrentValue and tmValue. A tap opens the
 * touch-screen keyboard. While the keyboard stays open, Update parses its text into the same field
 * on every frame. The save and load handlers only flash the renderer in the colors from
 * Save_GameBalance.SGB and turn it back to white half a second later.
 */
using UnityEngine;

public class Debug_MATCHTHREE : MonoBehaviour {

    /// <summary>
    /// Selects which GBM3 field this component shows and edits. Both switches map each GBType case
    /// to the same field and index, so a new case has to be added to both of them.
    /// </summary>
    public GBType gb;
    /// <summary>
    /// Text form of the value. It is also the initial text handed to the keyboard, so editing
    /// starts from what is on screen.
    /// </summary>
    public string sCurrentValue;
    /// <summary>
    /// Open keyboard handle. Null means no edit is in progress, which is what lets ButtonUpEvent
    /// open a new keyboard.
    /// </summary>
    TouchScreenKeyboard keyboard;
    
    /// <summary>
    /// Display for sCurrentValue. It must be assigned, because OnEnable and Update write to it
    /// without a null check.
    /// </summary>
    public TextMesh tmValue;

    /// <summary>
    /// True while this instance owns the open keyboard; Update reads keyboard text only while it is
    /// set.
    /// </summary>
    public bool bTouchingMe;

    //Subscribe to Save Data Event
    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled field receives no events and
        // enabling it again doesn't stack a second handler.
        E.OnSaveBalanceDataEvent += SaveData;
        E.OnGetSaveBalanceDataEvent += GetSaveData;

        // Reads GBM3, which GameBalance_MATCHTHREE sets in Awake; if it is still null at this
        // point, every case throws a NullReferenceException. A gb value with no matching case
        // leaves sCurrentValue as it was.
        switch(gb)
        {
            // Array cases use the number in the enum name as the index, so index 0 is never shown.
            // Time, Move, Drop, Rows and Columns therefore need at least six elements, or an
            // IndexOutOfRangeException is thrown.
            case GBType.Time1: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iTime[1].ToString(); 
                break;
            case GBType.Time2: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iTime[2].ToString(); 
                break;
            case GBType.Time3: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iTime[3].ToString(); 
                break;
            case GBType.Time4: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iTime[4].ToString(); 
                break;
            case GBType.Time5: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iTime[5].ToString(); 
                break;
            case GBType.Move1: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iMoveModeLimit[1].ToString(); 
                break;
            case GBType.Move2: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iMoveModeLimit[2].ToString(); 
                break;
            case GBType.Move3: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iMoveModeLimit[3].ToString(); 
                break;
            case GBType.Move4: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iMoveModeLimit[4].ToString(); 
                break;
            case GBType.Move5: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iMoveModeLimit[5].ToString(); 
                break;
            case GBType.Drop1: 
                // Float ToString uses the current culture, so on a device whose decimal separator
                // is a comma, 0.5 shows as 0,5.
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.fRareDropRate[1].ToString(); 
                break;
            case GBType.Drop2: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.fRareDropRate[2].ToString(); 
                break;
            case GBType.Drop3: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.fRareDropRate[3].ToString(); 
                break;
            case GBType.Drop4: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.fRareDropRate[4].ToString(); 
                break;
            case GBType.Drop5: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.fRareDropRate[5].ToString(); 
                break;
            // Score cases run from 3 to 8, so iScoreReward needs at least nine elements; indexes 0
            // to 2 cannot be reached from here.
            case GBType.Score3: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iScoreReward[3].ToString(); 
                break;
            case GBType.Score4: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iScoreReward[4].ToString(); 
                break;
            case GBType.Score5: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iScoreReward[5].ToString(); 
                break;
            case GBType.Score6: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iScoreReward[6].ToString(); 
                break;
            case GBType.Score7: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iScoreReward[7].ToString(); 
                break;
            case GBType.Score8: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iScoreReward[8].ToString(); 
                break;
            case GBType.ScorePowerUp: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iPoweredUpReward.ToString(); 
                break;
            case GBType.HintTime: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iHintTime.ToString(); 
                break;
            case GBType.Rows1: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iRows[1].ToString(); 
                break;
            case GBType.Rows2: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iRows[2].ToString(); 
                break;
            case GBType.Rows3: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iRows[3].ToString(); 
                break;
            case GBType.Rows4: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iRows[4].ToString(); 
                break;
            case GBType.Rows5: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iRows[5].ToString(); 
                break;
            case GBType.Columns1: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iColumns[1].ToString(); 
                break;
            case GBType.Columns2: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iColumns[2].ToString(); 
                break;
            case GBType.Columns3: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iColumns[3].ToString(); 
                break;
            case GBType.Columns4: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iColumns[4].ToString(); 
                break;
            case GBType.Columns5: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iColumns[5].ToString(); 
                break;
            // LevelLock cases run from 2 to 6, so iLevelLock needs at least seven elements.
            case GBType.LevelLock2: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iLevelLock[2].ToString(); 
                break;
            case GBType.LevelLock3: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iLevelLock[3].ToString(); 
                break;
            case GBType.LevelLock4: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iLevelLock[4].ToString(); 
                break;
            case GBType.LevelLock5: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iLevelLock[5].ToString(); 
                break;
            case GBType.LevelLock6: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iLevelLock[6].ToString(); 
                break;
            case GBType.RareMultiplier: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iRareMultiplier.ToString(); 
                break;
            case GBType.FlavorText: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iFlavorTextMatchCount.ToString(); 
                break;
            case GBType.FlavorTextRare: 
                sCurrentValue = GameBalance_MATCHTHREE.GBM3.iFlavorTextMatchCount_Rare.ToString(); 
                break;
        }

        // Runs after the switch so the display shows the value just read. For an unmatched gb it
        // shows whatever sCurrentValue already held.
        tmValue.text = sCurrentValue;
    }

    void OnDisable()
    {
        // Mirrors the two subscriptions in OnEnable, so each enable and disable pair adds and
        // removes exactly one handler per event.
        E.OnSaveBalanceDataEvent -= SaveData;
        E.OnGetSaveBalanceDataEvent -= GetSaveData;
    }

    //Change Color

    void SaveData()
    {
        // Only recolors this field to confirm a save; no value is written here.
        renderer.material.color = Save_GameBalance.SGB.cSaveColor;

        // Invoke finds ResetColor by its name string, so renaming that method silently stops the
        // reset. A second flash within the half second queues another reset, and both of them set
        // white.
        Invoke("ResetColor", 0.5f);
    }

    void GetSaveData()
    {
        // Only the color changes here; tmValue's text is refreshed from GBM3 only in OnEnable.
        renderer.material.color = Save_GameBalance.SGB.cGetSaveColor;
        
        Invoke("ResetColor", 0.5f);
    }

    void ResetColor()
    {
        // White is the resting color, the same one Update restores when the keyboard closes.
        renderer.material.color = Color.white;
    }

    void ButtonUpEvent()
    {
        // Allows one keyboard per field at a time: taps while a keyboard is open are ignored until
        // Update sets it back to null.
        if(keyboard == null)
        {
            // Opens prefilled with the current text, so closing without edits parses the same
            // value back.
            keyboard = TouchScreenKeyboard.Open(sCurrentValue);

            bTouchingMe = true;

            // Yellow marks the field under edit until Update turns it white on close.
            renderer.material.color = Color.yellow;
        }
    }

    void Update()
    {

        // Nothing happens here until a tap has opened a keyboard.
        if (keyboard != null)
        {
            if(bTouchingMe)
            {
                // While the keyboard is open, the field is re-parsed every frame, so GBM3 changes
                // as the user types: typing 1 and then 15 stores 1 and then 15.
                if (keyboard.active)
                {
                    // Takes the latest keyboard text first, so the text standing when the keyboard
                    // closes is the one parsed and shown.
                    sCurrentValue = keyboard.text;

                    switch(gb)
                    {
                        case GBType.Time1: 
                            // A failed TryParse sets its out argument to 0, so text such as 12a
                            // writes 0 into iTime[1] while the display still shows 12a.
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iTime[1]); 
                            break;
                        case GBType.Time2: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iTime[2]); 
                            break;
                        case GBType.Time3: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iTime[3]); 
                            break;
                        case GBType.Time4: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iTime[4]); 
                            break;
                        case GBType.Time5: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iTime[5]); 
                            break;
                        case GBType.Move1: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iMoveModeLimit[1]); 
                            break;
                        case GBType.Move2: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iMoveModeLimit[2]); 
                            break;
                        case GBType.Move3: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iMoveModeLimit[3]); 
                            break;
                        case GBType.Move4: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iMoveModeLimit[4]); 
                            break;
                        case GBType.Move5: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iMoveModeLimit[5]); 
                            break;
                        case GBType.Drop1: 
                            // Drop rates are parsed as float using the current culture, so the
                            // decimal separator expected depends on the device settings. A failed
                            // parse writes 0.
                            float.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.fRareDropRate[1]); 
                            break;
                        case GBType.Drop2: 
                            float.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.fRareDropRate[2]); 
                            break;
                        case GBType.Drop3: 
                            float.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.fRareDropRate[3]); 
                            break;
                        case GBType.Drop4: 
                            float.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.fRareDropRate[4]); 
                            break;
                        case GBType.Drop5: 
                            float.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.fRareDropRate[5]); 
                            break;
                        case GBType.Score3: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iScoreReward[3]); 
                            break;
                        case GBType.Score4: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iScoreReward[4]); 
                            break;
                        case GBType.Score5: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iScoreReward[5]); 
                            break;
                        case GBType.Score6: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iScoreReward[6]); 
                            break;
                        case GBType.Score7: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iScoreReward[7]); 
                            break;
                        case GBType.Score8: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iScoreReward[8]); 
                            break;
                        case GBType.ScorePowerUp: 
                            // Scalar fields are written directly through out, the same way as
                            // array elements.
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iPoweredUpReward); 
                            break;
                        case GBType.HintTime: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iHintTime); 
                            break;
                        case GBType.Rows1: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iRows[1]); 
                            break;
                        case GBType.Rows2: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iRows[2]); 
                            break;
                        case GBType.Rows3: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iRows[3]); 
                            break;
                        case GBType.Rows4: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iRows[4]); 
                            break;
                        case GBType.Rows5: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iRows[5]); 
                            break;
                        case GBType.Columns1: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iColumns[1]); 
                            break;
                        case GBType.Columns2: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iColumns[2]); 
                            break;
                        case GBType.Columns3: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iColumns[3]); 
                            break;
                        case GBType.Columns4: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iColumns[4]); 
                            break;
                        case GBType.Columns5: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iColumns[5]); 
                            break;
                        case GBType.LevelLock2: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iLevelLock[2]); 
                            break;
                        case GBType.LevelLock3: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iLevelLock[3]); 
                            break;
                        case GBType.LevelLock4: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iLevelLock[4]); 
                            break;
                        case GBType.LevelLock5: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iLevelLock[5]); 
                            break;
                        case GBType.LevelLock6: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iLevelLock[6]); 
                            break;
                        case GBType.RareMultiplier: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iRareMultiplier); 
                            break;
                        case GBType.FlavorText: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iFlavorTextMatchCount); 
                            break;
                        case GBType.FlavorTextRare: 
                            int.TryParse(sCurrentValue, out GameBalance_MATCHTHREE.GBM3.iFlavorTextMatchCount_Rare); 
                            break;
                    }

                    // Shows the raw typed text rather than the parsed number: typing 007 displays
                    // 007 while 7 is stored.
                    tmValue.text = sCurrentValue;
                }

                // A separate check rather than an else, so the close is handled in the same frame
                // the keyboard reports inactive.
                if (!keyboard.active)
                {
                    renderer.material.color = Color.white;
                    bTouchingMe = false;
                    // Clearing the handle last lets the next tap open a fresh keyboard through
                    // ButtonUpEvent.
                    keyboard = null;
                }
            }
        }
    }
}

/*
 * Holds the match-three tuning values on one component, reached through the static GBM3 that Awake
 * points at this instance. SaveData writes every array element and five scalar fields to
 * PlayerPrefs, keyed by field name plus index. GetSaveData reads the same keys back into the same
 * fields. fDist, fTime, fMoveModeTime and acCurve are not saved; acCurve is read by ForcePush.
 */
using UnityEngine;

public class GameBalance_MATCHTHREE : MonoBehaviour {

    //MATCH THREE
    public static GameBalance_MATCHTHREE GBM3;

    public int[] iTime;
    public int[] iMoveModeLimit;
    public float[] fRareDropRate;
    public int[] iScoreReward;
    public int iPoweredUpReward;
    public int iHintTime;
    public int[] iRows;
    public int[] iColumns;
    public int[] iLevelLock;
    public int iRareMultiplier;
    public int iFlavorTextMatchCount;
    public int iFlavorTextMatchCount_Rare;

    public float fDist;
    public float fTime;
    public AnimationCurve acCurve;
    
    public float fMoveModeTime;

    void Awake()
    {
        GBM3 = this;
    }

    public void SaveData()
    {
        
        // Only indexes 0 to 9 are stored, so elements from index 10 onward are neither saved nor
        // loaded. A six-element iTime gets the keys iTime0 to iTime5.
        for(int i = 0; i < 10; i ++)
        {
            if(i < iTime.Length)
            {
                SetData("iTime" + i, iTime[i]);
            }

            if(i < iMoveModeLimit.Length)
            {
                SetData("iMoveModeLimit" + i, iMoveModeLimit[i]);
            }

            if(i < fRareDropRate.Length)
            {
                SetData("fRareDropRate" + i, fRareDropRate[i]);
            }

            if(i < iScoreReward.Length)
            {
                SetData("iScoreReward" + i, iScoreReward[i]);
            }

            if(i < iRows.Length)
            {
                SetData("iRows" + i, iRows[i]);
            }

            if(i < iColumns.Length)
            {
                SetData("iColumns" + i, iColumns[i]);
            }

            if(i < iLevelLock.Length)
            {
                SetData("iLevelLock" + i, iLevelLock[i]);
            }
        }

        // Scalars use the bare field name as the key, with no index appended.
        SetData("iPoweredUpReward", iPoweredUpReward);
        SetData("iHintTime", iHintTime);
        SetData("iRareMultiplier", iRareMultiplier);
        SetData("iFlavorTextMatchCount", iFlavorTextMatchCount);
        SetData("iFlavorTextMatchCount_Rare", iFlavorTextMatchCount_Rare);
    }

    /// <summary>
    /// The int and float overloads pick SetInt or SetFloat by argument type, so fRareDropRate
    /// elements go through SetFloat.
    /// </summary>
    void SetData(string name, int amount)
    {
        PlayerPrefs.SetInt(name, amount);
    }

    void SetData(string name, float amount)
    {
        PlayerPrefs.SetFloat(name, amount);
    }

    /// <summary>
    /// Loads as many elements as each array currently holds, so array sizes must match the ones
    /// used when saving. PlayerPrefs returns 0 for a missing key, so loading before any save zeroes
    /// every field saved here.
    /// </summary>
    public void GetSaveData()
    {
        for(int i = 0; i < 10; i ++)
        {
            if(i < iTime.Length)
            {
                GetData("iTime" + i, out iTime[i]);
            }

            if(i < iMoveModeLimit.Length)
            {
                GetData("iMoveModeLimit" + i, out iMoveModeLimit[i]);
            }

            if(i < fRareDropRate.Length)
            {
                GetData("fRareDropRate" + i, out fRareDropRate[i]);
            }

            if(i < iScoreReward.Length)
            {
                GetData("iScoreReward" + i, out iScoreReward[i]);
            }

            if(i < iRows.Length)
            {
                GetData("iRows" + i, out iRows[i]);
            }

            if(i < iColumns.Length)
            {
                GetData("iColumns" + i, out iColumns[i]);
            }

            if(i < iLevelLock.Length)
            {
                GetData("iLevelLock" + i, out iLevelLock[i]);
            }
        }

        GetData("iPoweredUpReward", out iPoweredUpReward);
        GetData("iHintTime", out iHintTime);
        GetData("iRareMultiplier", out iRareMultiplier);
        GetData("iFlavorTextMatchCount", out iFlavorTextMatchCount);
        GetData("iFlavorTextMatchCount_Rare", out iFlavorTextMatchCount_Rare);
    }

    void GetData(string name, out int amount)
    {
    amount=PlayerPrefs.GetInt(name);
    }

    void GetData(string name, out float amount)
    {
    amount=PlayerPrefs.GetFloat(name);
    }
}

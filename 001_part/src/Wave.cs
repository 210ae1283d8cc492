using System;
using UnityEngine;

[System.Serializable]
public class Wave {

    public int[] iEnemyAmount;
    public float fTimeBetweenEnemies;
    public int iTotalEnemies;

    /// <summary>
    /// Adds onto iTotalEnemies without clearing it, so call it only once per wave.
    /// </summary>
    public void GetTotalEnemies () {
        for ( int i = 0; i < iEnemyAmount.Length; i++ ) {
            iTotalEnemies += iEnemyAmount[i];
        }
    }
}

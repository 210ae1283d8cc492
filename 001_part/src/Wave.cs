using System;
using UnityEngine;

[System.Serializable]
public class Wave {

    public int[] iEnemyAmount;
    public float fTimeBetweenEnemies;
    public int iTotalEnemies;

    /// <summary>
    /// Adds onto iTotalEnemies without clearing it, so call it only once per wave. Slot 0 is not
    /// counted, as Waves_SHOOTER.Spawn picks only enemy types 1 to 4.
    /// </summary>
    public void GetTotalEnemies () {
        for ( int i = 1; i < iEnemyAmount.Length; i++ ) {
            iTotalEnemies += iEnemyAmount[i];
        }
    }
}

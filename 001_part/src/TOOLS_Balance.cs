/*
 * Turns a level's balance numbers and layout into one bracketed string per level, stores it in
 * PlayerPrefs and rebuilds the scene from it. SaveData writes enemy stats, per-level tower stats,
 * the wave, player-health, speed and radius arrays, the two path ends, tower and obstacle
 * positions, obstacle yaws and last a (towers, obstacles, 0) count entry. RebuildData splits that
 * string into v3Positions and reads the entries back in the same order, so the two methods must
 * stay in step. OpenLevel either clears the scene and re-applies a saved record or resets it to
 * v3InitialPositions. The slot arrays goTowers and goPathObstacles hold the live objects and are
 * filled by a first-free-slot search.
 */
using UnityEngine;
using System.Globalization;

public class TOOLS_Balance : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to this component; TOOLS_TD, ToolObject and ToolMenuButton reach it through
	/// this field.
	/// </summary>
	public static TOOLS_Balance TB;
	public Transform trPathStart;
	public Transform trPathEnd;
	/// <summary>
	/// Fixed-size slot arrays in which a null entry is a free slot. When every slot is full, a new
	/// object still exists in the scene but is not recorded, so SaveData does not write it.
	/// </summary>
	public GameObject[] goTowers;
	public GameObject[] goPathObstacles;
	// positions = |trPathStart|, |trPathEnd|, |goTowers|, |goPathObstacles|
	public Vector3[] v3Positions;
	/// <summary>
	/// After RebuildData this holds the number of entries parsed, so entry iPositionsIndex-1 is the
	/// trailing count entry.
	/// </summary>
	public int iPositionsIndex = 0;
	/// <summary>
	/// Start checks these test flags before it calls OpenLevel(1).
	/// </summary>
	public bool bTestSave;
	public bool bTestApply;
	public int iTestLevelNumber;

	// int[] in order
	public Enemy_TD[] enemy;
	public Tower_TD[] tower;
	public int[] iNumberOfWaves;
	public int[] iEnemiesPerWave;
	public int[] iEnemyTypes;
	public int[] iTimeBtwnWaves;
	public int[] iPlayerHealth;
	public int[] iPlayerGold;
	
	public float[] fEnemySpeed;
	public float[] fShotSpeed;
	public float[] fRadius;
	
	public int iSelfDestructDamage;
	public float fCraftRadius;
	public float fCraftDamage;
	public float fCraftMagic;
	
	/// <summary>
	/// ClearAndResetLevel reads [0] as the path start, [1] as the path end, [2] as the first tower
	/// post and [3] as the first obstacle.
	/// </summary>
	public Vector3[] v3InitialPositions;

	/// <summary>
	/// Each SLevelNDesign property maps to the PlayerPrefs string key of the same name. GetString
	/// returns an empty string for a missing key, and ApplyData and OpenLevel treat that as no
	/// saved design.
	/// </summary>
	public string SLevel1Design
	{
		get
		{
			return PlayerPrefs.GetString("SLevel1Design");
		}
		
		set
		{
			PlayerPrefs.SetString("SLevel1Design", value);
		}
	}
	public string SLevel2Design
	{
		get
		{
			return PlayerPrefs.GetString("SLevel2Design");
		}
		
		set
		{
			PlayerPrefs.SetString("SLevel2Design", value);
		}
	}
	public string SLevel3Design
	{
		get
		{
			return PlayerPrefs.GetString("SLevel3Design");
		}
		
		set
		{
			PlayerPrefs.SetString("SLevel3Design", value);
		}
	}
	public string SLevel4Design
	{
		get
		{
			return PlayerPrefs.GetString("SLevel4Design");
		}
		
		set
		{
			PlayerPrefs.SetString("SLevel4Design", value);
		}
	}
	public string SLevel5Design
	{
		get
		{
			return PlayerPrefs.GetString("SLevel5Design");
		}
		
		set
		{
			PlayerPrefs.SetString("SLevel5Design", value);
		}
	}
	
	// Use this for initialization
	void Awake ()
	{
		TB = this;
	}

	/// <summary>
	/// The test save and apply run first, then OpenLevel(1) clears level 1 and re-applies its
	/// record, or resets the scene when level 1 has none.
	/// </summary>
	void Start()
	{
		if (bTestSave)
		{
			SaveData ();
		}
		if (bTestApply)
		{
			ApplyData (iTestLevelNumber);
		}
		OpenLevel (1);
	}

	// 'LOAD' a specific level !!!
	public void ApplyData(int level)
	{
		// Levels outside 1 to 5 leave save empty, so nothing is applied.
		string save = string.Empty;
		switch (level)
		{
			case 1:
				save = SLevel1Design;
				break;
			case 2:
				save = SLevel2Design;
				break;
			case 3:
				save = SLevel3Design;
				break;
			case 4:
				save = SLevel4Design;
				break;
			case 5:
				save = SLevel5Design;
				break;
		}
		// A level with no saved record has nothing to apply, as OpenLevel treats it.
		if (save != string.Empty)
		{
			RebuildData (save);
		}
	}
	
	private void RebuildData(string save)
	{
		// The index is reset because it counts the entries of this record only; the count entry is
		// found through it further down.
		iPositionsIndex = 0;
		// Loop through save data - apply to variables, add to v3Positions[]
		string[] sEntries = save.Split(new char[] {'(',')'});
		foreach (string sEntry in sEntries)
		{
			if (sEntry.Trim() != string.Empty)
			{
				v3Positions[iPositionsIndex] = StringToV3(sEntry);
				iPositionsIndex++;
			}
		}
		
		// LOOP order IS IMPORTANT
		int iIndex = 0;
		// Each enemy uses six consecutive entries in the order SaveData wrote them. Only x is
		// read, and the int cast drops any fraction.
		for (int i = 0; i < enemy.Length; i++)
		{
			enemy[i].health = (int)v3Positions[iIndex].x;
			iIndex++;
			enemy[i].armor = (int)v3Positions[iIndex].x;
			iIndex++;
			enemy[i].weakness = (int)v3Positions[iIndex].x;
			iIndex++;
			enemy[i].goldValue = (int)v3Positions[iIndex].x;
			iIndex++;
			enemy[i].speed = (int)v3Positions[iIndex].x;
			iIndex++;
			enemy[i].damageToPlayer = (int)v3Positions[iIndex].x;
			iIndex++;
		}
		// Each tower uses four entries per element of its fRadius array, then one DamageType
		// entry, so a tower with three levels uses 13 entries. fAttackSpeed, iAttackPower and
		// iUpgradeCost need at least as many elements as fRadius.
		for (int i = 0; i < tower.Length; i++)
		{
			for (int t = 0; t < tower[i].fRadius.Length; t++)
			{
				tower[i].fRadius[t] = v3Positions[iIndex].x;
				iIndex++;
				tower[i].fAttackSpeed[t] = v3Positions[iIndex].x;
				iIndex++;
				tower[i].iAttackPower[t] = (int)v3Positions[iIndex].x;
				iIndex++;
				tower[i].iUpgradeCost[t] = (int)v3Positions[iIndex].x;
				iIndex++;
			}
			tower[i].DamageType = (int)v3Positions[iIndex].x;
			iIndex++;
		}
		// The array lengths set on this component decide how many entries each list uses. Changing
		// a length shifts every later entry when an older record is read.
		for (int i = 0; i < iNumberOfWaves.Length; i++)
		{
			iNumberOfWaves[i] = (int)v3Positions[iIndex].x;
			iIndex++;
		}
		for (int i = 0; i < iEnemiesPerWave.Length; i++)
		{
			iEnemiesPerWave[i] = (int)v3Positions[iIndex].x;
			iIndex++;
		}
		for (int i = 0; i < iEnemyTypes.Length; i++)
		{
			iEnemyTypes[i] = (int)v3Positions[iIndex].x;
			iIndex++;
		}
		for (int i = 0; i < iTimeBtwnWaves.Length; i++)
		{
			iTimeBtwnWaves[i] = (int)v3Positions[iIndex].x;
			iIndex++;
		}
		for (int i = 0; i < iPlayerHealth.Length; i++)
		{
			iPlayerHealth[i] = (int)v3Positions[iIndex].x;
			iIndex++;
		}
		for (int i = 0; i < fEnemySpeed.Length; i++)
		{
			fEnemySpeed[i] = v3Positions[iIndex].x;
			iIndex++;
		}
		for (int i = 0; i < fShotSpeed.Length; i++)
		{
			fShotSpeed[i] = v3Positions[iIndex].x;
			iIndex++;
		}
		for (int i = 0; i < fRadius.Length; i++)
		{
			fRadius[i] = v3Positions[iIndex].x;
			iIndex++;
		}

		// Set trPathStart.position
		trPathStart.position = v3Positions[iIndex];
		iIndex++;
		// Set trPathEnd.position
		trPathEnd.position = v3Positions[iIndex];
		iIndex++;

		// The count entry is the last one parsed: x is the tower count and y the obstacle count.
		// For example, (2,3,0) means two tower positions, then three obstacle positions, then
		// three yaws, all after the path ends.
		int iTowerCount = (int)v3Positions[iPositionsIndex-1].x;
		int iObstacleCount = (int)v3Positions[iPositionsIndex-1].y;

		// iIndex moves on by one per tower, so the obstacle loop starts at the first obstacle
		// position.
		for (int i = 0; i < iTowerCount; i++)
		{
			// The identity rotation is used here, unlike the obstacle loop which takes the prefab
			// rotation.
			GameObject go = Instantiate(TOOLS_TD.TTD.goTowerPost, v3Positions[iIndex], Quaternion.identity) as GameObject;

			iIndex++;
			// Assign go to |goTowers|
			AssignToGoTowers(go);
		}
		
		for (int i = 0; i < iObstacleCount; i++)
		{
			// Each obstacle starts from the prefab rotation, and the saved world yaw is then
			// applied about its local y axis.
			GameObject go = Instantiate(TOOLS_TD.TTD.goPathObstacle, v3Positions[iIndex], TOOLS_TD.TTD.goPathObstacle.transform.rotation) as GameObject;
			// Obstacle yaws are stored after all obstacle positions, so the yaw for the current
			// obstacle sits iObstacleCount entries ahead.
			go.transform.Rotate(0, v3Positions[iIndex+iObstacleCount].x, 0);
			
			iIndex++;
			// Assign go to |goPathObstacles|
			AssignToGoPathObstacle(go);
		}
	}
	
	/// <summary>
	/// Puts the object in the first free slot; when there is none, the object stays in the scene
	/// but is not tracked.
	/// </summary>
	private void AssignToGoTowers(GameObject goT)
	{
		for (int i = 0; i < goTowers.Length; i++)
		{
			if (goTowers[i] == null)
			{
				goTowers[i] = goT;
				return;
			}
		}
	}
	/// <summary>
	/// Same first-free-slot rule, for obstacles.
	/// </summary>
	private void AssignToGoPathObstacle(GameObject go)
	{
		for (int i = 0; i < goPathObstacles.Length; i++)
		{
			if (goPathObstacles[i] == null)
			{
				goPathObstacles[i] = go;
				return;
			}
		}
	}
	
	/// <summary>
	/// Takes up to three comma-separated numbers into x, y, z; extra numbers are ignored and
	/// missing ones stay 0. Numbers are read in the invariant culture, as SaveData writes them.
	/// </summary>
	private Vector3 StringToV3(string s)
	{
		Vector3 v3Save = new Vector3(0,0,0);
		
		// iAxis counts only non-blank numbers, so "1.5,,2" gives (1.5, 2, 0).
		int iAxis = 1;
		string[] sNumbers = s.Split(new char[] {','});
		foreach (string sNumber in sNumbers)
		{
			if (sNumber.Trim() != string.Empty)
			{
				switch (iAxis)
				{
					case 1:
						// float.Parse throws on text that is not a number, and that stops
						// RebuildData partway through.
						v3Save.x = float.Parse(sNumber, CultureInfo.InvariantCulture);
						iAxis++;
						break;
					case 2:
						v3Save.y = float.Parse(sNumber, CultureInfo.InvariantCulture);
						iAxis++;
						break;
					case 3:
						v3Save.z = float.Parse(sNumber, CultureInfo.InvariantCulture);
						iAxis++;
						break;
				}
			}
		}
		
		return v3Save;
	}
	/// <summary>
	/// Vector3's own string form, written in the invariant culture so that StringToV3 reads it back
	/// in any locale.
	/// </summary>
	private string V3ToString(Vector3 v3)
	{
		return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", v3.x, v3.y, v3.z);
	}
	
	/// <summary>
	/// Builds the record for TOOLS_TD.TTD.iLevel and stores it under that level's key. For levels
	/// outside 1 to 5 the string is built but not stored.
	/// </summary>
	public void SaveData()
	{
		// The level's key is first set to an empty string, so the old record is gone while the new
		// one is built.
		string save = string.Empty;
		switch (TOOLS_TD.TTD.iLevel)
		{
			case 1:
				SLevel1Design = save;
				break;
			case 2:
				SLevel2Design = save;
				break;
			case 3:
				SLevel3Design = save;
				break;
			case 4:
				SLevel4Design = save;
				break;
			case 5:
				SLevel5Design = save;
				break;
		}
		
		// v3Positions is zeroed here but not read by SaveData; RebuildData overwrites the entries
		// it parses.
		for (int v = 0; v < v3Positions.Length; v++)
		{
			v3Positions[v] = new Vector3(0,0,0);
		}
		
		// Add variables as (x)(x)(x)
		// Add Vector3's as (x,x,x)
		// Order of items IS IMPORTANT
		// LOOP order IS IMPORTANT!!!
		int i, t;
		for (i = 0; i < enemy.Length; i++)
		{
			// Ints are appended with their default string form. Floats further down use the
			// invariant culture, so a decimal comma cannot be split as a separator by StringToV3.
			save = save + "(" + enemy[i].health + ")";
			save = save + "(" + enemy[i].armor + ")";
			save = save + "(" + enemy[i].weakness + ")";
			save = save + "(" + enemy[i].goldValue + ")";
			save = save + "(" + enemy[i].speed + ")";
			save = save + "(" + enemy[i].damageToPlayer + ")";
		}
		for (i = 0; i < tower.Length; i++)
		{
			for (t = 0; t < tower[i].fRadius.Length; t++)
			{
				save = save + "(" + tower[i].fRadius[t].ToString (CultureInfo.InvariantCulture) + ")";
				save = save + "(" + tower[i].fAttackSpeed[t].ToString (CultureInfo.InvariantCulture) + ")";
				save = save + "(" + tower[i].iAttackPower[t] + ")";
				save = save + "(" + tower[i].iUpgradeCost[t] + ")";
			}
			save = save + "(" + tower[i].DamageType + ")";
		}
		for (i = 0; i < iNumberOfWaves.Length; i++)
		{
			save = save + "(" + iNumberOfWaves[i] + ")";
		}
		for (i = 0; i < iEnemiesPerWave.Length; i++)
		{
			save = save + "(" + iEnemiesPerWave[i] + ")";
		}
		for (i = 0; i < iEnemyTypes.Length; i++)
		{
			save = save + "(" + iEnemyTypes[i] + ")";
		}
		for (i = 0; i < iTimeBtwnWaves.Length; i++)
		{
			save = save + "(" + iTimeBtwnWaves[i] + ")";
		}
		for (i = 0; i < iPlayerHealth.Length; i++)
		{
			save = save + "(" + iPlayerHealth[i] + ")";
		}
		for (i = 0; i < fEnemySpeed.Length; i++)
		{
			save = save + "(" + fEnemySpeed[i].ToString (CultureInfo.InvariantCulture) + ")";
		}
		for (i = 0; i < fShotSpeed.Length; i++)
		{
			save = save + "(" + fShotSpeed[i].ToString (CultureInfo.InvariantCulture) + ")";
		}
		for (i = 0; i < fRadius.Length; i++)
		{
			save = save + "(" + fRadius[i].ToString (CultureInfo.InvariantCulture) + ")";
		}
		
		int iTowerCount = 0;
		int iObstacleCount = 0;

		// V3ToString gives "(x, y, z)", which fits the bracket format; it is rounded to one
		// decimal, so saved positions lose precision.
		save = save + V3ToString (trPathStart.position);
		save = save + V3ToString (trPathEnd.position);

		// Only non-null slots are written, and iTowerCount counts them so RebuildData knows how
		// many positions belong to towers.
		for (i = 0; i < goTowers.Length; i++)
		{
			if (goTowers[i] != null)
			{
				save = save + V3ToString (goTowers[i].transform.position);
				iTowerCount++;
			}
		}
		for (i = 0; i < goPathObstacles.Length; i++)
		{
			if (goPathObstacles[i] != null)
			{
				save = save + V3ToString (goPathObstacles[i].transform.position);
				iObstacleCount++;
			}
		}
		// The second pass writes each obstacle's world yaw in the same slot order as the positions
		// above. This sets the iObstacleCount offset that RebuildData uses.
		for (i = 0; i < goPathObstacles.Length; i++)
		{
			if (goPathObstacles[i] != null)
			{
				save = save + "(" + goPathObstacles[i].transform.eulerAngles.y.ToString (CultureInfo.InvariantCulture) + ")";
			}
		}

		// The count entry goes last because RebuildData takes it as the final parsed entry. For
		// example, 2 towers and 3 obstacles give "(2,3,0)".
		save = save + "(" + iTowerCount + "," + iObstacleCount + "," + 0 + ")";

		// Logs the whole record to the Unity console.
		print ("save = " + save);

		switch (TOOLS_TD.TTD.iLevel)
		{
			case 1:
				SLevel1Design = save;
				break;
			case 2:
				SLevel2Design = save;
				break;
			case 3:
				SLevel3Design = save;
				break;
			case 4:
				SLevel4Design = save;
				break;
			case 5:
				SLevel5Design = save;
				break;
		}
	}
	/// <summary>
	/// Called from ToolObject.Duplicate. The object goes into the first null slot; when the array
	/// is full it is not tracked.
	/// </summary>
	public void AddTowerPost(GameObject go)
	{
		for (int i = 0; i < goTowers.Length; i++)
		{
			if (goTowers[i] == null)
			{
				goTowers[i] = go;
				return;
			}
		}
	}
	public void AddPathObstacle(GameObject go)
	{
		for (int i = 0; i < goPathObstacles.Length; i++)
		{
			if (goPathObstacles[i] == null)
			{
				goPathObstacles[i] = go;
				return;
			}
		}
	}
	
	/// <summary>
	/// With a non-empty record, every tracked object is cleared and the scene is rebuilt from the
	/// record. With no record, the scene goes back to one tower post and one obstacle at
	/// v3InitialPositions. Levels outside 1 to 5 count as unsaved.
	/// </summary>
	public void OpenLevel(int level)
	{
		bool bSaved = false;
		switch (level)
		{
			case 1:
				if (SLevel1Design != string.Empty)
				{
					bSaved = true;
				}
				break;
			case 2:
				if (SLevel2Design != string.Empty)
				{
					bSaved = true;
				}
				break;
			case 3:
				if (SLevel3Design != string.Empty)
				{
					bSaved = true;
				}
				break;
			case 4:
				if (SLevel4Design != string.Empty)
				{
					bSaved = true;
				}
				break;
			case 5:
				if (SLevel5Design != string.Empty)
				{
					bSaved = true;
				}
				break;
		}
		
		switch (bSaved)
		{
			case true:
				ClearLevel ();
				ApplyData (level);
				break;
			case false:
				ClearAndResetLevel ();
				break;
		}
	}
	/// <summary>
	/// Each slot is set to null before Destroy, so RebuildData can fill the slots at once even
	/// though Unity removes the object only at the end of the frame.
	/// </summary>
	private void ClearLevel()
	{
		for (int i = 0; i < goTowers.Length; i++)
		{
			if (goTowers[i] != null)
			{
				GameObject go = goTowers[i];
				goTowers[i] = null;
				Destroy (go);
			}
		}
		for (int i = 0; i < goPathObstacles.Length; i++)
		{
			if (goPathObstacles[i] != null)
			{
				GameObject go = goPathObstacles[i];
				goPathObstacles[i] = null;
				Destroy (go);
			}
		}
	}
	
	/// <summary>
	/// Index 0 of each array is skipped; that object is kept (or made again when a rebuild or a
	/// delete left the slot empty) and moved back to its starting position. The other slots are not
	/// set to null here.
	/// </summary>
	public void ClearAndResetLevel()
	{
		for (int i = 1; i < goTowers.Length; i++)
		{
			if (goTowers[i] != null)
			{
				Destroy (goTowers[i]);
			}
		}
		for (int i = 1; i < goPathObstacles.Length; i++)
		{
			if (goPathObstacles[i] != null)
			{
				Destroy (goPathObstacles[i]);
			}
		}
		
		trPathStart.position = v3InitialPositions[0];
		trPathEnd.position = v3InitialPositions[1];
		if (goTowers[0] == null)
		{
			goTowers[0] = Instantiate(TOOLS_TD.TTD.goTowerPost, v3InitialPositions[2], Quaternion.identity) as GameObject;
		}
		goTowers[0].transform.position = v3InitialPositions[2];
		if (goPathObstacles[0] == null)
		{
			goPathObstacles[0] = Instantiate(TOOLS_TD.TTD.goPathObstacle, v3InitialPositions[3], TOOLS_TD.TTD.goPathObstacle.transform.rotation) as GameObject;
		}
		goPathObstacles[0].transform.position = v3InitialPositions[3];
	}
}

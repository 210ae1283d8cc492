/*
 * Lays out a rows-by-columns block of prefab copies under a parent, left to right and then
 * downward from a start transform, and keeps slot records that pair each copy with a potion
 * number. Grid and AdjustSpacing both step the shared v3SpawnPosition cursor by fOffset and reset
 * it when done, so Start must have set the cursor first. RemoveFromGrid frees the first slot
 * holding the given potion number and lowers the used count.
 */
using UnityEngine;
using ALCHEMY;

public class GridMaker : MonoBehaviour 
{
	public static GridMaker GM = null;
	public int iRows;
	public int iColumns;
	public GridPosition[] gpGridPosition;
	public int iGridPositionIndex; // for determining how many used items are in gpGridPosition

	public GameObject goGridPosition;
	public Transform trStartPosition;
	public Vector3 v3SpawnPosition;
	public Transform trGridParent;
	public float fOffset;

	void Awake()
	{
		GM = this;
	}

	void Start()
	{
		v3SpawnPosition = trStartPosition.position;
	}

	void OnValidate()
	{
	}

	public void Grid()
	{
		int iIndex = 0;
		
		for(int i = 0; i < iRows; i++)
		{
			for(int j = 0; j < iColumns; j++)
			{
				
				GameObject goTemp = Instantiate(goGridPosition, v3SpawnPosition, goGridPosition.transform.rotation) as GameObject;
				goTemp.transform.parent = trGridParent; // don't forget to set parent or it will stay at world position
				goTemp.name = "" + iIndex;
				// Slots fill row by row: with 2 rows and 3 columns the copies land in slots 0 to
				// 5, so the array needs at least iRows times iColumns entries.
				gpGridPosition[iIndex].goGrid = goTemp;
				iIndex++;
				
				v3SpawnPosition.x += fOffset;
			}
			v3SpawnPosition.x = trStartPosition.position.x;
			v3SpawnPosition.y -= fOffset;
		}
		
		v3SpawnPosition = trStartPosition.position;
	}

	public void AdjustSpacing()
	{
		int iIndex = 0;
		for (int i = 0; i < iRows; i++)
		{
			for (int j = 0; j < iColumns; j++)
			{
				gpGridPosition[iIndex].goGrid.transform.position = v3SpawnPosition;
				iIndex++;
				
				v3SpawnPosition.x += fOffset;
			}
			v3SpawnPosition.x = trStartPosition.position.x;
			v3SpawnPosition.y -= fOffset;
		}
		
		v3SpawnPosition = trStartPosition.position;
	}

	public void RemoveFromGrid(int ponum)
	{
		print ("RemoveFromGrid " + ponum);
		for(int i = 0; i < gpGridPosition.Length; i ++)
		{
			if(gpGridPosition[i].iPotionNumber == ponum)
			{
				gpGridPosition[i].bUsed = false;
				gpGridPosition[i].iPotionNumber = 0;
				iGridPositionIndex --;
				AL.GetScore();
				return;
			}
		}
	}


}

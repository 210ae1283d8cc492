/*
 * Edits one enemy's weakness in the TOOLS_Balance table. Four buttons pick a type index; the
 * matching goButtons entry is scaled up, the others are reset, and the choice is written straight
 * back. On Start the enemy enum is mapped to its table index, and the stored weakness becomes the
 * first selection.
 */
using UnityEngine;

public class TypeSelection : MonoBehaviour {
	
	public int		iType;
	
	public EnemyType ET_Current;
	private int		iEnemyType;
	
	public Button3D Type1Button;
	public Button3D Type2Button;
	public Button3D Type3Button;
	public Button3D Type4Button;
	public Button3D SaveStatButton;
	
	public GameObject[] 	goButtons;
	
	public Vector3 v3InitialScale;
	public Vector3 v3ActiveScale;
	
	void Start () 
	{
		Type1Button.dButtonUpValue += SetActiveType;
		Type2Button.dButtonUpValue += SetActiveType;
		Type3Button.dButtonUpValue += SetActiveType;
		Type4Button.dButtonUpValue += SetActiveType;
		
		SaveStatButton.dButtonUp += SaveData;
		
		switch (ET_Current){
			case EnemyType.Skeleton:
			iEnemyType = 0;
			break;
			case EnemyType.Orc:
			iEnemyType = 1;
			break;
			case EnemyType.Barbarian:
			iEnemyType = 2;
			break;
			case EnemyType.DarkElf:
			iEnemyType = 3;
			break;
			case EnemyType.Dragon:
			iEnemyType = 4;
			break;
		}
		
		SetInitialValue();
	}
	
	void SetInitialValue()
	{
		// With EnemyType.None nothing is read or saved, and only the inspector's iType is
		// highlighted.
		if( ET_Current != EnemyType.None){
			iType = TOOLS_Balance.TB.enemy[iEnemyType].weakness;
		}
		SetActiveType( iType );
	}
	
	void SetActiveType(float value)
	{
		iType	= (int) value;
		
		for (int i = 0; i < goButtons.Length; i++){
			// Button values must match goButtons positions, because the value decides which button
			// is enlarged.
			if (i == (int) value){
				goButtons[i].transform.localScale = v3ActiveScale;
			} else {
				goButtons[i].transform.localScale = v3InitialScale;
			}
		}
		
		SaveData();
	}
	
	public void SaveData()
	{
		if( ET_Current != EnemyType.None){
			TOOLS_Balance.TB.enemy[iEnemyType].weakness = iType;
		}
	}
}

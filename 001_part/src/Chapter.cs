using UnityEngine;

public class Chapter : MonoBehaviour {

	public ChapterState CS;
	public PageState PS;
	public TextMesh tmLocked;												//Text to be displayed over the lock art(Text is mostly unused)
	public Renderer reLocked;
	public int iChapterNumber;												//identifies what chapters this is. Number is based off chapter choosen in the editor
	public bool bLocked;													//Boolean to check if the chapter is locked or unlocked.
	public int iChapterState;
	public bool bDebugUnlock;
	public GameObject goButtonDown;											//Object that shows up when button is down. Used for visual feedback. Child of Chapter Prefab.
	
	// Use this for initialization
	void OnEnable ()
	{
		if(bDebugUnlock)
		{
			CS = ChapterState.Unlocked;
		}

		if(!bDebugUnlock)
		{
		// BOM_ChapterLock values: 0 means locked, 1 unlocked, 2 lore read.
		iChapterState = GLOBAL.BOM_ChapterLock[iChapterNumber];
		
			// Chapter 1 is always unlocked on first view, and the unlock is written back to
			// GLOBAL.
			if(iChapterNumber == 1 && iChapterState == 0)
			{
			iChapterState = 1;
			GLOBAL.BOM_ChapterLock[iChapterNumber] = 1;	
			} 
		
		// Other values leave CS as it was before.
		switch (iChapterState)
		{
			case 0:
			CS = ChapterState.Locked;
			break;
			case 1:
			CS = ChapterState.Unlocked;
			break;
			case 2:
			CS = ChapterState.ReadLore;
			break;
		}
		}
				
		switch(CS)
		{
			case ChapterState.Locked:
			//Method to change text when chapter is locked. (Text is mostly unused)
			tmLocked.text = string.Empty;
			//Change Texture when Chapter is locked.
			reLocked.material.mainTexture = Resources.Load("Lock") as Texture;
			break;
			case ChapterState.Unlocked:
			//Method to change text when chapter is locked. (Text is mostly unused)
			tmLocked.text = string.Empty;
			//Change Texture when Chapter is unlocked. (Empty Texture thats transparent)
			reLocked.material.mainTexture = Resources.Load("Unlocked") as Texture;
			break;
			case ChapterState.ReadLore:
			tmLocked.text = string.Empty;
			reLocked.material.mainTexture = Resources.Load("book") as Texture;
			break;
		}
	}
	
	void ButtonOffEvent ()
	{		
		goButtonDown.SetActive(false);
	}
	
	void ButtonDownEvent ()
	{
		goButtonDown.SetActive(true);
	}
	
	void ButtonUpEvent ()
	{

		goButtonDown.SetActive(false);
		
		// A locked chapter ignores the press.
		switch(CS)
		{
			case ChapterState.Unlocked:
				BOM_Gameboard.bom_gameboard.StartGame();
				BOM_Pages.bom_pages.ChangeState(PageState.Tutorial);
				break;
			case ChapterState.ReadLore:
				print ("Read Lore Chapter "+iChapterNumber);
				BOM_Pages.bom_pages.ChangeState(PageState.Lore);
				break;
		}
	}
}

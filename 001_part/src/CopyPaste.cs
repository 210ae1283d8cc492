/*
 * Moves the static copyPasteInfo string to and from the system clipboard through a TextEditor when
 * Copy or Paste is released.
 */
using UnityEngine;

public class CopyPaste : MonoBehaviour {

	public Button3D CopyButton;
	public Button3D PasteButton;
	

	public static string copyPasteInfo = string.Empty;
	
	TextEditor mTe;

	
	void Awake ()
	{
		mTe = new TextEditor();
		CopyButton.dButtonUp+=Copy;
		PasteButton.dButtonUp+=Paste;
	}
	
	void Copy ()
	{
		mTe.content.text = copyPasteInfo;
		mTe.SelectAll();
		mTe.Copy();
	}
	
	void Paste ()
	{
		// Cleared first so the text read back holds only the pasted contents.
		mTe.content.text = string.Empty;
		mTe.Paste();
		copyPasteInfo = mTe.content.text;
	}
}

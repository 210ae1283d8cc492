/*
 * Runs actions picked by flags in the inspector when this object gets the ButtonUpEvent message;
 * the flags are independent, and the steps run in written order, so globals are set and events
 * fired before any scene load.
 */
using UnityEngine;

public class ButtonEvent : MonoBehaviour {

	//This provides some easy ways to call some functions that can be used from the inspector.

	public bool bChangeQuestLine;
	public string sQuestLine;
	
	public bool bSetBOMChapter;
	public int iBOMChapter;

	public bool bSetGemColor;
	public string sGemColor;

	public bool bFireEvents;
	public string[] sEvent;			//This calles an E.e.EventCheck(). Hookup to fastbutton script and to "Set Appropriate Events"

	public bool bMissionComplete;
	public bool bCheckMissionCompleted;

	public bool bGetTrivia;
	public int iTriviaNum;

	public bool bOpenURL;
	public string sURL;
	public bool bChangeScene;
	public string sScene;
	public bool bExitPlayAroundQuest;

	/// <summary>
	/// Called by SendMessage from Button3D.ButtonUp on the same object, so that button needs
	/// bSendMessage set.
	/// </summary>
	void ButtonUpEvent ()
	{
	
		print ("Got Message");
		if(bChangeQuestLine)
		{
			GLOBAL.SQuestLine = sQuestLine;
		}
		
		if(bSetBOMChapter)
		{
			GLOBAL.BOMChapter = iBOMChapter;
		}
		
		if(bSetGemColor)
		{
			GLOBAL.CurrentColor = sGemColor;
			print (GLOBAL.CurrentColor);
		}
		
		if(bFireEvents)
		{
			FireEvents();
		}
		
		if(bMissionComplete)
		{
			// This flag only sets JSON's check flag, so it has to come before CompleteQuest runs.
			if(bCheckMissionCompleted)
			{
				JSON.J.bCheckCompleted = true;
			}
			JSON.J.CompleteQuest();
		}
		
			if(bGetTrivia)
		{
			JSON.J.GetQuestions(iTriviaNum);
		}
		
		if(bOpenURL)
		{
			Application.OpenURL(sURL);
		}
		
		if(bChangeScene)
		{
			if(bExitPlayAroundQuest)
			{
				JSON.J.ExitPlayARoundQuest();
			}
			
		// The loading window opens only if a Windows instance exists; the scene loads either way.
		if(Windows.W != null)
		{
		Windows.W.OpenWindow("Loading");
		}
			Application.LoadLevel(sScene);
		}
	}
	
	void FireEvents ()
	{
		for(int i=0;i<sEvent.Length;i++)
		{
			// Empty slots in sEvent are skipped.
			if(sEvent[i] != string.Empty)
			{
			print ("Sent Event = "+sEvent[i]);
			E.e.EventCheck(sEvent[i]);
			}
		}
	}
}

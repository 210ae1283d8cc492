/*
 * Holds the player's session, quest lines, quests and trivia questions fetched from a game server,
 * and exposes them to other scripts through the static J. JsonDemo requests a session for the
 * device id and WaitForJSON waits for the reply. ParseJson then reads the session fields and
 * starts GetQuestLines and GetQuests, which copy each JSON entry into the existing QuestLine and
 * Quests objects at the same index. After the quests are filled, dJSONParsed fires, and
 * SetQuestsCompleted links quests to their lines, counts completed quests and, through
 * CompletedResults, raises the result delegate for GLOBAL.CurrentQuest. Completing a quest or
 * submitting trivia sends a request whose reply is parsed again or triggers a fresh session fetch,
 * so the same arrays are refreshed in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using Vuforia;	

public class JSON : MonoBehaviour 
{
#region INNER
	/// <summary>
	/// Callback with no arguments, used for the parse-finished, questions-received and quest result
	/// notifications.
	/// </summary>
	public delegate void DJSONParsed ();
	/// <summary>
	/// Callback that receives the raw response body from StartJson, or the request error text when
	/// the body is empty.
	/// </summary>
	public delegate void JSONResponse (string response);
#endregion
	
#region PUBLIC
	public bool bGLOBALDebug;
	/// <summary>
	/// When set, the object is not kept across scene loads, and the server's update flag chooses
	/// between VersionUDID PlayGame and GetUpdate.
	/// </summary>
	public bool bPreGameOnly;
	public bool bResetNewRewards;
	/// <summary>
	/// Set in Awake to the most recently awoken instance.
	/// </summary>
	public static JSON J;
	
	public string deviceID;
	public string vendorID;
	public string version;
	public string latestVersion;
	
	public string udid;

	/// <summary>
	/// Assigned to GLOBAL.CurrentQuest when no quest is selected, and returned by GetQuest when no
	/// id matches.
	/// </summary>
	public Quests nullQuest;
	public QuestLine nullQuestLine;
	
	public Quests 	    CurrentQuest;
	public QuestLine	CurrentQuestLine;
	
	/// <summary>
	/// Filled in place by index from the reply's quest_lines list, and reply entries past the array
	/// length are ignored. Every slot must already hold an object, because SetQuestsCompleted and
	/// AddToQuestLine read each slot without a null check.
	/// </summary>
	public QuestLine[] 	my_QuestLine;
	/// <summary>
	/// Filled the same way from the quests list; GetQuest, CompletedResults and the completion
	/// checks read quest_id of every slot, so every slot must hold an object.
	/// </summary>
	public Quests[] 	Quests;
	public Question[] 	Question;
	
	public IList lQuestLine;
	
	/// <summary>
	/// Session id from the last session reply; it is sent with BadgeCheck and CheckTrivia and
	/// passed to SOCIAL.S on scene 3.
	/// </summary>
	public string sid;
	public string status;
	public string msg;
	public bool quamevikConnected;
	
	public int[] iRnd_QUAMEVIKLive_Q1;
	/// <summary>
	/// Reset to 0 each time a BadgeCheck reply arrives without an error.
	/// </summary>
	public int iIndex_QUAMEVIKLive_Q1;
	public bool bTest;
	
	public int iTestQuestNum;
	
	public TextMesh tmCompleted;
	
	public bool bCheckCompleted;
	
	public GameObject goPlayButton;
	
	public GameObject goLoadingSpheres;
	public GameObject goLoadingSpheres_3;
	public GameObject goLoadingBar;
	
	/// <summary>
	/// Number of quests in the last reply, written only when both the reply list and the array are
	/// non-empty.
	/// </summary>
	public int iQuestCount;
	
	public string deviceType;
	
	/// <summary>
	/// Cleared on every scene load; on scene 3 it is set again through SetSessionID once sid is
	/// non-empty or focus returns.
	/// </summary>
	public bool bSetSID;

	public GameObject goButtonGroup;
	
	public GameObject goCheckInteret;
	
	public GameObject goConnectionError;
	
	public GameObject goServerError;
	
	public GameObject goError;
	
	public TextMesh tmError;
	
	public Push_SetUp Push_SetUp;
	
	public TextMesh tmDeviceID;
#endregion
	
#region PRIVATE
	public bool bHaveQuestions;
	
	/// <summary>
	/// Makes CompleteQuest drop calls while a BadgeCheck request is pending, so only one runs at a
	/// time; it is cleared when the reply arrives.
	/// </summary>
	public bool bDownloading;
#endregion
	
#region DELEGATE
	public DJSONParsed dJSONParsed;
	public DJSONParsed dOnQuestComplete;
	public DJSONParsed dOnQuestFailed;
	public DJSONParsed dOnQuestNotComplete;
	public DJSONParsed dOnGotQuestions;
	
	public TextSize ts;
	
	public JSONResponse dOnJSONComplete;
	public JSONResponse dOnJSONError;
#endregion
	
#region METHODS:PUBLIC
	void Awake() 
	{
		J = this;
		// Only a full instance survives scene loads; a pre-game instance is discarded with its
		// scene.
		if (!bPreGameOnly) {
			DontDestroyOnLoad(this.gameObject);
		}
		SetUDID();
		if (bResetNewRewards) {
			GLOBAL.ResetNewRewards();
		}
		// -1 marks that no play-around quest is active, the same value ExitPlayARoundQuest
		// restores.
		GLOBAL.iPlayARoundQuest = -1;
	}
	// Use this for initialization
	void Start () 
	{
		GLOBAL.CurrentQuest = nullQuest;
		GLOBAL.CurrentQuestLine = nullQuestLine;
		// Changes nothing once Awake has stored an id, since SetUDID only writes when GLOBAL.UDID
		// is empty.
		SetUDID();
		JsonDemo(); //Call the JSON Function
	}	
	
	/// <summary>
	/// Stores the device's unique identifier in GLOBAL.UDID only if none is stored yet, so later
	/// calls keep the first id.
	/// </summary>
	void SetUDID()
	{
		if (GLOBAL.UDID == string.Empty) {
			deviceID = SystemInfo.deviceUniqueIdentifier;
			GLOBAL.UDID = deviceID;
			print ("DEVICE ID = " + GLOBAL.UDID);
			if (tmDeviceID != null) {
				tmDeviceID.text = "" + GLOBAL.UDID;
			}
		}
	}
	
	/// <summary>
	/// Unity calls this after each scene load with the build index. Indexes 1 to 4 set
	/// GLOBAL.SScene, and index 1 also clears the current quest.
	/// </summary>
	void OnLevelWasLoaded (int level) {
		print ("JSON OnLevelWasLoaded()");
		Time.timeScale = 1;
		switch (level)  {
			case 1:
				GLOBAL.SScene = "0_MainMenu";
				ExitPlayARoundQuest();
				break;
			case 2:
				GLOBAL.SScene = "1_Quests";
				break;
			case 3:
				GLOBAL.SScene = "2_QuestRoad";
				break;
			case 4:
				GLOBAL.SScene = "3_ARCamera";
				break;
		}
		bSetSID = false;
		DestroyOtherJson();
		// On scene 3 the session data is fetched again so completion results for the current quest
		// are raised, and the session id is handed to SOCIAL.S.
		if (Application.loadedLevel == 3) {
			print ("LOADED LEVEL QUEST ROAD");
			CheckCompleted ();
			if (SOCIAL.S != null) {
				SOCIAL.S.SetSessionID(sid);
				SOCIAL.S.deviceID = GLOBAL.UDID;
			}
			if (goLoadingSpheres_3 == null) {
				goLoadingSpheres_3 = GameObject.Find("LoadingSpheres_3");
			}
		}
	}
	public void ExitPlayARoundQuest ()	{
		GLOBAL.CurrentQuest = nullQuest;
		GLOBAL.CurrentQuestLine = nullQuestLine;
		GLOBAL.iPlayARoundQuest = -1;
	}
	/// <summary>
	/// Looks up the first GameObject named 0_JSON and destroys it when its JSON component is not
	/// this instance; it does nothing when no such object exists.
	/// </summary>
	public void DestroyOtherJson () {
		if ( (GameObject.Find ("0_JSON")) != null) {
			if ( (GameObject.Find ("0_JSON").GetComponent<JSON>()) != this) {
				Destroy ( GameObject.Find ("0_JSON") );
			}
		}
	}
	
	/// <summary>
	/// Sends the same session request as JsonDemo, but only reports to TestConnection whether a
	/// body came back, without parsing it.
	/// </summary>
	public void ConnectionTest ()
	{
		string url = string.Empty; 
		if (!Debug.isDebugBuild) {
			url = "http://game-server.example/InitSession?udid=" + deviceID +"&device=" + deviceType + "&version=" + TrackedBundleVersion.current;
		}
		print ("url = " + url);
		WWW www = new WWW ( url );
		StartCoroutine ( WaitForConnection (www) );
	}
	IEnumerator WaitForConnection ( WWW www )
	{
		yield return www;
		Debug.Log (www.text);
		
		// An empty body counts as no connection even when no error is reported.
		if (www.text != string.Empty) {
				TestConnection.TC.InternetConnection(true);
		}
		
		if (www.text == string.Empty) {
				TestConnection.TC.InternetConnection(false);
		}
	}
	
	/// <summary>
	/// Two specific connect-failure messages show the server error object. Any other text is shown
	/// in tmError, scaled to fit a width of 10.5. Input is turned off in both cases.
	/// </summary>
	public void ErrorCheck (string error)
	{
		ts = new TextSize (tmError);
		Debug.Log ("ERROR + " + error);
		if (error == "couldn't connect to host" || error == "Could not connect to the server") {
			print ("My Log Server is Down");
			E.e.InputToggle (false);
			goServerError.SetActive (true);
		}
		else {
			E.e.InputToggle (false);
			goError.SetActive (true);
			tmError.text = "" + error;
			ts.FitToWidth (10.5f);
		}
	}
	
	public void JsonDemo () 
	{	
		print ("JSON JsonDemo()");
		// Fixed before the request; later BadgeCheck and CheckTrivia requests reuse the value.
		deviceType = "android";
		string url = string.Empty; 
		if (!Debug.isDebugBuild) {
			url = "http://game-server.example/InitSession?udid=" + GLOBAL.UDID +"&device=" + deviceType + "&version=" + TrackedBundleVersion.current;
		}
		print ("url = " + url);
		WWW www = new WWW (url);
		StartCoroutine (WaitForJSON(www));
	}
	
	IEnumerator WaitForJSON ( WWW www )
	{
		// Hides the buttons and shows the loading bar while the request is pending; both objects
		// are optional.
		if (goButtonGroup != null) {
			goButtonGroup.SetActive (false);
		}
		if (goLoadingBar != null) {
			goLoadingBar.SetActive (true);
		}
		yield return www;
		if (goButtonGroup != null) {
			goButtonGroup.SetActive (true);
		}
		if (goLoadingBar != null) {
			goLoadingBar.SetActive (false);
		}
		
		// Errors go to ErrorCheck, and only error-free replies are examined below.
		if (!string.IsNullOrEmpty(www.error)) {
			ErrorCheck (www.error);
		}
		
       if (string.IsNullOrEmpty(www.error)) {
			// An error-free but empty body is treated as no internet: on the main menu the
			// check-internet object replaces the buttons, and parsing is skipped.
			if (www.text == string.Empty) {
				Debug.Log ("NO Internet Connection");
				BroadcastMessage ("InternetConnection", false);
				if (Application.loadedLevelName == "0_MainMenu") {
					goButtonGroup.SetActive (false);
					goCheckInteret.SetActive (true);
				}
				yield break;
			}
			if (www.text != string.Empty && Application.loadedLevelName == "0_MainMenu") {
				Push_SetUp.EnablePush ();
				goButtonGroup.SetActive (true);
			}
			// Passing true makes ParseJson also read the session fields and the update flag.
			ParseJson (www.text, true);
		}
	}
	
	/// <summary>
	/// Expects an object whose player_data holds udid, quest_lines and quests. With bSID it also
	/// reads sid, status, msg, the version strings and quamevikConnected.
	/// </summary>
	void ParseJson ( string json, bool bSID ) 
	{
		IDictionary dictResponse = (IDictionary) Json.Deserialize (json);
		
		IDictionary dictPlayerData = (IDictionary)dictResponse["player_data"];
		udid = dictPlayerData["udid"] as string;
		
		if (bSID) {
			sid = dictResponse["sid"] as string;
			status = dictResponse["status"] as string;
			msg = dictResponse["msg"] as string;
			version = dictResponse["version"] as string;
			latestVersion = dictResponse["latestVersion"] as string;
			string sQuamevikConnected = dictResponse["quamevikConnected"] as string;
			// Only the exact strings true or false change the flag; any other value, including a
			// missing key, keeps the previous value.
			switch (sQuamevikConnected) {
				case "true":
					quamevikConnected = true;
					break;
				case "false":
					quamevikConnected = false;
					break;
			}
			
			/* UPDATE CHECK */
			if (bPreGameOnly) {
				string needToUpdate = dictResponse["update"] as string;
				print ("needToUpdate = " + needToUpdate);
				// An update value of 0 continues to the game and 1 asks for an update; other
				// values do nothing.
				switch (needToUpdate) {
					case "0":
						VersionUDID.VUDID.PlayGame();
						break;
					case "1":
						VersionUDID.VUDID.GetUpdate();
						break;
				}
			}
		}
		
		lQuestLine = (IList)dictPlayerData["quest_lines"];
		// Both lists are copied in coroutines, so the arrays change on a later frame, not by the
		// time ParseJson returns.
		StartCoroutine (GetQuestLines (lQuestLine) );
		
		IList lQuests = (IList)dictPlayerData["quests"];
		
		StartCoroutine (GetQuests (lQuests) );
	}
	
	IEnumerator GetQuestLines ( IList quest_lines )
	{
		yield return new WaitForSeconds (0);
		// Copies only as many entries as both the reply and the array hold. A null slot is skipped
		// but keeps its index, so reply entry x always maps to slot x.
		for (int x = 0; x < quest_lines.Count && x < my_QuestLine.Length; x++) 
		{
			IDictionary dictQuestLine = (IDictionary)quest_lines[x];
			if (my_QuestLine[x] != null)
			{
				my_QuestLine[x].quest_line_id 		= dictQuestLine["quest_line_id"] as string;
				my_QuestLine[x].quest_line_name 	= dictQuestLine["quest_line_name"] as string;
				my_QuestLine[x].enabled 			= dictQuestLine["enabled"] as string;
				my_QuestLine[x].scan_data_set 		= dictQuestLine["scan_data_set"] as string;
				my_QuestLine[x].mini_game_scene 	= dictQuestLine["mini_game_scene"] as string;
				my_QuestLine[x].open_scene 			= dictQuestLine["open_scene"] as string;
			}
		}
	}
	IEnumerator GetQuests ( IList quests )
	{
		yield return new WaitForSeconds (0);
		
		// Same index-for-index copy as GetQuestLines, bounded by both lengths.
		for (int x = 0; x < quests.Count && x < Quests.Length; x++) 
		{

			IDictionary dictQuest = (IDictionary)quests[x];
			// Written inside the loop, so it stays unchanged when either list is empty.
			iQuestCount = quests.Count;
			
			if (Quests[x] != null)
			{
				Quests[x].type 					= dictQuest["quest_type"] as string;
					
					Quests[x].url					= dictQuest["quest_url"] as string;
					Quests[x].type_extra 			= dictQuest["type_extra"] as string;
					Quests[x].enabled 				= dictQuest["enabled"] as string;
	            	Quests[x].quest_id 				= dictQuest["quest_id"] as string;
					Quests[x].quest_line 			= dictQuest["quest_line"] as string;
	            	Quests[x].name 					= dictQuest["name"] as string;
	            	Quests[x].description 			= dictQuest["description"] as string;
	            	Quests[x].completion_lore 		= dictQuest["completion_lore"] as string;
					Quests[x].locked 				= dictQuest["locked"] as string;
					Quests[x].badge_id 				= dictQuest["badge_id"] as string;
					Quests[x].target_id				= dictQuest["target_id"] as string;
					Quests[x].dependency 			= dictQuest["dependency"] as string;
					Quests[x].completed				= dictQuest["completed"] as string;
			}
		}
		// Listeners are notified after the quests are copied, but before quest lines are linked
		// and completed counts are recomputed.
		if (dJSONParsed != null) {
			dJSONParsed ();
		}
		SetQuestsCompleted ();
	}
	/// <summary>
	/// Finds each quest line whose id parses to questline_id and adds the quest's id to its
	/// iQuestNumbers once, keeping the list sorted and iQuestCount equal to its length. The scan
	/// stops at the first line with an empty id. Example: adding quest 7 to a line holding 3 and 9
	/// gives 3, 7, 9 and a count of 3, and adding 7 again changes nothing.
	/// </summary>
	void AddToQuestLine (int questline_id, Quests q)
	{
		for (int x = 0; x < my_QuestLine.Length; x++) 
		{
			if (my_QuestLine[x].quest_line_id == string.Empty) {
				return;
			}
			
			if ( int.Parse ( my_QuestLine[x].quest_line_id ) == questline_id) {
				bool bQuestAlreadyInside = false;
				for (int z = 0; z < my_QuestLine[x].iQuestNumbers.Count; z++) {
					if (my_QuestLine[x].iQuestNumbers[z] == int.Parse ( q.quest_id )) 	{
						bQuestAlreadyInside = true;
					}
				}
				if (!bQuestAlreadyInside) {
					my_QuestLine[x].iQuestNumbers.Add (int.Parse (q.quest_id));
					my_QuestLine[x].iQuestCount = my_QuestLine[x].iQuestNumbers.Count;
					my_QuestLine[x].iQuestNumbers.Sort ();
				}
			}
		}
	}
	/// <summary>
	/// Linear search comparing the decimal text of id with each quest_id; returns nullQuest when
	/// nothing matches.
	/// </summary>
	public Quests GetQuest (int id) {
		for (int x = 0; x < Quests.Length; x++) 
		{
			if (id.ToString () == Quests[x].quest_id) {
				return Quests[x];
			}
		}
		return nullQuest;
	}
	/// <summary>
	/// Runs in two passes. The first links each enabled quest to a line by treating its quest_line
	/// number as an array index, and the second counts completed quests per line by comparing id
	/// text. Example: a quest with enabled 1, completed 1, type Trivia and quest_line 2 calls
	/// AddToQuestLine when y is 2, then increments every line whose id is the string 2.
	/// </summary>
	void SetQuestsCompleted () 
	{
		print ("SetQuestsCompleted()");
		for (int x = 0; x < Quests.Length; x++) 
		{
			if (Quests[x] != null) {
				for (int y = 0; y < my_QuestLine.Length; y++) 
				{
					// A quest with an empty quest_line is never linked.
					if (Quests[x].quest_line == string.Empty) {
						break;
					}
					if (Quests[x].enabled == "1" 
					    && int.Parse (Quests[x].quest_line) == y
					   )
					{
						AddToQuestLine (y, Quests[x]);
					}
				}
			}
		}
		// Counts are reset before recounting so repeated parses don't accumulate.
		for (int x = 0; x < my_QuestLine.Length; x++) 
		{
			my_QuestLine[x].iQuestsCompleted = 0;
		}
		for (int x = 0; x < Quests.Length; x++) 
		{
			if (Quests[x] != null) {
				for (int y = 0; y < my_QuestLine.Length; y++) 
				{
					// Quiz quests never count as completed, and the line is matched by exact id
					// text rather than by index.
					if (Quests[x].enabled == "1" 
						&& Quests[x].completed == "1" 
						&& Quests[x].type != "Quiz" 
						&& Quests[x].quest_line == my_QuestLine[y].quest_line_id 
					){
						my_QuestLine[y].iQuestsCompleted++;
					}
				}
			}
		}
		print ("bCheckCompleted = " + bCheckCompleted);
		CompletedResults ();
	}

	/// <summary>
	/// Reports GLOBAL.CurrentQuest to BadgeCheck along with the session id; a call made while
	/// another request is pending is dropped.
	/// </summary>
	public void CompleteQuest ()
	{
		int qID = int.Parse (GLOBAL.CurrentQuest.quest_id);
		print ("quest_id = " + qID);
		if (bDownloading == false) {
			bDownloading = true;
			string url = string.Empty; 
			if (!Debug.isDebugBuild) {
				url = "http://game-server.example/BadgeCheck?sid=" + sid +"&qID=" + qID + "&device=" + deviceType;
			}
			Debug.Log ("GIVE TO SAM qID=" + qID + "&device=" + deviceType);
			WWW www = new WWW (url);
			StartCoroutine (WaitForQuestComplete (www));
		}
	}
	
	/// <summary>
	/// Same request as the parameterless overload, but for an explicit quest id.
	/// </summary>
	public void CompleteQuest (int quest_id)
	{
		print ("CompleteQuest() quest_id = " + quest_id);
		if (bDownloading == false) {
			bDownloading = true;
			string url = string.Empty; 
			if (!Debug.isDebugBuild) {
				url = "http://game-server.example/BadgeCheck?sid=" + sid +"&qID=" + quest_id + "&device=" + deviceType;
			}
			Debug.Log ("GIVE TO SAM qID=" + quest_id + "&device=" + deviceType);
			WWW www = new WWW (url);
			StartCoroutine (WaitForQuestComplete (www));
		}
	}

	IEnumerator WaitForQuestComplete ( WWW www )
	{
		Debug.Log ( "WaitForQuestComplete()" );
		yield return www;
		// Cleared as soon as the reply arrives, failed or not, so a failed request does not block
		// later ones.
		bDownloading = false;
		if (SOCIAL.S != null) {
			SOCIAL.S.Loading (false);
		}
		if (!string.IsNullOrEmpty(www.error)) {
			ErrorCheck (www.error);
		}
		
        if (string.IsNullOrEmpty(www.error)) {
			if (!string.IsNullOrEmpty(www.text)) {
				Debug.Log ( "TEXT + " + www.text);
			}
			if (string.IsNullOrEmpty(www.error)) {
				Debug.Log ( "ERROR + " + www.error);
			}
			iIndex_QUAMEVIKLive_Q1 = 0;
			if (www.text != string.Empty) {
				// Passing false reparses the quests from the reply, which must still contain
				// player_data, without replacing the session fields.
				ParseJson ( www.text, false );
			}
		}
	}

	/// <summary>
	/// Reports the stored result of GLOBAL.CurrentQuest: completed 1 raises dOnQuestComplete, 0
	/// raises dOnQuestFailed, and a missing value raises dOnQuestNotComplete. Nothing runs in the
	/// _Legal and _PreGame scenes, or when the current quest's type is the string 0.
	/// </summary>
	void CompletedResults () 
	{
		// USED TO FIND RESULT OF COMPLETED QUEST //
		if (Application.loadedLevelName == "_Legal" || Application.loadedLevelName == "_PreGame") {
			return;
		}
		
		Debug.Log ("CompletedResults()");
		if (GLOBAL.CurrentQuest.type == "0")
		{
			print ("null");
			return;
		}
			
		// Cleared here, so the flag only stays true between CheckCompleted and the next completed
		// parse.
		bCheckCompleted = false;
		int qID = int.Parse (GLOBAL.CurrentQuest.quest_id);
		for (int x = 0; x < Quests.Length; x++) 
		{
			// Slots with an empty id are skipped before parsing. Every matching slot raises its
			// delegate, so duplicate ids fire more than once.
			if (Quests[x].quest_id != string.Empty && int.Parse (Quests[x].quest_id) == qID) 
			{
				Debug.Log ( "found quest # " + qID );
				if (Quests[x].completed == "1") {
					Debug.Log ("Complete");
					if (dOnQuestComplete != null) {
						dOnQuestComplete ();
					}
				}
				if (Quests[x].completed == "0") {
					Debug.Log ("Fail");
					if (dOnQuestFailed != null) {
						dOnQuestFailed ();
					}
				}
				if (Quests[x].completed == null) {
					Debug.Log ("NotComplete");
					if (dOnQuestNotComplete != null) {
						dOnQuestNotComplete ();
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Sets the flag and fetches the session data again; the result arrives later through
	/// CompletedResults.
	/// </summary>
	public void CheckCompleted () {
		Debug.Log ( "CheckCompleted()" );
		bCheckCompleted = true;
		JsonDemo();
	}
	/// <summary>
	/// Works like CompletedResults for one id compared as text, but returns at the first match
	/// whose completed value is 1, 0 or missing, and only 1 yields true. An id that is not found
	/// returns false without raising any delegate.
	/// </summary>
	public bool CheckIfAQuestIsCompleted (string questNum)
	{
		for (int x = 0; x < Quests.Length; x++) 
		{
			if (Quests[x].quest_id != string.Empty && Quests[x].quest_id == questNum) 
			{
				Debug.Log ( "found quest # " + questNum );
				if (Quests[x].completed == "1") {
					Debug.Log ("Complete");
					if (dOnQuestComplete != null) {
						dOnQuestComplete ();
					}
					return true;
				}
				if (Quests[x].completed == "0") {
					Debug.Log ("Fail");
					if (dOnQuestFailed != null) {
						dOnQuestFailed ();
					}
					return false;
				}
				if (Quests[x].completed == null) {
					Debug.Log ("NotComplete");
					if (dOnQuestNotComplete != null) {
						dOnQuestNotComplete ();
					}
					return false;
				}
			}
		}
		return false; 
	}
	
	/// <summary>
	/// Same lookup, but it raises no delegates; it returns true if any slot with that id has
	/// completed 1.
	/// </summary>
	public bool IsQuestCompleted (string questNum)
	{
		for (int x = 0; x < Quests.Length; x++) 
		{
			if (Quests[x].quest_id != string.Empty && Quests[x].quest_id == questNum) 
			{
				Debug.Log ( "found quest # " + questNum );
				if (Quests[x].completed == "1") {
					Debug.Log ("Complete");
					return true;
				}
			}
		}
		return false; 
	}
	
	/// <summary>
	/// Regaining focus on scene 3 marks the session id as set.
	/// </summary>
	void OnApplicationFocus (bool focus) 
	{
		if (Application.loadedLevel == 3 && focus == true) {
			SetSessionID ();
			Debug.Log ( "OnApplicationFocus()" );
		}
	}
	
	/// <summary>
	/// On scene 3 this marks the session as set once sid is non-empty; while sid is the empty
	/// string it logs every frame.
	/// </summary>
	void Update () 
	{
		if (Application.loadedLevel == 3) {
			if (sid != string.Empty && bSetSID == false) {
				SetSessionID ();
			}
			if (sid == string.Empty) {
				print ("no session id");
			}
		}
	}
	
	/// <summary>
	/// Requests the question set for the given trivia number; the reply fills Question through
	/// ParseQuestion.
	/// </summary>
	public void GetQuestions ( int iTriviaNum ) 
	{
		print ("GetQuestions()");
		string url = string.Empty; 
		if (!Debug.isDebugBuild) {
			url = "http://game-server.example/StartTrivia?trivia=" + iTriviaNum;
		}
		print ("Trivia url = " + url);
		WWW www = new WWW (url);
		StartCoroutine ( WaitForQuestions (www));
	}
	
	IEnumerator WaitForQuestions ( WWW www )
	{
		yield return www;
		
		if (!string.IsNullOrEmpty(www.error)) {
			ErrorCheck (www.error);
		}
		
        if (string.IsNullOrEmpty(www.error)) 
		{
            // Set on any error-free reply, even when the body is empty and nothing is parsed.
            bHaveQuestions = true;
            print ( "trivia = " + www.text );
			if (www.text != string.Empty) {
				ParseQuestion ( www.text );
			}
		}
	}
	
	void ParseQuestion ( string json ) 
	{
		IDictionary dictResponse = (IDictionary) Json.Deserialize (json);
		
		IList lQuestions = (IList)dictResponse["questions"];
		
		StartCoroutine (GetQuestions (lQuestions) );
	}
	
	/// <summary>
	/// Copies each question into the slot at the same index, skipping null slots. dOnGotQuestions
	/// fires after the loop even when nothing was copied.
	/// </summary>
	IEnumerator GetQuestions ( IList questions )
	{
		yield return new WaitForSeconds (0);
		
		for (int x = 0; x < questions.Count && x < Question.Length; x++) 
		{
			if (Question[x] != null)
			{
				IDictionary dictQuestion = (IDictionary)questions[x];
				
				Question[x].question_id 	= dictQuestion["question_id"] as string;
				Question[x].question 		= dictQuestion["question"] as string;
				Question[x].c 				= dictQuestion["c"] as string;
				Question[x].a1 				= dictQuestion["a1"] as string;
				Question[x].a2 				= dictQuestion["a2"] as string;
				Question[x].a3 				= dictQuestion["a3"] as string;
				Question[x].a4 				= dictQuestion["a4"] as string;
				Question[x].game_code		= dictQuestion["game_code"] as string;
			}
		}
		if (dOnGotQuestions != null) {
			dOnGotQuestions ();
		}
	}
	
	/// <summary>
	/// Sends the trivia number and the correct count with the session id. On success the session
	/// data is fetched again through JsonDemo, so quest completion state is refreshed.
	/// </summary>
	public void CheckTrivia ( int iTriviaNum, int iNumCorrect )
	{
		string url = string.Empty; 
		print ("TriviaNum = " + iTriviaNum + " iNumCorrect = " + iNumCorrect);
		if (!Debug.isDebugBuild) {
			url = "http://game-server.example/CheckTrivia?trivia=" + iTriviaNum + "&r=" + iNumCorrect + "&sid="+ sid + "&device=" + deviceType;
		}
		print ("Check trivia = trivia=" + iTriviaNum + "&r=" + iNumCorrect + "&device=" + deviceType);
		WWW www = new WWW (url);
		StartCoroutine ( WaitForStartTrivia (www));
	}

	IEnumerator WaitForStartTrivia ( WWW www )
	{
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			print ("WaitForStartTrivia() Error!");
			ErrorCheck (www.error);
		}
		
        if (string.IsNullOrEmpty(www.error)) {
			print ("WaitForStartTrivia() Completed");
			JsonDemo ();
		}
	}
	
	void SetSessionID ()
	{
		Debug.Log ("SetSessionID()");
		bSetSID = true;
	}
	
	/// <summary>
	/// Fetches any URL and hands the body to dOnJSONComplete, or the error text to dOnJSONError
	/// when the body is empty; nothing is parsed here.
	/// </summary>
	public void StartJson (string url)
	{
		WWW www = new WWW (url);
		StartCoroutine (WaitForNewJSON (www));
	}
	
	IEnumerator WaitForNewJSON ( WWW www )
	{
		yield return www;
		
		if (www.text == string.Empty) {
			print ("json error");
			if (dOnJSONError != null) {
				dOnJSONError ( www.error );
			}
		}
		if (www.text != string.Empty) {
			print ("json complete");
			if (dOnJSONComplete != null) {
				dOnJSONComplete ( www.text );
			}
		}
	}
#endregion
}

/*
 * Holds game-wide state in static members so every scene reads and writes the same values without
 * passing objects around. Some state lives only in memory for the current run: scene names, the
 * selected quest and quest line, per-quest mission counters and the lock arrays. The rest is
 * persisted in PlayerPrefs through properties, mostly flags stored as 0 or 1, plus high scores and
 * a few strings. Setting SQuestLine or IQuestNumber searches the arrays under JSON.J and mirrors
 * the match into both GLOBAL and JSON.J, so those arrays must be filled before either setter is
 * used. Many bool and int properties pair with a public cache field that the getter refreshes from
 * PlayerPrefs on each read.
 */
using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Although this derives from MonoBehaviour, every member is static, so no instance is needed to
/// use it. The inherited static print is what lets GetQuestState log.
/// </summary>
public class GLOBAL : MonoBehaviour 
{
	
	/// <summary>
	/// Only written through the SScene setter, which keeps it one step behind sScene.
	/// </summary>
	public static string 			sPreviousScene;
	public static string 			sScene;
	/// <summary>
	/// Each set shifts the old scene into sPreviousScene. For example, setting "Map" and then
	/// "Quest" leaves sPreviousScene = "Map" and sScene = "Quest". Setting the same name twice
	/// makes both fields equal, so the earlier scene is lost.
	/// </summary>
	public static string SScene {
		get {
			return sScene;
		}
		set {
			sPreviousScene = sScene;
			sScene = value;
		}
	}
	
	public static Button3D 			CurrentButton = null;
	
	/// <summary>
	/// These credentials are kept in memory only for this run. Unlike UDID below, they are never
	/// written to PlayerPrefs here.
	/// </summary>
	public static string 			CASUserName;
	public static string 			CASPassword;
	
	/// <summary>
	/// Persisted under the key "UDID", so it survives restarts. Each get reads PlayerPrefs again
	/// instead of using a cache field.
	/// </summary>
	public static string UDID {
		get {
			return PlayerPrefs.GetString("UDID");
		}
		set {
			PlayerPrefs.SetString("UDID", value);
		}
	}
	
	public static int 				iPlayARoundQuest = 0;
	
	public  static 	QuestLine	 					MiniGameQuestLine;
	public  static 	QuestLine	 					ReturnToThisQuestLine;
	
	/// <summary>
	/// Written by the SQuestLine setter. GetQuestLine sets only JSON.J.CurrentQuestLine and leaves
	/// this field alone.
	/// </summary>
	public static QuestLine 		CurrentQuestLine = null;	
	private static string 			QuestLine = null;
	/// <summary>
	/// The name is stored even when no entry matches. In that case CurrentQuestLine and
	/// JSON.J.CurrentQuestLine keep their earlier values. When two entries share a name, the first
	/// one in array order wins because of the break. JSON.J.my_QuestLine must be non-null when this
	/// is set.
	/// </summary>
	public static string SQuestLine {
		get {
			return QuestLine;
		}
		set {
			QuestLine = value;
			for(int i=0; i<JSON.J.my_QuestLine.Length; i++)
			{
				if(JSON.J.my_QuestLine[i].quest_line_name == value)
				{
					CurrentQuestLine = JSON.J.my_QuestLine[i];
					JSON.J.CurrentQuestLine = CurrentQuestLine;
					break;
				}
			}
		}
	}


	
	public static Quests 			CurrentQuest = null;
	private static int 				QuestNumber;
	/// <summary>
	/// The value is stored first, then the search begins. Each quest_id is converted with
	/// int.Parse, so an id that is not a whole number throws a FormatException partway through the
	/// search. An unmatched number leaves CurrentQuest unchanged.
	/// </summary>
	public static int IQuestNumber {
		get {
			return QuestNumber;
		}
		set {
			QuestNumber = value;
			for(int i=0; i<JSON.J.Quests.Length; i++)
			{
				if (int.Parse(JSON.J.Quests[i].quest_id) == value)
				{
					CurrentQuest = JSON.J.Quests[i];
					JSON.J.CurrentQuest = CurrentQuest;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// The result is the parsed "locked" field of the first quest whose id matches. It is -1 when
	/// the scan hits a null entry before any match, and 0 when the whole array is scanned without a
	/// match. Because the null check runs in array order, Quests = [id 5, null, id 7] queried for 7
	/// returns -1, not the state of quest 7.
	/// </summary>
	public static int GetQuestState(int iquestnum)
	{
		for(int i=0; i<JSON.J.Quests.Length; i++)
		{
			if(JSON.J.Quests[i] == null)
			{
				print("Null Quest");
				return -1;
			}
			
			if (int.Parse(JSON.J.Quests[i].quest_id) == iquestnum)
			{		
				return (int.Parse(JSON.J.Quests[i].locked));
			}
		}
		return 0;
	}
	
	
	/// <summary>
	/// An entry with an empty name is skipped, so an empty argument never matches. On a match this
	/// updates only JSON.J.CurrentQuestLine. GLOBAL's QuestLine and CurrentQuestLine stay as they
	/// were, unlike with the SQuestLine setter. With no match, the caller receives
	/// JSON.J.nullQuestLine rather than null.
	/// </summary>
	public static QuestLine GetQuestLine(string quest_line_name) {
		
		foreach(QuestLine ql in JSON.J.my_QuestLine)
		{
			if(ql.quest_line_name != String.Empty && ql.quest_line_name == quest_line_name)
			{
				JSON.J.CurrentQuestLine = ql;
				return ql; 
			}
		}
		return JSON.J.nullQuestLine;
	}
	
	
	public static string 			CurrentDescription = null;
	public static string 			CurrentCompletionLore = null;
	
	// These are the final steps in the quest line --> tells the quest controller the order the missions go in before submission (you are facing the current object)
	public static int 				OrderNumber = 0;
	public static bool 				DeviceHasCamera;
	public static string 			CameraDirection;
	public static int 				WelcomeScreen = 0;
	
	// WebQuest Lore
	public static int BWebQuest1Desc {
		get {
			switch (PlayerPrefs.GetInt("WebQuest1Desc"))
			{
			case 0:
				WebQuest1Desc=0;
				break;
			case 1:
				WebQuest1Desc=1;
				break;
			}
			return WebQuest1Desc;
		}
		set {
			WebQuest1Desc = value;
			PlayerPrefs.SetInt("WebQuest1Desc", value);
		}
	}
	/// <summary>
	/// This is the cache behind BWebQuest1Desc. It is declared after the property, which is fine
	/// for static fields. Writing it directly skips PlayerPrefs, and the next get overwrites it
	/// whenever the stored value is 0 or 1.
	/// </summary>
	public static int 				WebQuest1Desc = 0;
	/// <summary>
	/// This works like BWebQuest1Desc but uses its own key, "WebQuest2Desc".
	/// </summary>
	public static int BWebQuest2Desc {
		get {
			switch (PlayerPrefs.GetInt("WebQuest2Desc"))
			{
			case 0:
				WebQuest2Desc=0;
				break;
			case 1:
				WebQuest2Desc=1;
				break;
			}
			return WebQuest2Desc;
		}
		set {
			WebQuest2Desc = value;
			PlayerPrefs.SetInt("WebQuest2Desc", value);
		}
	}
	public static int 				WebQuest2Desc = 0;
	// END OF WebQuest Lore
	public static bool BSoundOn {
		get {
			switch (PlayerPrefs.GetInt("SOUND"))
			{
			case 0:
				SoundOn=false;
				break;
			case 1:
				SoundOn=true;
				break;
			}
			return SoundOn;
		}
		set {
			SoundOn = value;
			if(value == false)
				PlayerPrefs.SetInt("SOUND", 0);
			else if(value == true)
				PlayerPrefs.SetInt("SOUND", 1);
		}
	}
	/// <summary>
	/// This is the cache behind BSoundOn. It is only a default until the first get reloads it from
	/// PlayerPrefs.
	/// </summary>
	public static bool 				SoundOn;

	// Twitch Lore
	public static string TwitchLoginName {
			// A persisted string read fresh from PlayerPrefs on every get, with no cache field.
			get {
				return PlayerPrefs.GetString("TwitchLoginName");
			}
			set {
				PlayerPrefs.SetString("TwitchLoginName", value);
			}
		}

		/// <summary>
		/// These per-quest counters and sizes are plain statics, not PlayerPrefs values, so they
		/// return to the values written here on every launch.
		/// </summary>
		public static int[] QUAMEVIKLive_Q1_Rnd = new int[20]; //BPC 03-21-13 the Game.js needs its own stored value for this array.
		
		/// <summary>
		/// The mission totals differ between quest lines. For example, this one is 13 while most
		/// others are 10, so code iterating missions should read the matching _NumOfMissions field
		/// rather than assume a size.
		/// </summary>
		public static int QUAMEVIKLive_Q1_NumOfMissions = 13;
		public static int QUAMEVIKLive_Q1_bRandom = 0;
		public static int QUAMEVIKLive_Q1 = 0;
		public static int QUAMEVIKLive_Q1_NumOfMissionsCompleted = 0;

		public static int QUAMEVIKLive_Q2 = 0;
		public static int QUAMEVIKLive_Q2_NumOfMissions = 10;
		public static int QUAMEVIKLive_Q2_NumOfMissionsCompleted = 0;

		public static int GamesCom_Q1 = 0;
		public static int GamesCom_Q1_NumOfMissions = 10;
		public static int GamesCom_Q1_NumOfMissionsCompleted = 0;

		public static int PaxPrime_Q1 = 0;
		public static int PaxPrime_Q1_NumOfMissions = 10;
		public static int PaxPrime_Q1_NumOfMissionsCompleted = 0;

		public static int WebQuests_Q1 = 0;
		public static int WebQuests_Q1_NumOfMissions = 10;
		public static int WebQuests_Q1_NumOfMissionsCompleted = 0;

		public static int WebQuests_Q2 = 0;
		public static int WebQuests_Q2_NumOfMissions = 10;
		public static int WebQuests_Q2_NumOfMissionsCompleted = 0;

		public static int QuizQuest_Q1 = 0;
		public static int QuizQuest_Q1_NumOfMissions = 10;
		public static int QuizQuest_Q1_NumOfMissionsCompleted = 0;
		/// <summary>
		/// ResetQuiz does not clear this counter or its Q2 counterpart.
		/// </summary>
		public static int QuizQuest_Q1_NumOfQuestionsCorrect = 0;
		public static int QuizQuest_Q1_iQuestionNumber = 0;

		public static int QuizQuest_Q2 = 0;
		public static int QuizQuest_Q2_NumOfMissions = 10;
		public static int QuizQuest_Q2_NumOfMissionsCompleted = 0;
		public static int QuizQuest_Q2_NumOfQuestionsCorrect = 0;
		public static int QuizQuest_Q2_iQuestionNumber = 0;

		public static int Phase2_Q1 = 0;
		public static int Phase2_Q1_NumOfMissions = 9;
		public static int Phase2_Q1_NumOfMissionsCompleted = 0;

		public static int Phase2_Q2 = 0;
		public static int Phase2_Q2_NumOfMissions = 8;
		public static int Phase2_Q2_NumOfMissionsCompleted = 0;

		// BOM Quest Lore
		public static int LoreRewardNumber = 0;
		/// <summary>
		/// Plain statics for the current run, not persisted.
		/// </summary>
		public static string LoreRewardExcerpt;
		public static string GemSelected; // the gem we selected in the game --> should be the ID equal to portal

		//BPC 12-12-12 the CommentButtons needsto grab the current gem chosen so it can submit the appropriate data.
		public static int BOMChapter = 0;
		public static int BOMComplete = 0;
		/// <summary>
		/// The setter writes any int, including values outside 0 to 2. Such a value stays in the
		/// field for the current run only, since the getter will not reload it after a restart.
		/// </summary>
		public static int BBOMComplete {
			get {
				// A stored value other than 0, 1 or 2 leaves BOMComplete unchanged, and a missing key
				// reads as 0.
				switch (PlayerPrefs.GetInt("BOMComplete"))
				{
				case 0:
					BOMComplete=0;
					break;
				case 1:
					BOMComplete=1;
					break;
				case 2:
					BOMComplete=2;
					break;
				}
				return BOMComplete;
			}
			set {
				BOMComplete = value;
				PlayerPrefs.SetInt("BOMComplete", value);
			}
		}
		
		public static string CurrentColor; //APC added 02-06-12

		// for the JALVEDOR Quest line state manager!!!!!!!!		
		public static bool PlayingQuizQuest = false;
		public static bool PlayingMatch3Quest = false;
		public static bool PlayingBOMQuest = false;//BPC 12-12-12
		
		// this is my flag in showing the new reward!!
		public static bool BNewRewardQUAMEVIKLive_Q1 {
			get {
				switch (PlayerPrefs.GetInt("NewRewardQUAMEVIKLive_Q1_"))
				{
				case 0:
					NewRewardQUAMEVIKLive_Q1=false;
					break;
				case 1:
					NewRewardQUAMEVIKLive_Q1=true;
					break;
				}
				return NewRewardQUAMEVIKLive_Q1;
			}
			set {
				NewRewardQUAMEVIKLive_Q1 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardQUAMEVIKLive_Q1_", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardQUAMEVIKLive_Q1_", 1);
			}
		}
		/// <summary>
		/// This is the cache behind BNewRewardQUAMEVIKLive_Q1. The next get reloads it from
		/// PlayerPrefs whenever the stored value is 0 or 1, so writing it directly does not last.
		/// </summary>
		public static bool NewRewardQUAMEVIKLive_Q1 = false;
		
		// this is my flag in showing the new reward!!
		public static bool BNewRewardQUAMEVIKLive_Q2 {
			// The get first reloads the cache from "NewRewardQUAMEVIKLive_Q2_" when the stored
			// value is 0 or 1, then returns the cache.
			get {
				switch (PlayerPrefs.GetInt("NewRewardQUAMEVIKLive_Q2_"))
				{
				case 0:
					NewRewardQUAMEVIKLive_Q2=false;
					break;
				case 1:
					NewRewardQUAMEVIKLive_Q2=true;
					break;
				}
				return NewRewardQUAMEVIKLive_Q2;
			}
			set {
				NewRewardQUAMEVIKLive_Q2 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardQUAMEVIKLive_Q2_", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardQUAMEVIKLive_Q2_", 1);
			}
		}
		public static bool NewRewardQUAMEVIKLive_Q2 = false;
		
		// this is my flag in showing the new reward!!

		public static bool BNewRewardWebQuests_Q1 {
			get {
				// This key has no trailing underscore, unlike the QUAMEVIKLive keys.
				switch (PlayerPrefs.GetInt("NewRewardWebQuests_Q1"))
				{
				case 0:
					NewRewardWebQuests_Q1=false;
					break;
				case 1:
					NewRewardWebQuests_Q1=true;
					break;
				}
				return NewRewardWebQuests_Q1;
			}
			set {
				NewRewardWebQuests_Q1 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardWebQuests_Q1", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardWebQuests_Q1", 1);
			}
		}
		public static bool NewRewardWebQuests_Q1 = false;
		
		// this is my flag in showing the new reward!!

		public static bool BNewRewardWebQuests_Q2 {
			get {
				// This key has no trailing underscore, unlike the QUAMEVIKLive keys.
				switch (PlayerPrefs.GetInt("NewRewardWebQuests_Q2"))
				{
				case 0:
					NewRewardWebQuests_Q2=false;
					break;
				case 1:
					NewRewardWebQuests_Q2=true;
					break;
				}
				return NewRewardWebQuests_Q2;
			}
			set {
				NewRewardWebQuests_Q2 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardWebQuests_Q2", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardWebQuests_Q2", 1);
			}
		}
		public static bool NewRewardWebQuests_Q2 = false;
		
		// this is my flag in showing the new reward!!
		public static bool BNewRewardPhase2_Q1 {
			// The get reloads the cache from "NewRewardPhase2_Q1" on 0 or 1 and otherwise returns
			// the existing cache.
			get {
				switch (PlayerPrefs.GetInt("NewRewardPhase2_Q1"))
				{
				case 0:
					NewRewardPhase2_Q1=false;
					break;
				case 1:
					NewRewardPhase2_Q1=true;
					break;
				}
				return NewRewardPhase2_Q1;
			}
			set {
				NewRewardPhase2_Q1 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardPhase2_Q1", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardPhase2_Q1", 1);
			}
		}
		public static bool NewRewardPhase2_Q1 = false;
		
		// this is my flag in showing the new reward!!
		public static bool BNewRewardPhase2_Q2 {
			get {
				switch (PlayerPrefs.GetInt("NewRewardPhase2_Q2"))
				{
				case 0:
					NewRewardPhase2_Q2=false;
					break;
				case 1:
					NewRewardPhase2_Q2=true;
					break;
				}
				return NewRewardPhase2_Q2;
			}
			set {
				NewRewardPhase2_Q2 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardPhase2_Q2", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardPhase2_Q2", 1);
			}
		}
		public static bool NewRewardPhase2_Q2 = false;
		
		// this is my flag in showing the new reward!!
		public static bool BShowedMessagePhase2_Q2 {
			// This flag has no cache field. A missing key, a 0 or any value other than 1 all read
			// as false.
			get {
				switch (PlayerPrefs.GetInt("ShowedMessagePhase2_Q2"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("ShowedMessagePhase2_Q2", 0);
				else if(value == true)
					PlayerPrefs.SetInt("ShowedMessagePhase2_Q2", 1);
			}
		}
		
		
		// BPC this is my flag for phase 2 unlocks of quests
		public static int IPreviousMissionCount {
			// A persisted count with no cache field. A missing key reads as 0.
			get {
				return PlayerPrefs.GetInt("PreviousMissionCount");
			}
			set {
				PlayerPrefs.SetInt("PreviousMissionCount", value);
			}
		}
		
		// this is my flag in showing the new reward!!
		public static bool BNewRewardBOM {
			// This uses the same cache-and-reload pattern as the other new-reward flags, with the
			// key "NewRewardBOM".
			get {
				switch (PlayerPrefs.GetInt("NewRewardBOM"))
				{
				case 0:
					NewRewardBOM=false;
					break;
				case 1:
					NewRewardBOM=true;
					break;
				}
				return NewRewardBOM;
			}
			set {
				NewRewardBOM = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardBOM", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardBOM", 1);
			}
		}
		public static bool NewRewardBOM = false;

		// Quiz Quest
		public static bool BNewRewardQuizQuest_Q1_7 {
			// This is the first of eight quiz reward flags, for missions 7 to 10 of each quiz
			// quest line. Each has its own key and cache field, and the key is the cache field's
			// name.
			get {
				switch (PlayerPrefs.GetInt("NewRewardQuizQuest_Q1_7"))
				{
				case 0:
					NewRewardQuizQuest_Q1_7=false;
					break;
				case 1:
					NewRewardQuizQuest_Q1_7=true;
					break;
				}
				return NewRewardQuizQuest_Q1_7;
			}
			set {
				NewRewardQuizQuest_Q1_7 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_7", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_7", 1);
			}
		}
		public static bool NewRewardQuizQuest_Q1_7 = false;
		public static bool BNewRewardQuizQuest_Q1_8 {
			get {
				switch (PlayerPrefs.GetInt("NewRewardQuizQuest_Q1_8"))
				{
				case 0:
					NewRewardQuizQuest_Q1_8=false;
					break;
				case 1:
					NewRewardQuizQuest_Q1_8=true;
					break;
				}
				return NewRewardQuizQuest_Q1_8;
			}
			set {
				NewRewardQuizQuest_Q1_8 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_8", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_8", 1);
			}
		}
		public static bool NewRewardQuizQuest_Q1_8 = false;
		public static bool BNewRewardQuizQuest_Q1_9 {
			get {
				switch (PlayerPrefs.GetInt("NewRewardQuizQuest_Q1_9"))
				{
				case 0:
					NewRewardQuizQuest_Q1_9=false;
					break;
				case 1:
					NewRewardQuizQuest_Q1_9=true;
					break;
				}
				return NewRewardQuizQuest_Q1_9;
			}
			set {
				NewRewardQuizQuest_Q1_9 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_9", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_9", 1);
			}
		}
		public static bool NewRewardQuizQuest_Q1_9 = false;
		public static bool BNewRewardQuizQuest_Q1_10 {
			get {
				switch (PlayerPrefs.GetInt("NewRewardQuizQuest_Q1_10"))
				{
				case 0:
					NewRewardQuizQuest_Q1_10=false;
					break;
				case 1:
					NewRewardQuizQuest_Q1_10=true;
					break;
				}
				return NewRewardQuizQuest_Q1_10;
			}
			set {
				NewRewardQuizQuest_Q1_10 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_10", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_10", 1);
			}
		}
		public static bool NewRewardQuizQuest_Q1_10 = false;
		public static bool BNewRewardQuizQuest_Q2_7 {
			get {
				switch (PlayerPrefs.GetInt("NewRewardQuizQuest_Q2_7"))
				{
				case 0:
					NewRewardQuizQuest_Q2_7=false;
					break;
				case 1:
					NewRewardQuizQuest_Q2_7=true;
					break;
				}
				return NewRewardQuizQuest_Q2_7;
			}
			set {
				NewRewardQuizQuest_Q2_7 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_7", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_7", 1);
			}
		}
		public static bool NewRewardQuizQuest_Q2_7 = false;
		public static bool BNewRewardQuizQuest_Q2_8 {
			get {
				switch (PlayerPrefs.GetInt("NewRewardQuizQuest_Q2_8"))
				{
				case 0:
					NewRewardQuizQuest_Q2_8=false;
					break;
				case 1:
					NewRewardQuizQuest_Q2_8=true;
					break;
				}
				return NewRewardQuizQuest_Q2_8;
			}
			set {
				NewRewardQuizQuest_Q2_8 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_8", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_8", 1);
			}
		}
		public static bool NewRewardQuizQuest_Q2_8 = false;
		public static bool BNewRewardQuizQuest_Q2_9 {
			get {
				switch (PlayerPrefs.GetInt("NewRewardQuizQuest_Q2_9"))
				{
				case 0:
					NewRewardQuizQuest_Q2_9=false;
					break;
				case 1:
					NewRewardQuizQuest_Q2_9=true;
					break;
				}
				return NewRewardQuizQuest_Q2_9;
			}
			set {
				NewRewardQuizQuest_Q2_9 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_9", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_9", 1);
			}
		}
		public static bool NewRewardQuizQuest_Q2_9 = false; 
		public static bool BNewRewardQuizQuest_Q2_10 {
			get {
				switch (PlayerPrefs.GetInt("NewRewardQuizQuest_Q2_10"))
				{
				case 0:
					NewRewardQuizQuest_Q2_10=false;
					break;
				case 1:
					NewRewardQuizQuest_Q2_10=true;
					break;
				}
				return NewRewardQuizQuest_Q2_10;
			}
			set {
				NewRewardQuizQuest_Q2_10 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_10", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_10", 1);
			}
		}
		public static bool NewRewardQuizQuest_Q2_10 = false;
		/// <summary>
		/// The Match3 and EverGuess reward flags follow the same pattern. ResetNewRewards clears
		/// them only through these setters, not by a direct PlayerPrefs write.
		/// </summary>
		public static bool BNewRewardMatch3 {
			get {
				switch (PlayerPrefs.GetInt("NewRewardMatch3"))
				{
				case 0:
					NewRewardMatch3=false;
					break;
				case 1:
					NewRewardMatch3=true;
					break;
				}
				return NewRewardMatch3;
			}
			set {
				NewRewardMatch3 = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardMatch3", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardMatch3", 1);
			}
		}
		public static bool NewRewardMatch3 = false;
		public static bool BNewRewardEverGuess {
			get {
				switch (PlayerPrefs.GetInt("NewRewardEverGuess"))
				{
				case 0:
					NewRewardEverGuess=false;
					break;
				case 1:
					NewRewardEverGuess=true;
					break;
				}
				return NewRewardEverGuess;
			}
			set {
				NewRewardEverGuess = value;
				if(value == false)
					PlayerPrefs.SetInt("NewRewardEverGuess", 0);
				else if(value == true)
					PlayerPrefs.SetInt("NewRewardEverGuess", 1);
			}
		}
		public static bool NewRewardEverGuess = false; 

		/// <summary>
		/// This restores both quiz quest lines to their starting values in memory and does not
		/// touch PlayerPrefs.
		/// </summary>
		public static void ResetQuiz() {
			QuizQuest_Q1 = 0;
			QuizQuest_Q1_NumOfMissions = 10;
			QuizQuest_Q1_NumOfMissionsCompleted = 0;
			QuizQuest_Q1_iQuestionNumber = 0;
			
			QuizQuest_Q2 = 0;
			QuizQuest_Q2_NumOfMissions = 10;
			QuizQuest_Q2_NumOfMissionsCompleted = 0;
			QuizQuest_Q2_iQuestionNumber = 0;
			
			// The loop starts at index 1, so entry 0 is never changed. With the 20-entry array,
			// entries 1 to 19 become 1 (locked), and the next line reopens entry 1, leaving
			// mission 1 as the only open one.
			for(int i=1; i<QuizQuest_MissionLock.Length; i++)
				QuizQuest_MissionLock[i] = 1;
			QuizQuest_MissionLock[1]=0;
		}
		
		/// <summary>
		/// Entries 1 to 19 become 2 in memory only, and entry 0 is left as is. These values are not
		/// persisted and return to all zeros on the next launch.
		/// </summary>
		public static void DebugUnlockBOMChapters(){
			for(int i=1; i<BOM_ChapterLock.Length; i++)
				BOM_ChapterLock[i] = 2;
		}
		
		/// <summary>
		/// This works in two passes. First it writes 0 to a list of keys directly. Then each
		/// property setter clears its cache field and writes 0 to the key its own getter reads.
		/// </summary>
		public static void ResetNewRewards() {
			Debug.Log( "ResetNewRewards()" );
			
			PlayerPrefs.SetInt("NewRewardQUAMEVIKLive_Q1_", 0);
			PlayerPrefs.SetInt("NewRewardQUAMEVIKLive_Q2_", 0); // QUAMEVIKLive_Q2 FINAL REWARD
			PlayerPrefs.SetInt("NewRewardWebQuests_Q1_", 0); // WebQuests_Q1 FINAL REWARD
			PlayerPrefs.SetInt("NewRewardWebQuests_Q2_", 0); // WebQuests_Q2 FINAL REWARD
			PlayerPrefs.SetInt("NewRewardBOM", 0);
			
			PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_7", 0); // QizQuest_Q1 FINAL REWARD
			PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_8", 0); // QizQuest_Q1 FINAL REWARD
			PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_9", 0); // QizQuest_Q1 FINAL REWARD
			PlayerPrefs.SetInt("NewRewardQuizQuest_Q1_10", 0); // QizQuest_Q1 FINAL REWARD
			PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_7", 0); // QizQuest_Q2 FINAL REWARD
			PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_8", 0); // QizQuest_Q2 FINAL REWARD
			PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_9", 0); // QizQuest_Q2 FINAL REWARD
			PlayerPrefs.SetInt("NewRewardQuizQuest_Q2_10", 0); // QizQuest_Q2 FINAL REWARD
			
			// Every setter below also resets the matching cache field, which the direct writes
			// above do not do.
			BNewRewardQUAMEVIKLive_Q1 = false;
			BNewRewardQUAMEVIKLive_Q2 = false;
			BNewRewardWebQuests_Q1 = false;
			BNewRewardWebQuests_Q2 = false;
			BNewRewardPhase2_Q1 = false;
			BNewRewardPhase2_Q2 = false;
			BNewRewardBOM = false;
			BNewRewardQuizQuest_Q1_7 = false;
			BNewRewardQuizQuest_Q1_8 = false;
			BNewRewardQuizQuest_Q1_9 = false;
			BNewRewardQuizQuest_Q1_10 = false;
			BNewRewardQuizQuest_Q2_7 = false;
			BNewRewardQuizQuest_Q2_8 = false;
			BNewRewardQuizQuest_Q2_9 = false;
			BNewRewardQuizQuest_Q2_10 = false;
			BNewRewardMatch3 = false;
			BNewRewardEverGuess = false;
		}
		/// <summary>
		/// This has no cache field. Any stored value other than 1, including a missing key, reads
		/// as false.
		/// </summary>
		public static bool BShowedTutorial {
			get {
				switch (PlayerPrefs.GetInt("ShowedTutorial"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("ShowedTutorial", 0);
				else if(value == true)
					PlayerPrefs.SetInt("ShowedTutorial", 1);
			}
		}
		// The move-mode info window has its own flag: the first round's tutorial sets BShowedTutorial before any round.
		public static bool BShowedTutorial_MoveMode {
			get {
				switch (PlayerPrefs.GetInt("ShowedTutorial_MoveMode"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("ShowedTutorial_MoveMode", 0);
				else if(value == true)
					PlayerPrefs.SetInt("ShowedTutorial_MoveMode", 1);
			}
		}
		
		
		///Match 2 Tutorial
		public static bool BUnlockedLevel2 {
			// Each level-unlock property reads fresh from PlayerPrefs, and only a stored 1 counts
			// as unlocked. The four keys differ only in the level number.
			get {
				switch (PlayerPrefs.GetInt("UnlockedLevel2"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("UnlockedLevel2", 0);
				else if(value == true)
					PlayerPrefs.SetInt("UnlockedLevel2", 1);
			}
		}
		public static bool BUnlockedLevel3 {
			get {
				switch (PlayerPrefs.GetInt("UnlockedLevel3"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("UnlockedLevel3", 0);
				else if(value == true)
					PlayerPrefs.SetInt("UnlockedLevel3", 1);
			}
		}
		public static bool BUnlockedLevel4 {
			get {
				switch (PlayerPrefs.GetInt("UnlockedLevel4"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("UnlockedLevel4", 0);
				else if(value == true)
					PlayerPrefs.SetInt("UnlockedLevel4", 1);
			}
		}
		public static bool BUnlockedLevel5 {
			get {
				switch (PlayerPrefs.GetInt("UnlockedLevel5"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("UnlockedLevel5", 0);
				else if(value == true)
					PlayerPrefs.SetInt("UnlockedLevel5", 1);
			}
		}
		
		// 03-06-13 Match 3-4-5 Highscore
		public static int IMatch3HighScore1 {
			// Each setter overwrites the stored score without comparing it to the old one, so
			// callers must check for a new best before assigning. A missing key reads as 0.
			get {
				return PlayerPrefs.GetInt("Match3HighScore1");
			}
			set {
				PlayerPrefs.SetInt("Match3HighScore1", value);
			}
		}
		public static int IMatch3HighScore2 {
			get {
				return PlayerPrefs.GetInt("Match3HighScore2");
			}
			set {
				PlayerPrefs.SetInt("Match3HighScore2", value);
			}
		}
		public static int IMatch3HighScore3 {
			get {
				return PlayerPrefs.GetInt("Match3HighScore3");
			}
			set {
				PlayerPrefs.SetInt("Match3HighScore3", value);
			}
		}
		public static int IMatch3HighScore4 {
			get {
				return PlayerPrefs.GetInt("Match3HighScore4");
			}
			set {
				PlayerPrefs.SetInt("Match3HighScore4", value);
			}
		}
		public static int IMatch3HighScore5 {
			get {
				return PlayerPrefs.GetInt("Match3HighScore5");
			}
			set {
				PlayerPrefs.SetInt("Match3HighScore5", value);
			}
		}
		
		// HIGHSCORE FOR WORD IN TOON GAME!!!! 03-08-13 for Play-a-round
		public static int IWordGameHighScore {
			// Like the Match3 scores, the setter overwrites unconditionally and a missing key
			// reads as 0.
			get {
				return PlayerPrefs.GetInt("WordGameHighScore");
			}
			set {
				PlayerPrefs.SetInt("WordGameHighScore", value);
			}
		}
		// WORD GAME (SafariExplorer) HIGH SCORE
		public static int IWordGameHighScoreHard {
			get {
				return PlayerPrefs.GetInt("WordGameHighScoreHard");
			}
			set {
				PlayerPrefs.SetInt("WordGameHighScoreHard", value);
			}
		}
		
		// TRIVIA 1 HIGH SCORE
		public static void SetTriviaHighScore( int trivianum, int score ){
			// The key is the prefix plus the number, so trivianum 3 uses "HighScoreTrivia3". The
			// score is written unconditionally.
			PlayerPrefs.SetInt("HighScoreTrivia" + trivianum, score);
		}
		public static int GetTriviaHighScore( int trivianum ) {
			// This reads the same composed key as SetTriviaHighScore and returns 0 for a trivia
			// number that was never saved.
			return PlayerPrefs.GetInt("HighScoreTrivia" + trivianum);			
		}
		
		
		// HardModeAvailable for WORD IN TOON GAME!!!! 04-18-13 for Play-a-round full game
		public static bool BHardModeAvailable_WORDGAME {
			// Only a stored 1 makes hard mode available. A missing key or any other value reads as
			// false.
			get {
				switch (PlayerPrefs.GetInt("HardModeAvailable_WORDGAME"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("HardModeAvailable_WORDGAME", 0);
				else if(value == true)
					PlayerPrefs.SetInt("HardModeAvailable_WORDGAME", 1);
			}
		}
		
		public static bool BShowedTutorial_WORDGAME {
			get {
				switch (PlayerPrefs.GetInt("ShowedTutorial_WORDGAME"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("ShowedTutorial_WORDGAME", 0);
				else if(value == true)
					PlayerPrefs.SetInt("ShowedTutorial_WORDGAME", 1);
			}
		}
		
		/// <summary>
		/// The letters tutorial keeps its own key, separate from "ShowedTutorial_WORDGAME", so each
		/// can be shown once on its own.
		/// </summary>
		public static bool BShowedTutorial_WORDGAME_Letters {
			get {
				switch (PlayerPrefs.GetInt("ShowedTutorial_WORDGAME_Letters"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("ShowedTutorial_WORDGAME_Letters", 0);
				else if(value == true)
					PlayerPrefs.SetInt("ShowedTutorial_WORDGAME_Letters", 1);
			}
		}
		
		
		/// /////// ALCHEMY OF WORDS
		/// /////// ALCHEMY OF WORDS
		public static bool BShowedTutorial_ALCHEMY {
			get {
				switch (PlayerPrefs.GetInt("ShowedTutorial_ALCHEMY"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("ShowedTutorial_ALCHEMY", 0);
				else if(value == true)
					PlayerPrefs.SetInt("ShowedTutorial_ALCHEMY", 1);
			}
		}
		public static bool BUnlockLevel2_ALCHEMY {
			get {
				// The key string equals the property name, including the B prefix. Renaming the
				// key would lose flags already saved on devices.
				switch (PlayerPrefs.GetInt("BUnlockLevel2_ALCHEMY"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("BUnlockLevel2_ALCHEMY", 0);
				else if(value == true)
					PlayerPrefs.SetInt("BUnlockLevel2_ALCHEMY", 1);
			}
		}
		public static bool BUnlockLevel3_ALCHEMY {
			get {
				switch (PlayerPrefs.GetInt("BUnlockLevel3_ALCHEMY"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("BUnlockLevel3_ALCHEMY", 0);
				else if(value == true)
					PlayerPrefs.SetInt("BUnlockLevel3_ALCHEMY", 1);
			}
		}
		public static bool BUnlockLevel4_ALCHEMY {
			get {
				switch (PlayerPrefs.GetInt("BUnlockLevel4_ALCHEMY"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("BUnlockLevel4_ALCHEMY", 0);
				else if(value == true)
					PlayerPrefs.SetInt("BUnlockLevel4_ALCHEMY", 1);
			}
		}
		
		// END OF ALCHEMY OF WORDS
		// END OF ALCHEMY OF WORDS
		
		
		public static bool BShowedTutorial_SHOOTER {
			get {
				switch (PlayerPrefs.GetInt("BShowedTutorial_SHOOTER"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("BShowedTutorial_SHOOTER", 0);
				else if(value == true)
					PlayerPrefs.SetInt("BShowedTutorial_SHOOTER", 1);
			}
		}
		
		/// <summary>
		/// These scan and recipe values are persisted strings and ints with no cache, so they
		/// survive a restart, unlike the in-memory quest fields above.
		/// </summary>
		public static string SScanType {
			get {
				return PlayerPrefs.GetString("SScanType");
			}
			set {
				PlayerPrefs.SetString("SScanType", value);
			}
		}
		public static string SIngredientToScan {
			get {
				return PlayerPrefs.GetString("SIngredientToScan");
			}
			set {
				PlayerPrefs.SetString("SIngredientToScan", value);
			}
		}

		public static int IHintImageIndex {
				get {
					return PlayerPrefs.GetInt("IHintImageIndex");
				}
				set {
					PlayerPrefs.SetInt("IHintImageIndex", value);
				}
			}
		public static string SRecipeId {
				get {
					return PlayerPrefs.GetString("SRecipeId");
				}
				set {
					PlayerPrefs.SetString("SRecipeId", value);
				}
			}
		

		/// <summary>
		/// As with the other tutorial flags, only a stored 1 means the tutorial was shown.
		/// </summary>
		public static bool BShowedTutorial_Crafting {
			get {
				switch (PlayerPrefs.GetInt("BShowedTutorial_Crafting"))
				{
				case 0:
					return false;
				case 1:
					return true;
				default:
					return false;
				}
			}
			set {
				if(value == false)
					PlayerPrefs.SetInt("BShowedTutorial_Crafting", 0);
				else if(value == true)
					PlayerPrefs.SetInt("BShowedTutorial_Crafting", 1);
			}
		}
		
		
		/// <summary>
		/// All three lock arrays are in memory only and start as all zeros on each launch, which
		/// the comments read as open. ResetQuiz and DebugUnlockBOMChapters change only indices 1
		/// and up.
		/// </summary>
		public static int[] 	MissionLock = new int[150]; // This is a list that has 1 - locked; 0 - open
		public static int[] 	QuizQuest_MissionLock = new int[20];// This is a list that has 1 - locked; 0 - open (only for quiz quest)
		public static int[] 	BOM_ChapterLock = new int[20];// This is a list that has 1 - locked; 0 - open (only for BOM quest)
	
	
}

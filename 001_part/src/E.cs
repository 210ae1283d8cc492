/*
 * Each signal is a static event with its own delegate type, so outside scripts can only add and
 * remove handlers while E alone invokes them. EventCheck turns a string into the private field
 * behind a field-like event by reflection, and invokes it only when its handlers take no
 * arguments; the value-carrying events go through the typed methods at the end. The instance
 * reached through e is whichever E ran Awake last. InputToggle uses Unity messages rather than
 * these events.
 */
using UnityEngine;
using System;
using System.Reflection;

/// <summary>
/// The app-wide event hub ("fastevent"): scripts subscribe to its static events, buttons and scripts raise them by name
/// through EventCheck, and the methods below raise the events that carry values.
/// </summary>
public class E : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake with no check, so if several E objects exist, callers reach the one that
	/// woke last.
	/// </summary>
	public static E e;

	/// <summary>
	/// Field-like event: other classes can only use += and -=, and a private static field of the
	/// same name lies behind it, which is what EventCheck looks up.
	/// </summary>
	public delegate void ARSceneEvent();
	public static event ARSceneEvent OnARSceneEvent;

	public delegate void BOMSceneEvent();
	public static event BOMSceneEvent OnBOMSceneEvent;

	public delegate void BackPageEvent();
	public static event BackPageEvent OnBackPageEvent;

	public delegate void BadgeCompleteEvent();
	public static event BadgeCompleteEvent OnBadgeCompleteEvent;

	public delegate void BadgeFailEvent();
	public static event BadgeFailEvent OnBadgeFailEvent;

	public delegate void BonusModeEvent();
	public static event BonusModeEvent OnBonusModeEvent;

	public delegate void CheckWordEvent();
	public static event CheckWordEvent OnCheckWordEvent;

	public delegate void ClearWordEvent();
	public static event ClearWordEvent OnClearWordEvent;

	public delegate void CloseWindowEvent();
	public static event CloseWindowEvent OnCloseWindowEvent;

	public delegate void CloseWindowEvent_M3();
	public static event CloseWindowEvent_M3 OnCloseWindowEvent_M3;

	public delegate void ColorChoiceEvent();
	public static event ColorChoiceEvent OnColorChoiceEvent;

	public delegate void ColorPickEvent();
	public static event ColorPickEvent OnColorPickEvent;

	public delegate void DeclineMissionEvent();
	public static event DeclineMissionEvent OnDeclineMissionEvent;

	public delegate void DestroyBlocksEvent();
	public static event DestroyBlocksEvent OnDestroyBlocksEvent;

	/// <summary>
	/// EventCheck finds events with parameters like this one but does not invoke them; EndCraft at
	/// the end of the class raises it with its value.
	/// </summary>
	public delegate void EndCraftEvent(int type);
	public static event EndCraftEvent OnEndCraftEvent;

	public delegate void EnemyDieEvent(Enemy enemy);
	public static event EnemyDieEvent OnEnemyDieEvent;

	public delegate void FallEvent();
	public static event FallEvent OnFallEvent;

	public delegate void ForcePushEvent(Vector3 v3, float strength);
	public static event ForcePushEvent OnForcePushEvent;

	public delegate void GetSaveBalanceDataEvent();
	public static event GetSaveBalanceDataEvent OnGetSaveBalanceDataEvent;

	public delegate void JsonDoneDownloadingEvent();
	public static event JsonDoneDownloadingEvent OnJsonDoneDownloadingEvent;

	public delegate void JsonStartDownloadingEvent();
	public static event JsonStartDownloadingEvent OnJsonStartDownloadingEvent;

	public delegate void LastLetterEvent();
	public static event LastLetterEvent OnLastLetterEvent;

	public delegate void LegalSceneEvent();
	public static event LegalSceneEvent OnLegalSceneEvent;

	public delegate void LevelLoadedEvent();
	public static event LevelLoadedEvent OnLevelLoadedEvent;

	public delegate void LevelLoadingEvent();
	public static event LevelLoadingEvent OnLevelLoadingEvent;

	public delegate void LevelSelectEvent();
	public static event LevelSelectEvent OnLevelSelectEvent;

	public delegate void LoadMovieEvent();
	public static event LoadMovieEvent OnLoadMovieEvent;

	public delegate void LoadedAnimationEvent();
	public static event LoadedAnimationEvent OnLoadedAnimationEvent;

	public delegate void Match3SceneEvent();
	public static event Match3SceneEvent OnMatch3SceneEvent;

	public delegate void MatchThreeStartEvent();
	public static event MatchThreeStartEvent OnMatchThreeStartEvent;

	public delegate void MenuSceneEvent();
	public static event MenuSceneEvent OnMenuSceneEvent;

	public delegate void MiniGameSceneEvent();
	public static event MiniGameSceneEvent OnMiniGameSceneEvent;

	public delegate void MissionCheckEvent();
	public static event MissionCheckEvent OnMissionCheckEvent;

	public delegate void MissionCompleteEvent();
	public static event MissionCompleteEvent OnMissionCompleteEvent;

	public delegate void MoreSceneEvent();
	public static event MoreSceneEvent OnMoreSceneEvent;

	public delegate void NewsFeedSceneEvent();
	public static event NewsFeedSceneEvent OnNewsFeedSceneEvent;

	public delegate void NewsMenuSceneEvent();
	public static event NewsMenuSceneEvent OnNewsMenuSceneEvent;

	public delegate void NextPageEvent();
	public static event NextPageEvent OnNextPageEvent;

	public delegate void NextRowEvent();
	public static event NextRowEvent OnNextRowEvent;

	public delegate void NextTutorialEvent();
	public static event NextTutorialEvent OnNextTutorialEvent;

	public delegate void NextWordEvent();
	public static event NextWordEvent OnNextWordEvent;

	public delegate void PlayMovieEvent();
	public static event PlayMovieEvent OnPlayMovieEvent;

	public delegate void QuestRoadSceneEvent();
	public static event QuestRoadSceneEvent OnQuestRoadSceneEvent;

	public delegate void QuestSceneEvent();
	public static event QuestSceneEvent OnQuestSceneEvent;

	public delegate void QuitGameEvent();
	public static event QuitGameEvent OnQuitGameEvent;

	public delegate void ReadyToScanEvent();
	public static event ReadyToScanEvent OnReadyToScanEvent;

	public delegate void RemoveBlocksEvent();
	public static event RemoveBlocksEvent OnRemoveBlocksEvent;

	public delegate void ResetBoardEvent();
	public static event ResetBoardEvent OnResetBoardEvent;

	public delegate void ResetGameEvent();
	public static event ResetGameEvent OnResetGameEvent;

	public delegate void ResetLettersEvent();
	public static event ResetLettersEvent OnResetLettersEvent;

	public delegate void ReturnPageEvent();
	public static event ReturnPageEvent OnReturnPageEvent;

	public delegate void RewardsMenuEvent();
	public static event RewardsMenuEvent OnRewardsMenuEvent;

	public delegate void RewardsSceneEvent();
	public static event RewardsSceneEvent OnRewardsSceneEvent;

	public delegate void SaveBalanceDataEvent();
	public static event SaveBalanceDataEvent OnSaveBalanceDataEvent;

	public delegate void ScanImageEvent();
	public static event ScanImageEvent OnScanImageEvent;

	public delegate void ScanOffEvent();
	public static event ScanOffEvent OnScanOffEvent;

	public delegate void ScanOnEvent();
	public static event ScanOnEvent OnScanOnEvent;

	public delegate void ScoreLettersEvent();
	public static event ScoreLettersEvent OnScoreLettersEvent;

	public delegate void SelectTowerPostEvent(Vector3 v3, TowerPost tp);
	public static event SelectTowerPostEvent OnSelectTowerPostEvent;

	public delegate void SelectTowerPostUpgradeEvent(Vector3 v3, TowerPost tp);
	public static event SelectTowerPostUpgradeEvent OnSelectTowerPostUpgradeEvent;

	public delegate void ShuffleLettersEvent();
	public static event ShuffleLettersEvent OnShuffleLettersEvent;

	public delegate void StartBonusGameEvent();
	public static event StartBonusGameEvent OnStartBonusGameEvent;

	public delegate void StartCraftEvent(int type);
	public static event StartCraftEvent OnStartCraftEvent;

	public delegate void TapDownLetterEvent(Vector3 v3, string letter);
	public static event TapDownLetterEvent OnTapDownLetterEvent;

	public delegate void TapUpLetterEvent();
	public static event TapUpLetterEvent OnTapUpLetterEvent;

	public delegate void WebQuestDescSceneEvent();
	public static event WebQuestDescSceneEvent OnWebQuestDescSceneEvent;

	public delegate void WinLooseEvent();
	public static event WinLooseEvent OnWinLooseEvent;

	public delegate void YoutubeFeedSceneEvent();
	public static event YoutubeFeedSceneEvent OnYoutubeFeedSceneEvent;

	/// <summary>
	/// Awake runs before any Start in the loaded scene, so scripts that reach E.e from Start find
	/// it set.
	/// </summary>
	void Awake()
	{
		e = this;
	}

	//"X" raises OnXEvent ("RemoveBlocksEvent" raises OnRemoveBlocksEvent, "CloseWindow_M3" raises OnCloseWindowEvent_M3).
	public void EventCheck(string sEvent)
	{
		// Three candidate names, tried in order: for "Fall" the first, OnFallEvent, hits; for
		// "CloseWindow_M3", OnCloseWindow_M3Event and OnCloseWindow_M3 miss and the third,
		// OnCloseWindowEvent_M3, hits.
		string[] sNames = { "On" + sEvent + "Event", "On" + sEvent, "On" + sEvent.Replace("_", "Event_") };
		foreach (string sName in sNames)
		{
			// NonPublic finds the private fields behind the events but not the public field e; the
			// lookup is case-sensitive, so "fall" finds nothing.
			FieldInfo fi = typeof(E).GetField(sName, BindingFlags.Static | BindingFlags.NonPublic);
			// Skips any matching static field that is not a delegate, so only event fields are
			// invoked.
			if (fi == null || !typeof(Delegate).IsAssignableFrom(fi.FieldType)) continue;
			Delegate d = fi.GetValue(null) as Delegate;
			// Null means no subscribers, so nothing runs; d.Method is the last handler added, so a
			// list whose handlers take arguments is not invoked. DynamicInvoke calls every handler
			// in the order added.
			if (d != null && d.Method.GetParameters().Length == 0) d.DynamicInvoke();
			// Stops at the first matching field whether or not anything ran, so an event with no
			// subscribers logs nothing.
			return;
		}
		// Reached only when none of the three names matches an event field, such as a misspelt
		// name.
		Debug.Log("EventCheck: no event named " + sEvent);
	}

	/// <summary>
	/// Stops InputToggle from re-entering itself: the broadcast below also reaches the object
	/// carrying this E, whose own InputToggle(bool) would otherwise start it again.
	/// </summary>
	bool bToggling;

	//Gives input to (or takes it from) every Button3D in the scene.
	public void InputToggle(bool onoff)
	{
		if (bToggling) return;
		bToggling = true;
		// FindObjectsOfType returns only active objects, so inactive ones and their children get
		// no message.
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
		{
			// Only root objects broadcast, since BroadcastMessage already reaches every child;
			// sending from each object would reach a child once per ancestor.
			if (go.transform.parent == null)
			{
				// DontRequireReceiver keeps Unity from logging an error for hierarchies with no
				// InputToggle method.
				go.BroadcastMessage("InputToggle", onoff, SendMessageOptions.DontRequireReceiver);
			}
		}
		bToggling = false;
	}

	/// <summary>
	/// Each checks for null first, because invoking an event with no subscribers throws
	/// NullReferenceException.
	/// </summary>
	public void TapDownLetter(Vector3 v3, string letter) { if (OnTapDownLetterEvent != null) OnTapDownLetterEvent(v3, letter); }
	public void EnemyDie(Enemy enemy) { if (OnEnemyDieEvent != null) OnEnemyDieEvent(enemy); }
	public void StartCraft(int type) { if (OnStartCraftEvent != null) OnStartCraftEvent(type); }
	public void EndCraft(int type) { if (OnEndCraftEvent != null) OnEndCraftEvent(type); }
	public void SelectTowerPost(Vector3 v3, TowerPost tp) { if (OnSelectTowerPostEvent != null) OnSelectTowerPostEvent(v3, tp); }
	public void SelectTowerPostUpgrade(Vector3 v3, TowerPost tp) { if (OnSelectTowerPostUpgradeEvent != null) OnSelectTowerPostUpgradeEvent(v3, tp); }
}

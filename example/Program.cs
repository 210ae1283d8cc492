/*
 * Walks the launch scenes through Host in screen order: splash, version check, main menu, the
 * WebQuests_Q1_ quest line, a Website quest, then Start and Verify. Each step waits on a condition
 * or taps an object found by name. A missing object or a timeout sets bMissed and the run goes on,
 * so Main returns 1 at the end.
 */
using System;
using UnityEngine;

// The start: runs the launch path as a user taps through it, printing the log and what the screen's texts say.
// Needs the game-server stand-in: STANDIN_SERVER=http://127.0.0.1:5080 (see README, "Start").
public static class Program
{
	/// <summary>
	/// Count of Host.Log entries already printed, so each Show prints only the newer ones.
	/// </summary>
	static int iLogShown;
	static bool bMissed;

	public static int Main()
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("STANDIN_SERVER")))
			Console.WriteLine("STANDIN_SERVER is not set: requests go to the hosts the code names.");
		Host.Reset(null);
		LaunchScenes.Register();

		Host.LoadLevel("_Splash");
		Host.Seconds(1f);
		Show("splash");
		Host.Tap(new Vector3(Screen.width / 2, Screen.height / 2, 0f));
		Host.Step();
		Wait("pre-game: the version check", () => Active("PlayGame") || Active("GetUpdate"));
		// An update screen ends the run at once with 1.
		if (Active("GetUpdate")) { Show("an update is needed"); return 1; }
		Host.Seconds(1f);
		Host.Tap(new Vector3(Screen.width / 2, Screen.height / 2, 0f));
		Host.Step();
		Wait("main menu: the session", () => Application.loadedLevelName == "0_MainMenu" && JSON.J != null && JSON.J.iQuestCount > 0);
		TapOn("Quests");
		Wait("quest lines", () => GameObject.Find("QuestLineButton(Clone)") != null);
		Host.Frames(2);
		Show("1_Quests");
		// If no button has that quest line name, nothing is tapped here and bMissed is left as it
		// is.
		foreach (QuestLineButton b in UnityEngine.Object.FindObjectsOfType(typeof(QuestLineButton)))
			if (b.myQuestLine.quest_line_name == "WebQuests_Q1_") { Host.Tap(b.gameObject); break; }
		Wait("the quest road", () => Application.loadedLevelName == "2_QuestRoad" && GameObject.Find("QuestButton(Clone)") != null);
		Host.Frames(2);
		Show("2_QuestRoad");
		foreach (QuestButton q in UnityEngine.Object.FindObjectsOfType(typeof(QuestButton)))
			if (q.myQuest.type == "Website") { Host.Tap(q.gameObject); break; }
		Host.Frames(2);
		Show("website quest window");
		TapOn("Start");
		Host.Frames(2);
		TapOn("Verify");
		Wait("verify", () => Active("Completed"));
		Show("website quest verified");
		return bMissed ? 1 : 0;
	}

	static bool Active(string name) { return GameObject.Find(name) != null; }

	static void TapOn(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) { Console.WriteLine("!! nothing named " + name + " on screen"); bMissed = true; return; }
		Host.Tap(go);
		Host.Step();
	}

	static void Wait(string what, Func<bool> condition)
	{
		// A false result from Host.Until with the limit of 15 counts as a timeout.
		if (!Host.Until(condition, 15f)) { Console.WriteLine("!! timed out waiting for " + what); bMissed = true; }
	}

	static void Show(string title)
	{
		Console.WriteLine("== " + title + " (" + Application.loadedLevelName + ")");
		for (; iLogShown < Host.Log.Count; iLogShown++) Console.WriteLine("   log: " + Host.Log[iLogShown]);
		foreach (TextMesh tm in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
			if (tm.text != "") Console.WriteLine("   text " + tm.name + ": " + tm.text.Replace("\n", " / "));
	}
}

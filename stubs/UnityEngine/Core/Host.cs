// The host's side of the engine stand-in: what Unity's player and scene files do for the scripts, for the example and tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<string> lLog = new List<string>();
		internal static List<string> lErrors = new List<string>();
		public static bool bEcho;
		public static float fStep = 1f / 30f;

		public static IReadOnlyList<string> Log { get { return lLog; } }
		public static IReadOnlyList<string> Errors { get { return lErrors; } }
		public static IReadOnlyList<string> OpenedURLs { get { return Application.lOpenedURLs; } }
		public static IReadOnlyList<string> Movies { get { return Handheld.lMovies; } }
		public static int Vibrations { get { return Handheld.iVibrations; } }

		internal static void AddLog(string line)
		{
			lLog.Add(line);
			if (bEcho) Console.WriteLine(line);
		}

		// Everything back to a fresh launch. playerPrefsPath: a file, or "" (the default) to keep PlayerPrefs in memory.
		// playerPrefsPath null: the PLAYERPREFS_PATH file (or the default file), as on the device.
		// randomSeed: UnityEngine.Random starts from it, so a run repeats itself.
		public static void Reset(string playerPrefsPath = "", int randomSeed = 1)
		{
			Engine.Reset();
			Time.Reset(); Input.Reset(); Application.Reset(); Screen.Reset(); Handheld.Reset();
			PlayerPrefs.Reset(playerPrefsPath);
			Resources.lFolders.Clear();
			TouchScreenKeyboard.Reset();
			Social.Reset();
			Physics.Reset();
			WWW.Reset();
			lLog.Clear(); lErrors.Clear();
			fStep = 1f / 30f;
			Random.seed = randomSeed;
		}

		public static void AddResourcesFolder(string path) { Resources.lFolders.Add(path); }
		public static void RegisterScene(string name, Action build) { if (!Engine.lScenes.Contains(name)) Engine.lScenes.Add(name); Engine.dSceneBuilders[name] = build; }
		public static void RegisterPrefab(string resourcePath, Func<GameObject> build) { Engine.dPrefabBuilders[resourcePath] = build; Engine.dPrefabs.Remove(resourcePath); }
		// An asset that a scene's inspector field points at (a prefab): built apart from the scene, never awake itself.
		public static GameObject MakePrefab(Func<GameObject> build)
		{
			Engine.iPrefabDepth++;
			try { return build(); }
			finally { Engine.iPrefabDepth--; }
		}
		// A [Serializable] value as a scene file holds it: strings "", arrays and lists empty.
		public static T Serialized<T>() where T : new()
		{
			T value = new T();
			Engine.ApplySerializerDefaults(value, 0);
			return value;
		}
		public static void LoadLevel(string name) { Application.LoadLevel(name); Engine.DoPendingLevel(); }

		// Creates objects as a scene file does: inspector fields are set before Awake and OnEnable run.
		public static void Build(Action build) { Engine.Deferred(build); }

		public static void Step() { Engine.Frame(fStep); }
		public static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(fStep); }
		public static void Seconds(float seconds)
		{
			int frames = Mathf.CeilToInt(seconds / fStep - 1e-4f);
			Frames(Math.Max(1, frames));
		}
		// Steps until the condition holds; false if it did not within the seconds (real HTTP replies arrive meanwhile).
		public static bool Until(Func<bool> condition, float seconds = 10f)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(seconds);
			while (!condition())
			{
				if (DateTime.UtcNow > end) return false;
				Engine.Frame(fStep);
				System.Threading.Thread.Sleep(1);
			}
			return true;
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void MoveMouse(Vector3 screenPoint) { Input.v3HostMouse = screenPoint; }
		public static void SetButton(int button, bool held) { Input.bHostButtons[button] = held; }
		public static void Press(Vector3 screenPoint) { MoveMouse(screenPoint); SetButton(0, true); Step(); }
		public static void Release() { SetButton(0, false); Step(); }
		public static void Tap(Vector3 screenPoint) { Press(screenPoint); Release(); }
		public static void Drag(Vector3 from, Vector3 to, int frames = 5)
		{
			Press(from);
			for (int i = 1; i <= frames; i++) { MoveMouse(Vector3.Lerp(from, to, (float)i / frames)); Step(); }
			Release();
		}

		// The screen point of an object's collider centre (or its position) through the main camera.
		public static Vector3 ScreenPoint(GameObject go)
		{
			Collider c = go.GetComponent<Collider>();
			Vector3 world = c != null ? c.bounds.center : go.transform.position;
			Camera cam = Camera.main;
			return cam != null ? cam.WorldToScreenPoint(world) : world;
		}
		public static void Tap(GameObject go) { Tap(ScreenPoint(go)); }

		public static TouchScreenKeyboard Keyboard { get { return TouchScreenKeyboard.kbLast; } }
		public static void SetWebCams(params string[] names) { WebCamTexture.SetDevices(names); }
		public static void SetOrientation(ScreenOrientation orientation) { Screen.orientation = orientation; }
		public static void ApplicationPause(bool paused) { Engine.SendToAll("OnApplicationPause", paused); }
		public static string Clipboard { get { return TextEditor.sClipboard; } set { TextEditor.sClipboard = value; } }
		public static IReadOnlyDictionary<string, List<long>> ReportedScores { get { return Social.dScores; } }
		public static int LeaderboardsShown { get { return Social.iLeaderboardShown; } }
	}
}

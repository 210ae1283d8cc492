// Stand-in for Unity's Time, Application, Screen, Debug, SystemInfo and Handheld (engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static float fTime, fDeltaTime, fUnscaledDelta, fRealtime, fFixedTime, fLevelLoadTime;
		internal static bool bInFixed;
		internal static int iFrameCount;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 1f / 3f;

		public static float time { get { return bInFixed ? fFixedTime : fTime; } }
		public static float deltaTime { get { return bInFixed ? fixedDeltaTime : fDeltaTime; } }
		public static float unscaledDeltaTime { get { return fUnscaledDelta; } }
		public static float realtimeSinceStartup { get { return fRealtime; } }
		public static float fixedTime { get { return fFixedTime; } }
		public static float timeSinceLevelLoad { get { return fTime - fLevelLoadTime; } }
		public static int frameCount { get { return iFrameCount; } }

		internal static void BeginFrame(float dt)
		{
			iFrameCount++;
			fUnscaledDelta = dt;
			fRealtime += dt;
			fDeltaTime = Math.Min(dt, maximumDeltaTime) * timeScale;
			fTime += fDeltaTime;
		}
		internal static void Reset()
		{
			fTime = fDeltaTime = fUnscaledDelta = fRealtime = fFixedTime = fLevelLoadTime = 0f;
			iFrameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; bInFixed = false;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		internal static int iLoadedLevel;
		internal static string sLoadedLevelName = "";
		internal static List<string> lOpenedURLs = new List<string>();

		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get { return iLoadedLevel; } }
		public static string loadedLevelName { get { return sLoadedLevelName; } }
		public static int levelCount { get { return Engine.lScenes.Count; } }
		public static string persistentDataPath { get { return System.IO.Path.GetTempPath(); } }
		public static int targetFrameRate = 30;

		public static void LoadLevel(int index) { Engine.RequestLevel(index, false); }
		public static void LoadLevel(string name) { Engine.RequestLevel(Engine.lScenes.IndexOf(name), false); }
		public static void LoadLevelAdditive(int index) { Engine.RequestLevel(index, true); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLevel(Engine.lScenes.IndexOf(name), true); }
		public static void OpenURL(string url) { lOpenedURLs.Add(url); Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); }
		internal static void Reset() { iLoadedLevel = 0; sLoadedLevelName = ""; lOpenedURLs.Clear(); }
	}

	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
		public static float dpi = 326f;
		public static int sleepTimeout;
		internal static void Reset() { width = 640; height = 1136; orientation = ScreenOrientation.Portrait; }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return Environment.GetEnvironmentVariable("DEBUG_BUILD") == "1"; } }
		public static void Log(object message) { Host.AddLog(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Host.AddLog("Warning: " + message); }
		public static void LogError(object message) { Host.AddLog("Error: " + message); Host.lErrors.Add(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Host.AddLog("Exception: " + e); Host.lErrors.Add(e.ToString()); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.MachineName + "|" + Environment.UserName;
				using (var sha = System.Security.Cryptography.SHA1.Create())
					return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(id))).Replace("-", "").ToLowerInvariant();
			}
		}
		public static string operatingSystem = "iPhone OS 7.0";
		public static string deviceModel = "iPhone6,1";
		public static string deviceName = "iPhone";
	}

	public enum FullScreenMovieControlMode { Full = 0, Minimal = 1, CancelOnInput = 2, Hidden = 3 }
	public enum FullScreenMovieScalingMode { None = 0, AspectFit = 1, AspectFill = 2, Fill = 3 }

	public static class Handheld
	{
		internal static int iVibrations;
		internal static List<string> lMovies = new List<string>();
		public static void Vibrate() { iVibrations++; }
		public static bool PlayFullScreenMovie(string path) { lMovies.Add(path); return true; }
		public static bool PlayFullScreenMovie(string path, Color bgColor) { lMovies.Add(path); return true; }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { lMovies.Add(path); return true; }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { lMovies.Add(path); return true; }
		internal static void Reset() { iVibrations = 0; lMovies.Clear(); }
	}
}

// Stand-in for Unity's Time, Application, Screen, Debug, SystemInfo and Handheld (engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static float fTime, fDeltaTime, fRealtime, fFixedTime;
		internal static bool bInFixed;
		internal static int iFrameCount;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 1f / 3f;

		public static float time { get { return bInFixed ? fFixedTime : fTime; } }
		public static float deltaTime { get { return bInFixed ? fixedDeltaTime : fDeltaTime; } }
		public static float realtimeSinceStartup { get { return fRealtime; } }
		public static float fixedTime { get { return fFixedTime; } }
		public static int frameCount { get { return iFrameCount; } }

		internal static void BeginFrame(float dt)
		{
			iFrameCount++;
			fRealtime += dt;
			fDeltaTime = Math.Min(dt, maximumDeltaTime) * timeScale;
			fTime += fDeltaTime;
		}
		internal static void Reset()
		{
			fTime = fDeltaTime = fRealtime = fFixedTime = 0f;
			iFrameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; bInFixed = false;
		}
	}

	public static class Application
	{
		internal static int iLoadedLevel;
		internal static string sLoadedLevelName = "";
		internal static List<string> lOpenedURLs = new List<string>();

		/// <summary>
		/// Both values are fixed here, never the editor and always playing, whereas Unity reports
		/// whether it is actually running in the editor and in play mode.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int loadedLevel { get { return iLoadedLevel; } }
		public static string loadedLevelName { get { return sLoadedLevelName; } }

		public static void LoadLevel(string name) { Engine.RequestLevel(Engine.lScenes.IndexOf(name), false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLevel(Engine.lScenes.IndexOf(name), true); }
		/// <summary>
		/// Nothing is opened here; the URL is only recorded and logged, unlike Unity, which hands
		/// it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { lOpenedURLs.Add(url); Debug.Log("OpenURL " + url); }
		internal static void Reset() { iLoadedLevel = 0; sLoadedLevelName = ""; lOpenedURLs.Clear(); }
	}

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, Landscape = 3 }

	public static class Screen
	{
		public static int width = 640;
		public static int height = 1136;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
		internal static void Reset() { width = 640; height = 1136; orientation = ScreenOrientation.Portrait; }
	}

	public static class Debug
	{
		/// <summary>
		/// Read from an environment variable here, whereas Unity reports whether the player was
		/// built as a development build.
		/// </summary>
		public static bool isDebugBuild { get { return Environment.GetEnvironmentVariable("DEBUG_BUILD") == "1"; } }
		public static void Log(object message) { Host.AddLog(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.AddLog("Error: " + message); Host.lErrors.Add(message == null ? "Null" : message.ToString()); }
		public static void LogException(Exception e) { Host.AddLog("Exception: " + e); Host.lErrors.Add(e.ToString()); }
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
	}

	public enum FullScreenMovieControlMode { Full = 0 }
	public enum FullScreenMovieScalingMode { AspectFit = 1 }

	public static class Handheld
	{
		internal static int iVibrations;
		internal static List<string> lMovies = new List<string>();
		public static void Vibrate() { iVibrations++; }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { lMovies.Add(path); return true; }
		internal static void Reset() { iVibrations = 0; lMovies.Clear(); }
	}
}

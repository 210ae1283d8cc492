// Stand-in for Unity's device services: TouchScreenKeyboard (the host types its text), WebCamTexture devices, the
// TextEditor clipboard, GUIContent, and Social with a local user and leaderboards that keep the scores reported to them (engine stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchScreenKeyboardType { Default = 0 }

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard kbLast;
		public static bool hideInput;
		public string text;
		int iCloseFrame = int.MaxValue;
		public bool active { get { return Time.frameCount < iCloseFrame; } set { iCloseFrame = value ? int.MaxValue : Time.frameCount; } }
		public bool secure { get; private set; }

		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default, true, false, false); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure)
		{
			kbLast = new TouchScreenKeyboard { text = text ?? "", secure = secure };
			return kbLast;
		}
		// The host part's typing: the text shows on the open keyboard for a frame, then the user's Done closes it.
		public void Type(string typed) { text = typed; iCloseFrame = Time.frameCount + 2; }
		internal static void Reset() { kbLast = null; hideInput = false; }
	}

	public struct WebCamDevice
	{
		public string name { get; internal set; }
		public bool isFrontFacing { get; internal set; }
	}

	public class WebCamTexture : Texture
	{
		/// <summary>
		/// Empty until the host part calls SetDevices, whereas Unity lists the cameras the device
		/// actually has.
		/// </summary>
		static WebCamDevice[] aDevices = new WebCamDevice[0];
		public static WebCamDevice[] devices { get { return (WebCamDevice[])aDevices.Clone(); } }
		internal static void SetDevices(string[] names)
		{
			aDevices = Array.ConvertAll(names, n => new WebCamDevice { name = n });
		}
	}

	public class GUIContent
	{
		public string text = "";
		public GUIContent() { }
	}

	public class TextEditor
	{
		/// <summary>
		/// A private static string here, not the system clipboard that Unity's TextEditor copies to
		/// and pastes from.
		/// </summary>
		internal static string sClipboard = "";
		public GUIContent content = new GUIContent();
		int iSelectStart, iSelectEnd;
		public void SelectAll() { iSelectStart = 0; iSelectEnd = content.text.Length; }
		public void Copy() { if (iSelectEnd > iSelectStart) sClipboard = content.text.Substring(iSelectStart, iSelectEnd - iSelectStart); }
		public bool Paste()
		{
			iSelectStart = Math.Min(iSelectStart, content.text.Length);
			content.text = content.text.Substring(0, iSelectStart) + sClipboard + content.text.Substring(Math.Min(iSelectEnd, content.text.Length));
			iSelectStart = iSelectEnd = iSelectStart + sClipboard.Length;
			return true;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		internal static Dictionary<string, List<long>> dScores = new Dictionary<string, List<long>>();
		static LocalUser luUser = new LocalUser();
		internal static int iLeaderboardShown;

		class LocalUser : ILocalUser
		{
			internal bool bAuthenticated;
			/// <summary>
			/// Always succeeds at once here, with no platform sign-in, unlike Unity, where the
			/// outcome depends on the social platform.
			/// </summary>
			public void Authenticate(Action<bool> callback) { bAuthenticated = true; callback?.Invoke(true); }
		}

		public static ILocalUser localUser { get { return luUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!luUser.bAuthenticated) { callback?.Invoke(false); return; }
			if (!dScores.TryGetValue(board, out List<long> l)) dScores[board] = l = new List<long>();
			l.Add(score);
			callback?.Invoke(true);
		}
		public static void ShowLeaderboardUI() { iLeaderboardShown++; }
		internal static void Reset() { dScores.Clear(); luUser = new LocalUser(); iLeaderboardShown = 0; }
	}
}

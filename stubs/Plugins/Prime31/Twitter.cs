// Stand-in for the Prime31 Twitter plug-in (a sign-in service, not rebuilt): one local account that signs in at once,
// answers verify_credentials with its id, friends/ids with the accounts it follows, and records statuses/update
// posts, raising the TwitterManager callbacks as the plug-in does. The host part sets the account with SetAccount.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class TwitterAndroid
	{
		static bool bLoggedIn;
		internal static string sUserId = "1001";
		internal static string sUserName = "player";
		internal static List<string> lFollowing = new List<string>();
		static List<string> lPosts = new List<string>();

		// The host part's account: its id, name and the ids of the accounts it follows.
		public static void SetAccount(string id, string name, params string[] following)
		{
			sUserId = id; sUserName = name; lFollowing = new List<string>(following);
			bLoggedIn = false; lPosts.Clear(); TwitterManager.ClearIDs();
		}
		public static IReadOnlyList<string> Posts { get { return lPosts; } }

		public static void init(string consumerKey, string consumerSecret, string urlScheme) { }
		public static bool isLoggedIn() { return bLoggedIn; }
		public static void showLoginDialog(bool useExternalBrowserForAuthentication)
		{
			bLoggedIn = true;
			TwitterManager.loginSucceededEvent?.Invoke(sUserName);
		}

		public static void performRequest(string methodType, string path, Dictionary<string, string> parameters)
		{
			if (!bLoggedIn) return;
			switch (path)
			{
				case "/1.1/account/verify_credentials.json":
					TwitterManager.id_str = sUserId;
					if (TwitterManager.bIDRequest) { TwitterManager.bIDRequest = false; TwitterManager.dOnIDRequest?.Invoke(); }
					break;
				case "/1.1/friends/ids.json":
					if (parameters.TryGetValue("user_id", out string user) && user == sUserId) TwitterManager.lIDs.AddRange(lFollowing);
					if (TwitterManager.bFollowingRequest) { TwitterManager.bFollowingRequest = false; TwitterManager.dOnFollowingRequest?.Invoke(); }
					break;
				case "/1.1/statuses/update.json":
					lPosts.Add(parameters["status"]);
					if (TwitterManager.bPostRequest)
					{
						TwitterManager.bPostRequest = false;
						TwitterManager.dOnPostRequest?.Invoke();
						TwitterManager.dOnPostSucceeded?.Invoke();
					}
					break;
			}
		}
	}

	public static class TwitterManager
	{
		public delegate void DOnRequest();
		public static DOnRequest dOnIDRequest, dOnFollowingRequest, dOnPostRequest, dOnPostSucceeded;
		public static Action<string> loginSucceededEvent;
		public static bool bIDRequest, bFollowingRequest, bFollowingRequestDebug, bPostRequest;
		public static string id_str = "";
		internal static List<string> lIDs = new List<string>();

		public static void ClearIDs() { lIDs.Clear(); }
		// A fresh launch: no listeners, no pending request, the default account signed out.
		public static void ResetAll()
		{
			dOnIDRequest = dOnFollowingRequest = dOnPostRequest = dOnPostSucceeded = null;
			loginSucceededEvent = null;
			bIDRequest = bFollowingRequest = bFollowingRequestDebug = bPostRequest = false;
			id_str = "";
			TwitterAndroid.SetAccount("1001", "player");
		}
		public static bool CheckFollowing(string id) { return lIDs.Contains(id); }
	}
}

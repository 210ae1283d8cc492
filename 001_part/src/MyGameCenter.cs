using UnityEngine;

/// <summary>
/// Leaderboards through Social (Game Center on the device): signs the local user in, reports scores, shows the board.
/// </summary>
public class MyGameCenter : MonoBehaviour {

	public static MyGameCenter MGC;
	public static bool bLoggedInToGameCenter;

	void Awake () {
		MGC = this;
	}

	void Start () {
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	void ProcessAuthentication (bool success) {
		bLoggedInToGameCenter = success;
		Debug.Log(success ? "Logged in to Game Center" : "Failed to log in to Game Center");
	}

	public void ReportScore (string leaderboardId, int score) {
		if (!bLoggedInToGameCenter) {
			return;
		}
		Social.ReportScore(score, leaderboardId, success => Debug.Log("Reported " + score + " to " + leaderboardId + ": " + success));
	}

	public void ShowLeaderBoard () {
		if (bLoggedInToGameCenter) {
			Social.ShowLeaderboardUI();
		}
	}
}

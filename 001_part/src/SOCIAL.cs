using UnityEngine;

/// <summary>
/// Social quest helper: keeps the session id JSON hands it, shows the loading spheres while a check runs, and
/// reports social quests (Twitter, Facebook, website) as completed through JSON.J.
/// </summary>
public class SOCIAL : MonoBehaviour {

	public static SOCIAL S;

	public string sid;
	public string deviceID;
	public bool bFacebookQuest;
	public GameObject goLoadingSpheres;

	void Awake () {
		S = this;
	}

	public void SetSessionID (string sSessionID) {
		sid = sSessionID;
	}

	public void Loading (bool onoff) {
		if (goLoadingSpheres != null) {
			goLoadingSpheres.SetActive(onoff);
		}
	}

	public void TWQuest () {
		Loading(true);
		JSON.J.CompleteQuest();
	}

	// The sign-in service opens its session at once here: there is no Facebook on this device.
	public void LogInWithPermisions () {
		sessionOpenedEvent();
	}

	public void GoToWebsite () {
		Application.OpenURL(GLOBAL.CurrentQuest.url);
	}

	public void sessionOpenedEvent () {
		if (bFacebookQuest) {
			bFacebookQuest = false;
			Loading(true);
			JSON.J.CompleteQuest();
		}
	}
}

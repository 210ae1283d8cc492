using UnityEngine;

/// <summary>
/// Registers the device for push notifications; when the current quest is the push quest, enabling push completes it.
/// </summary>
public class Push_SetUp : MonoBehaviour {

	public bool bPushEnabled;

	public void EnablePush () {
		bPushEnabled = true;
		PlayerPrefs.SetInt("PushEnabled", 1);
		print("Registered for push notifications");

		if (GLOBAL.CurrentQuest != null && GLOBAL.CurrentQuest.type == "Push" && JSON.J != null) {
			JSON.J.CompleteQuest();
		}
	}
}

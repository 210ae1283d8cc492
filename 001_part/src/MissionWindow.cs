using UnityEngine;

/// <summary>
/// The quest window of a social or scan quest: QT is the quest's type, Completed shows it as done.
/// </summary>
public class MissionWindow : MonoBehaviour {

	public static MissionWindow MW;
	public QuestType QT;
	public GameObject goCompleted;

	void Awake () {
		MW = this;
	}

	public void Completed () {
		if (goCompleted != null) {
			goCompleted.SetActive(true);
		}
	}
}

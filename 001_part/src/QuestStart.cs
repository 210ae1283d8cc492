/*
 * Runs scene setup keyed on the selected quest line name. Only Phase2_Q2 does anything: on the
 * first visit it opens the Twitch menu, and on later visits it shows only the Twitch button.
 */
using UnityEngine;

public class QuestStart : MonoBehaviour {

    public GameObject goTwitchMenu;
    public GameObject goTwitchButton;

    public string sPreviousScene;

	// Use this for initialization
	void Start () {
        // Unlisted names and every case except Phase2_Q2 do nothing.
        switch (GLOBAL.SQuestLine) {
            case "QUAMEVIKLive_Q1_":
                break;
            case "QUAMEVIKLive_Q2_":
                break;
            case "WebQuests_Q1_":
                break;
            case "WebQuests_Q2_":
                break;
            case "Phase2_Q1_":
                break;
            case "Phase2_Q2_":
                Phase2_Q2();
                break;
        }
	}

    #region Phase 2
    void Phase2_Q2() {
        // The flag lives on GLOBAL, so the menu opens once and every later visit shows only the
        // button.
        if(GLOBAL.BShowedMessagePhase2_Q2 == false) {
            GLOBAL.BShowedMessagePhase2_Q2 = true;
            goTwitchMenu.SetActive(true);
            return;
        }
        if (GLOBAL.BShowedMessagePhase2_Q2 == true) {
            goTwitchButton.SetActive(true);
            return;
        }
    }
    #endregion
}

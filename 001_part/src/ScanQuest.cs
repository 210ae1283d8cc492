using UnityEngine;

/// <summary>
/// Runs a scan quest window whose start button spawns the yes/no menu at the window's position and
/// then closes the window.
/// </summary>
public class ScanQuest : SpawnedQuest {

    private void OnEnable() {
        startButton.dButtonUp += ButtonUp;
        closeButton.dButtonUp += Close;
    }

    private void OnDisable() {
        startButton.dButtonUp -= ButtonUp;
        closeButton.dButtonUp -= Close;
    }

    // Use this for initialization
    void Start () {
        StartState();
    }

    void ButtonUp() {
        print("ButtonUp()");

        Instantiate(goYesNoMenu, transform.position,
            goYesNoMenu.transform.rotation);

        Close();
    }
}

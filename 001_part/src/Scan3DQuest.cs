/*
 * Runs a scan quest window. Start spawns a yes/no menu at the window's position and closes the
 * window, while Replay reloads the quest's scene.
 */
using UnityEngine;

public class Scan3DQuest : SpawnedQuest {

    public Button3D replayButton;

    private void OnEnable() {
        replayButton.dButtonUp += Replay;
        startButton.dButtonUp += ButtonUp;
        closeButton.dButtonUp += Close;
    }

    private void OnDisable() {
        replayButton.dButtonUp -= Replay;
        startButton.dButtonUp -= ButtonUp;
        closeButton.dButtonUp -= Close;
    }

    // Use this for initialization
    void Start () {
        StartState();
    }

    void ButtonUp() {
        print("ButtonUp()");

        // The menu is spawned before Close runs, so it uses this window's position.
        Instantiate(goYesNoMenu, transform.position,
            goYesNoMenu.transform.rotation);

        Close();
    }

    void Replay() {
        // The scene name is "Scene" followed by target_id; a target_id of 4 loads Scene4.
        Application.LoadLevel("Scene" + GLOBAL.CurrentQuest.target_id);
    }
}

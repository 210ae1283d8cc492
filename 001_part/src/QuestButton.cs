/*
 * Drives one quest button on the road map. At start it finds the spawn point, picks the quest's
 * type and sets its texture. When tapped, it records the quest number and spawns the window prefab
 * for that type, then turns off road-map input. The texture is refreshed whenever JSON.J reports a
 * completed quest.
 */
using UnityEngine;

public class QuestButton : MonoBehaviour {

    public Quests myQuest;
    public QuestType myType;
    Transform trQuestWindowSpawnPos;

    public bool bOpen = false;

    #region Delegates
    private void OnEnable() {
        JSON.J.dOnQuestComplete += SetImage;
    }

    private void OnDisable() {
        JSON.J.dOnQuestComplete -= SetImage;
    }
    #endregion

    // Use this for initialization
    void Start () {
        // GameObject.Find returns null if no object with this name exists in the scene, and
        // .transform then throws.
        trQuestWindowSpawnPos = GameObject.Find("Quest_Window_Spawn_Pos").transform;
        SetType();
        SetImage();
    }

    #region Set Once
    void SetType() {
        // myQuest.type is matched against the name of each QuestType value. If nothing matches,
        // myType keeps its inspector value.
        foreach (QuestType value in System.Enum.GetValues(typeof(QuestType))) {
            if (myQuest.type == value.ToString()) {
                myType = value;
            }
        } 
    }

    void SetImage() {
        if(myQuest.locked == "0") {
            renderer.material.mainTexture = Resources.Load("Unlocked") as Texture;
        }
        // This check runs after the unlocked check, so a quest with locked "0" and completed "1"
        // ends up showing the check texture.
        if(myQuest.completed == "1") {
            renderer.material.mainTexture = Resources.Load("Check") as Texture;
        }
    }
    #endregion

    public void ButtonUpEvent() {
        // The quest number is stored before the window is created, and int.Parse throws on a
        // non-numeric quest_id.
        GLOBAL.IQuestNumber = int.Parse(myQuest.quest_id);
        SpawnQuest();
    }

    void SpawnQuest () {
        // The prefab path is the enum name under QuestWindows; a value named Scan loads
        // QuestWindows/Scan, and a missing prefab leaves prefab null.
        GameObject prefab = Resources.Load("QuestWindows/" + myType.ToString()) as GameObject;

        GameObject spawned = Instantiate(prefab, trQuestWindowSpawnPos.position,
            prefab.transform.rotation) as GameObject;

        // Road-map input is switched off so taps meant for the open window do not move the map.
        RoadMapControls.rmc.bInput = false;
    }
}

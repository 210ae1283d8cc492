/*
 * Activates the editor camera object when running in the Unity editor and the device camera
 * otherwise, deactivating the other one.
 */
using UnityEngine;

public class EditorCameraSwitch : MonoBehaviour {

    public GameObject cEditorCamera;
    public GameObject cDeviceCamera;

    private void Start() {

        if (Application.isEditor) {

            cEditorCamera.SetActive(true);
            cDeviceCamera.SetActive(false);
        }
        else {
            cEditorCamera.SetActive(false);
            cDeviceCamera.SetActive(true);
        }
    }

}

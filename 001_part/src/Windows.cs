using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens screens (states) and pop-up windows by name. A state hides the other states and closes the open windows; a window opens over the state,
/// and CloseWindow closes the last one opened. The names are the names of the objects in goStates and goWindows.
/// </summary>
public class Windows : MonoBehaviour {

	public static Windows W;

	public GameObject[] goStates;
	public GameObject[] goWindows;

	List<GameObject> lOpenWindows = new List<GameObject>();

	void Awake () {
		W = this;
	}

	GameObject Find (GameObject[] goList, string sName) {
		foreach (GameObject go in goList) {
			if (go != null && go.name == sName) {
				return go;
			}
		}
		Debug.Log("Windows: nothing named " + sName);
		return null;
	}

	public void OpenState (string sState) {
		GameObject goState = Find(goStates, sState);
		if (goState == null) {
			return;
		}
		while (lOpenWindows.Count > 0) {
			CloseWindow();
		}
		foreach (GameObject go in goStates) {
			if (go != null) {
				go.SetActive(go == goState);
			}
		}
	}

	public void OpenWindow (string sWindow) {
		GameObject goWindow = Find(goWindows, sWindow);
		if (goWindow == null) {
			return;
		}
		lOpenWindows.Remove(goWindow);
		lOpenWindows.Add(goWindow);
		goWindow.SetActive(true);
	}

	public void CloseWindow () {
		if (lOpenWindows.Count == 0) {
			return;
		}
		GameObject goWindow = lOpenWindows[lOpenWindows.Count - 1];
		lOpenWindows.RemoveAt(lOpenWindows.Count - 1);
		if (goWindow != null) {
			goWindow.SetActive(false);
		}
	}

	public void OpenWindowAndReplace (string sWindow) {
		CloseWindow();
		OpenWindow(sWindow);
	}
}

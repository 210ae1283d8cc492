/*
 * Spawns a trampoline at the pointer on each mouse press during Play or Tutorial and keeps the
 * live ones in goTrampolinesInGame. When the count goes past iMaxTrampolines, the oldest is told
 * to Die, which takes it out of the list through RemoveTrampolineFromScene.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrampolineController : MonoBehaviour {
	public static TrampolineController TC;
	public int iTrampolinesInLevel;
	public int iMaxTrampolines;
	public GameObject goTrampoline;
	public List<GameObject> goTrampolinesInGame = new List<GameObject>();

	void Awake ()
	{
		TC = this;
	}

	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			//Set the mouse position
			AttachToMouse.ATM.setPosition();
			//Spawn Trampoline
			SpawnTrampoline();
		}
	}

	void SpawnTrampoline()
	{
		if(GameStates.GS.CurrentState != GameState.Play && GameStates.GS.CurrentState != GameState.Tutorial)
		{
			return;
		}
		GameObject go = Instantiate(goTrampoline, AttachToMouse.ATM.transform.position, goTrampoline.transform.rotation) as GameObject;
		goTrampolinesInGame.Add (go);
		if(goTrampolinesInGame.Count > iMaxTrampolines)
		{
			goTrampolinesInGame[0].GetComponent<Trampoline>().Die();
		}
	}

	public void RemoveTrampolineFromScene(GameObject go)
	{
		goTrampolinesInGame.Remove(go);
	}
}

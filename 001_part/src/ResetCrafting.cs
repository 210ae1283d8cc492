/*
 * Asks the server to reset this device's crafting data when the reset button is released, passing
 * GLOBAL.UDID in the query. The reply is awaited in a coroutine. Inventory.I.JsonDemo is called
 * only when the reply is a JSON object whose success value reads as true, in any casing.
 */
using UnityEngine;
using System.Collections;

public class ResetCrafting : MonoBehaviour {
	public Button3D ResetGameButton;
	
	// Use this for initialization
	void Start () {
		ResetGameButton.dButtonUp += SendToServer;
	}//Start
	
	void SendToServer(){
		string	url = string.Empty;
		
		if(Debug.isDebugBuild) url = "http://game-api.example/ResetCraftData?udid=" + GLOBAL.UDID;
		else url = "http://game-api.example/ResetCraftData?udid=" + GLOBAL.UDID;
		
		print ("url = " + url);
		WWW www = new WWW(url);
		StartCoroutine(WaitForJSON(www));
	}//SendToServer
	
	IEnumerator WaitForJSON(WWW www){
		yield return www;
		
		// An empty body is dropped without parsing.
		if(www.text != string.Empty){
			Debug.Log(www.text);
			ParseJson(www.text);
		}
	}//WaitForJSON
	
	private void ParseJson(string json){
		print ("ParseJson");
		var deserializedDictionary = MiniJSON.Json.Deserialize(json) as IDictionary;
		if(deserializedDictionary == null) return;
		
		print ("result = " + deserializedDictionary["success"]);
		
		string	sSuccess = string.Empty + deserializedDictionary["success"];
		
		if(sSuccess.ToLower() == "true"){
			print ("my true");
			
			Inventory.I.JsonDemo();
		}
	}//ParseJson
}

/*
 * Sends a tracking request that carries the device UDID when the button is released. The bool
 * flags choose the endpoint, and the reply is awaited but never read.
 */
using UnityEngine;
using System.Collections;

public class NewsRequest : MonoBehaviour {

	public Button3D ButtonUp;
	public bool bNewsFeed;
	public bool bYoutubeFeed;

	void Start () {
		ButtonUp.dButtonUp += new Button3D.DButtonUp (ButtonUpEvent);
	}

	void ButtonUpEvent(){
		string sUrl = string.Empty;
		if (bNewsFeed == true){
			print ("Send NewsFeed");
			sUrl = "http://stats.studio.example/TrackNews?udid=" + GLOBAL.UDID;
		}
		if (bYoutubeFeed == true){
			print ("Send YoutubeFeed");
			// Assigned after the news URL, so if both flags are set this endpoint wins.
			sUrl = "http://stats.studio.example/TrackYouTube?udid=" + GLOBAL.UDID;
		}
		print (sUrl);
		WWW www = new WWW (sUrl);
		StartCoroutine (WaitForConnection (www));
	}

	IEnumerator WaitForConnection(WWW www){
		yield return www;
	}
}

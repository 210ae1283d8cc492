using UnityEngine;
using System.Collections;

public class NewsRequest : MonoBehaviour {

	public Button3D ButtonUp;
	public bool bNewsFeed;
	public bool bYoutubeFeed;

	void Start () {
		ButtonUp.dButtonUp += new Button3D.DButtonUp (ButtonUpEvent);
	}

	/// <summary>
	/// If both flags are set the YouTube URL wins, as it is assigned last; with neither, an empty
	/// URL is requested.
	/// </summary>
	void ButtonUpEvent(){
		string s1 = string.Empty;
		if (bNewsFeed == true){
			print ("Send NewsFeed");
			s1 = "http://stats.studio.example/TrackNews?udid=" + GLOBAL.UDID;
		}
		if (bYoutubeFeed == true){
			print ("Send YoutubeFeed");
			s1 = "http://stats.studio.example/TrackYouTube?udid=" + GLOBAL.UDID;
		}
		print (s1);
		WWW www = new WWW (s1);
		StartCoroutine (WaitForConnection (www));
	}

	/// <summary>
	/// The reply is never read; the request only needs to complete.
	/// </summary>
	IEnumerator WaitForConnection(WWW www){
		yield return www;
	}
}

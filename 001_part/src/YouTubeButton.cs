/*
 * Shows one video's title and downloaded thumbnail, and opens the video link when the button is
 * released.
 */
using UnityEngine;
using System.Collections;

public class YouTubeButton : MonoBehaviour {

	public TextSize ts;
	public Button3D myButton;

	public YouTube myYouTube;

	public Renderer reThumbnail;
	Texture txThumbnail;

	public int index;

	public TextMesh tmTitle;

	public bool bSet;

	/// <summary>
	/// Subscribes on enable and unsubscribes on disable, so a disabled button ignores taps.
	/// </summary>
	void OnEnable () {
		myButton.dButtonUp += new Button3D.DButtonUp(ButtonUpEvent);
	}
	
	void OnDisable () {
		myButton.dButtonUp -= new Button3D.DButtonUp(ButtonUpEvent);
	}

	/// <summary>
	/// Only the first call copies the data and starts the thumbnail download; the bSet guard makes
	/// later calls do nothing.
	/// </summary>
	public void SetVariables(YouTube n){
		if (bSet == false){
			bSet = true;
			myYouTube.link = n.link;
			myYouTube.id = n.id;
			myYouTube.title = n.title;
			print ("link " + myYouTube.link);
			print ("id " + myYouTube.id);
			SetTitle();
			SetThumbnail ();
		}
	}
	
	void SetTitle(){
		ts = new TextSize (tmTitle);
		tmTitle.text = string.Empty + myYouTube.title;
		ts.FitToWidth (10.5f);
	}

	void SetThumbnail(){
		// The thumbnail URL is built from the video id alone.
		string sUrl = "http://img.youtube.com/vi/" + myYouTube.id + "/0.jpg";
		print (sUrl);
		WWW www = new WWW (sUrl);
		StartCoroutine (WaitForPic (www));
	}

	IEnumerator WaitForPic(WWW www){
		yield return www;
		//do your texture extraction
		print ("Done Getting Texture");
		// The downloaded texture goes onto this button's own material instance.
		txThumbnail = www.texture;
		reThumbnail.material.mainTexture = txThumbnail;
	}

	void ButtonUpEvent(){
		print ("ButtonUpEvent()");
		Application.OpenURL (myYouTube.link);
	}

	public void Die(){
		Destroy (gameObject);
	}
}

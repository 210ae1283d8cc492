using UnityEngine;
using System.Collections;

/// <summary>
/// One post of the news feed, spawned by NewsFeed: its title fitted to the tile, its thumbnail, and a
/// tap opens the post's page on the news portal.
/// </summary>
public class NewsButton : MonoBehaviour {

	public TextSize ts;
	public Button3D myButton;

	public News myNews;

	public Renderer reThumbnail;
	Texture txThumbnail;

	public TextMesh tmTitle;

	void OnEnable () {
		myButton.dButtonUp += new Button3D.DButtonUp(ButtonUpEvent);
	}
	
	void OnDisable () {
		myButton.dButtonUp -= new Button3D.DButtonUp(ButtonUpEvent);
	}

	public void SetVariables(News n){
		myNews = n;
		print ("pageName " + myNews.pageName);
		SetTitle();
		SetThumbnail ();
	}
	
	void SetTitle(){
		ts = new TextSize (tmTitle);
		tmTitle.text = string.Empty + myNews.title;
		ts.FitToWidth (10.5f);
	}

	void SetThumbnail(){
		print (myNews.thumbnail);
		WWW www = new WWW (myNews.thumbnail);
		StartCoroutine (WaitForPic (www));
	}

	IEnumerator WaitForPic(WWW www){
		yield return www;
		txThumbnail = www.texture;
		reThumbnail.material.mainTexture = txThumbnail;
	}

	void ButtonUpEvent(){
		print ("ButtonUpEvent()");
		Application.OpenURL ("http://www.newsportal.example/" + myNews.pageName);
	}

	public void Die(){
		Destroy (gameObject);
	}
}

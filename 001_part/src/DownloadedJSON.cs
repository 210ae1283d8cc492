using UnityEngine;

/// <summary>
/// The field names must match the incoming JSON keys for serialization to fill them.
/// </summary>
[System.Serializable]
public class Talmenix
{
	public string id;
	public string title; //this is the ad that will be placed on the front page
	public string summary; //the ad summary
	public string url; //the url
	public string picture; //the banner image
	public string label; //what kind of ad is this?
}

[System.Serializable]
public class YouTube
{
	public string id; 
	public string link;
	public string title;	
}

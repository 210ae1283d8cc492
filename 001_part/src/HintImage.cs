/*
 * Serializable name with its hint textures, editable in the inspector.
 */
using UnityEngine;

[System.Serializable] 
public class HintImage
{	
	public string sName;
	public Texture[] image;
}

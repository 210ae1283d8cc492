/*
 * Fills three text meshes on Start with the device ID, a bundle version constant and the operating
 * system name.
 */
using UnityEngine;

public class GetUDID : MonoBehaviour 
{
	public TextMesh tmUDID;
	public TextMesh tmVersion;
	public TextMesh tmOS;
	
	void Start () 
	{
		tmUDID.text = "Device ID #\n" + GLOBAL.UDID;
		tmVersion.text = "Version # " + TrackedBundleVersion.Version_1_1_7;
		tmOS.text = "" + SystemInfo.operatingSystem;
	}
}

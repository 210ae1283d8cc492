/*
 * Keeps a URL and version number; the constructor leaves assetBundle unset.
 */
using UnityEngine;

[System.Serializable]
public class AssetBundleRef
{
	public AssetBundle assetBundle;
	public int version;
	public string url;

	public AssetBundleRef(string sUrl, int iVersion)
	{
		url = sUrl;
		version = iVersion;
	}
}

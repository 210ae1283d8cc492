/*
 * Keeps loaded asset bundles in a static dictionary keyed by URL plus version, so a lookup or an
 * unload by the same pair reaches one shared entry.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AssetBundleManager
{
	public delegate void DProgress (float f);
	public static DProgress dProgress;
	public static Dictionary<string, AssetBundleRef> dictAssetBundleRefs;
	
	static AssetBundleManager ()
	{
		dictAssetBundleRefs = new Dictionary<string, AssetBundleRef> ();

	}
	public static AssetBundle getAssetBundle (string url, int version)
	{
		// The key is the URL with the version appended, so "a/b" and 3 give "a/b3"; a key that is
		// not present returns null.
		string key = url + version.ToString();
		AssetBundleRef abRef;
		if (dictAssetBundleRefs.TryGetValue(key,out abRef))
			return abRef.assetBundle;
		else
			return null;
	}
	
	public static void Unload (string url, int version, bool allObjects)
	{
		string key = url + version.ToString ();
		AssetBundleRef abRef;
		if (dictAssetBundleRefs.TryGetValue (key, out abRef)) {
			abRef.assetBundle.Unload (allObjects);
			abRef.assetBundle = null;
			dictAssetBundleRefs.Remove (key);
		}
	}
}

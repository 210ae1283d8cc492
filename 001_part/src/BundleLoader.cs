using UnityEngine;
using System.Collections;

public class BundleLoader : MonoBehaviour {
	
	//This script downloads an Asset Bundle. If the bundle
	//has been downloaded then it will load that from local memory.
	
	//This is the template class to extend to quickly grab asset bundle objects.
	
	//How to:
	//Attach to an object that is child to the 2D gui camera
	//Enter the Url for the bundle (doesn't have to be a valid address unless you're loading for the first time)
	//Enter the name of the abundle
	//Enter the version of the bundle (the version is included in the link)
	//Enter the name of the prefab to grab from the asset bundle
	//Create a prefab of the object the script is attached to
	

	public static BundleLoader BL;
	public string url;										//Enter in URL to Server
	public string sBundleName;								//Enter in Name of Bundle File (Case Sensitive)
	public int version;										//Enter in version number of downloaded bundle. Version number is found in the URL

	WWW www;												//Variable for Download
	public bool bLoading;
	public AssetBundle assetBundle;

	public Renderer reDownloadCircle;
	
	public delegate void DOnLoadingState();
	public DOnLoadingState dOnStartDownloading;
	public DOnLoadingState dOnDoneDownloading;

	public Button3D downloadAssetsButton;
	public TextMesh tmButtonText;

	public GameObject goTimer;
	
	void Awake()
	{
		BL = this;
	}

	void OnEnable ()
	{
		AssetBundleManager.dProgress += UpdateProgress;
		
	}
	
	void OnDisable ()
	{
		AssetBundleManager.dProgress -= UpdateProgress;
		// The trailing true also unloads the objects that were loaded from the bundle.
		AssetBundleManager.Unload(url, version,true);

	}

	void Start ()
	{
		
		// The bundle name is appended once in Start, so the url field must hold only the base
		// path.
		url = url + sBundleName;

		print (url);

		GetAssetBundle();

		// Pressing the button runs the same cache check again, so a failed download can be
		// retried.
		downloadAssetsButton.dButtonUp+=GetAssetBundle;
		

	}

	public void GetAssetBundle()
	{	
		assetBundle = AssetBundleManager.getAssetBundle(url, version);

		// With no cached bundle the button is hidden and the timer is shown until the download
		// coroutine finishes.
		if(!assetBundle)
		{
			print ("need to download asset bundle");
			downloadAssetsButton.gameObject.SetActive(false);
			goTimer.SetActive(true);
			StartCoroutine(DownloadAB());
		}
		else
		{
			if(dOnDoneDownloading != null)
			{
				dOnDoneDownloading();
			}
		}
	}

	IEnumerator DownloadAB()
	{
		print ("Start Downloading");
		
		yield return StartCoroutine(downloadAssetBundle(url, version));


		assetBundle = AssetBundleManager.getAssetBundle(url, version);

		// dOnDoneDownloading is only raised when the bundle is actually registered, so a failed
		// download leaves the timer showing.
		if(assetBundle != null)
		{
			if(dOnDoneDownloading != null)
			{
				dOnDoneDownloading();
			}	
		}
		
		print ("Done now");
	}

	void UpdateProgress (float progress)
	{
		print ("UpdateProgress = "+progress);

		// A cutoff of zero is never set, so at full progress the circle keeps its last value.
		if(1-progress != 0)
		{
			reDownloadCircle.material.SetFloat("_Cutoff", (1-progress));
		}
	}

	IEnumerator downloadAssetBundle (string url, int version)
	{
		// The key is the url followed by the version, e.g. ".../pack" and 3 give ".../pack3";
		// AssetBundleManager must build its keys the same way.
		string keyName = url+version.ToString ();

		print ("keyName = "+keyName);
		
		if (AssetBundleManager.dictAssetBundleRefs.ContainsKey (keyName)) {
			
			yield return null;
			
		} else {
			
			using (WWW www = WWW.LoadFromCacheOrDownload (url, version)) {
				
				download = www;
				bDownloading = true;
				
				while (!www.isDone) {
					Debug.Log (www.progress);
					yield return www;
				}
				bDownloading = false;
				
				Debug.Log (www.progress);
				if (www.error != null) {
					// Throwing stops the coroutine, so DownloadAB never reaches its done callback.
					throw new System.Exception ("WWW download:" + www.error);
				}
				
				AssetBundleRef abRef = new AssetBundleRef (url, version);
				abRef.assetBundle = www.assetBundle;

				// Add throws if the key already exists, for example when two downloads of the same
				// bundle overlap.
				AssetBundleManager.dictAssetBundleRefs.Add (keyName, abRef);
				
			}
			
		}

	}

	public WWW download;
	public bool bDownloading;

	void Update ()
	{
		if(bDownloading)
		{
			UpdateProgress(download.progress);
		}
	}
}

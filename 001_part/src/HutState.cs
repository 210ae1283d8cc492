/*
 * Switches a hut slot between Off, Waiting and On by toggling the hut, the waiting hut and a
 * countdown text. The text shows FallerSpawnerEndless's countdown number. On also vacates the Hut,
 * so a newly shown hut starts empty. Both renderers get their textures from BundleLoader's asset
 * bundle once its download event fires.
 */
using UnityEngine;

public class HutState : MonoBehaviour {
	public HutStateType CurrentState;
	public GameObject goHut;
	public GameObject goWaitingHut;
	public Renderer reHut;
	public Renderer reWaitingHut;
	public TextMesh tmNextHutCountDown;

	void OnEnable()
	{
		FallerSpawnerEndless.FSE.dOnCountDownChange += UpdateCountDown;
	}
	void OnDisable()
	{
		FallerSpawnerEndless.FSE.dOnCountDownChange -= UpdateCountDown;
	}

	// Use this for initialization
	void Start () {
		BundleLoader.BL.dOnDoneDownloading += AssignAssets;
	}

	private void AssignAssets()
	{
		// Runs once BundleLoader has its bundle; at Start it is still downloading.
		reHut.material.mainTexture = BundleLoader.BL.assetBundle.Load("Hut") as Texture;
		reWaitingHut.material.mainTexture = BundleLoader.BL.assetBundle.Load("Hut_Waiting") as Texture;
	}

	public void Off()
	{
		CurrentState = HutStateType.Off;
		goHut.SetActive(false);
		tmNextHutCountDown.gameObject.SetActive(false);
		goWaitingHut.SetActive(false);
	}

	/// <summary>
	/// Waiting leaves goHut as it was and turns on only the waiting visuals and the countdown.
	/// </summary>
	public void Waiting()
	{
		CurrentState = HutStateType.Waiting;
		tmNextHutCountDown.gameObject.SetActive(true);
		goWaitingHut.SetActive(true);
	}

	public void On()
	{
		CurrentState = HutStateType.On;
		goHut.SetActive(true);
		tmNextHutCountDown.gameObject.SetActive(false);
		goWaitingHut.SetActive(false);
		goHut.GetComponent<Hut>().MakeVacant();
	}

	public void UpdateCountDown(int countdown)
	{
		tmNextHutCountDown.text = "" + countdown;
	}
}

/*
 * Shows a rotating group of spheres, and a lore button if one is set, when a scan starts, and
 * hides the spheres when it stops; E's scan and loaded-animation events drive this. Once the
 * loaded-animation event has fired, bOff stays set, so later scans no longer show them. TF holds
 * the instance that woke last.
 */
using UnityEngine;

public class TargetFound : MonoBehaviour {
	
	public static TargetFound TF;
	
	public GameObject	goSpheres;
	
	public Animation[]	sphere;
	public float		fRotateSpeed;
	
	public bool			bOff = false;
	
	public GameObject	goLoreButton;
	

	void OnEnable () {
		E.OnScanOnEvent += OnScanOnEvent;
		E.OnScanOffEvent += OnScanOffEvent;	
		
		E.OnLoadedAnimationEvent += OnLoadedAnimationEvent;
	}
	
	void OnDisable()
	{
		E.OnScanOnEvent -= OnScanOnEvent;
		E.OnScanOffEvent -= OnScanOffEvent;	
		
		E.OnLoadedAnimationEvent -= OnLoadedAnimationEvent;
	}
	void Awake()
	{
		TF = this;
		// Hides the spheres before any scan event arrives.
		LostTarget();
	}
	
	void SetParent(Transform par)
	{
		transform.parent = par;
	}
	
	public void FoundTarget()
	{
		print("FoundTarget()");
		if ( bOff == false){
			
			if (goLoreButton != null){
				goLoreButton.SetActive(true);
			}
			goSpheres.SetActive(true);
			
			for (int i = 0; i < sphere.Length; i++){
				sphere[i].Play();
			}
		}
	}
	
	void LostTarget()
	{
		print("FoundTarget() + " + goSpheres);
		goSpheres.SetActive(false);
	}
	
	void Update()
	{
		// Turns by fRotateSpeed degrees each frame, not scaled by Time.deltaTime, so the speed
		// follows the frame rate.
		transform.Rotate(0, fRotateSpeed, 0);
	}
	
	void OnScanOnEvent()
	{
		print("ScanButton On");
		FoundTarget();
	}
	
	void OnScanOffEvent()
	{
		print("ScanButton Off");
		LostTarget();
	}
	
	void OnLoadedAnimationEvent()
	{
		print("LoadedAnimation");
		bOff = true;
		LostTarget();
	}
}

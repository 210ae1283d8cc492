/*
 * Counts front and back webcams at start: any device sets DeviceHasCamera, any back camera sets
 * the direction to BACK, and finding none shows the no-camera renderer.
 */
using UnityEngine;

public class CameraCheck : MonoBehaviour {

	public Renderer reNoCamera;
	public bool bTest;
	public Renderer reFrontCameraDetected;
	
	void Start ()
	{
		int iBackCamera = 0;
		int iFrontCamera = 0;
		
	foreach (WebCamDevice device in WebCamTexture.devices) {

		if(WebCamTexture.devices.Length >0)
		{
		GLOBAL.DeviceHasCamera = true;
		}
		
		// Devices with an empty name are not counted.
		if(device.name != string.Empty)
		{
			if(device.isFrontFacing)
			{
				iFrontCamera+=1;				
			}
			
			if(!device.isFrontFacing)
			{
				iBackCamera+=1;
			}
		}
		}
		
		if(iBackCamera >=1)
		{
			GLOBAL.CameraDirection = "BACK";
		}
	
		if(iBackCamera == 0 && iFrontCamera == 0)
		{
			GLOBAL.CameraDirection = "NONE";
			print ("Using Device with no camera");
			
			reNoCamera.enabled = true;
		}
	}
}

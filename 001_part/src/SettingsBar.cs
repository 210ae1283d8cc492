/*
 * Opens and closes the settings panel on each tap, and switches sound on or off by setting
 * GLOBAL.BSoundOn and swapping on/off textures loaded from Resources.
 */
using UnityEngine;

public class SettingsBar : MonoBehaviour {
	
	public GameObject goSettingsBar;
	public bool	bOn = false;
	
	public Renderer reSoundOn;
	public Renderer reSoundOff;
	
	void Start () {
		
		// Sound never set yet (first launch) is switched on here; a stored choice is kept.
		if(PlayerPrefs.GetInt("SOUND", -1) == -1){
			this.SoundOn();	
		}
	}
	
	void ButtonUpEvent(){
		// bOn starts false, so the first tap opens the bar.
		this.bOn = !bOn;
		switch(this.bOn){
			case false:
				SettingsBarOff();
				break;
			case true:
				SettingsBarOn();
				break;	
		}
	}
	
	
	void SettingsBarOn () {
		this.goSettingsBar.SetActive(true);
	}
	
	void SettingsBarOff () {
		this.goSettingsBar.SetActive(false);
	}
	
	
	public void SoundOn () {
		print("SoundOn()");
		GLOBAL.BSoundOn = true;
		// These texture names must exist in a Resources folder; a missing one loads as null.
		this.reSoundOn.material.mainTexture = Resources.Load("Sound_on_1") as Texture;
		this.reSoundOff.material.mainTexture = Resources.Load("Sound_off_0") as Texture;
	}
	public void SoundOff () {
		print("SoundOff()");
		GLOBAL.BSoundOn = false;
		this.reSoundOn.material.mainTexture = Resources.Load("Sound_on_0") as Texture;
		this.reSoundOff.material.mainTexture = Resources.Load("Sound_off_1") as Texture;
	}
}

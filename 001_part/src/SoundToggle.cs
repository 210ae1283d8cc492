/*
 * Keeps the settings bar's sound display in step with the sound state: it follows GLOBAL.BSoundOn
 * on enable and bSound on button release.
 */
using UnityEngine;

public class SoundToggle : MonoBehaviour {
	
	public SettingsBar SettingsBar;
	public bool bSound=false;

	private void ButtonUpEvent () {
		if (bSound == false) {
			print("Sound Off");
			SettingsBar.SoundOff();
		}
		else if (bSound == true) {
			print("Sound On");	
			SettingsBar.SoundOn();
		}
	}

	private void OnEnable () {
		print("Sound = " + GLOBAL.BSoundOn);
		if (GLOBAL.BSoundOn == false) SettingsBar.SoundOff();	
		else if (GLOBAL.BSoundOn == true) SettingsBar.SoundOn();	
	}

}

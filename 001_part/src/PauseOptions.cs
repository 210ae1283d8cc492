/*
 * Wires the three pause-menu buttons to the music, sound and vibration flags in GLOBAL_OPTIONS.
 * Each button-up flips its flag, marks that the player changed the defaults, and sets the button
 * texture state to 0 for on or 1 for off. The music toggle also fires dOnMusicOn or dOnMusicOff.
 * Start sets all three icons from the current flags.
 */
using UnityEngine;

public class PauseOptions : MonoBehaviour {
	public static PauseOptions PO;
	public Button3D musicToggle;
	public Button3D soundToggle;
	public Button3D vibrateToggle;

	public delegate void DOnMusicToggle();
	/// <summary>
	/// Fired after BMusicOn has flipped, so listeners read the new value.
	/// </summary>
	public DOnMusicToggle dOnMusicOn;
	public DOnMusicToggle dOnMusicOff;

	// Use this for initialization
	void Awake () {
		PO = this;
	}

	void Start () {
		musicToggle.dButtonUp += MusicToggle;
		soundToggle.dButtonUp += SoundToggle;
		vibrateToggle.dButtonUp += VibrateToggle;
		SetMusicIcon();
		SetSoundIcon();
		SetVibrateIcon();
	}

	private void MusicToggle()
	{
		// Every press of any of the three buttons sets this before its flag is toggled.
		GLOBAL_OPTIONS.BPlayerChangedDefault = true;
		GLOBAL_OPTIONS.BMusicOn = !GLOBAL_OPTIONS.BMusicOn;
		//On
		if(GLOBAL_OPTIONS.BMusicOn)
		{
			if(dOnMusicOn != null)
			{
				dOnMusicOn();
			}
		}else
		//Off
		if(!GLOBAL_OPTIONS.BMusicOn)
		{
			if(dOnMusicOff != null)
			{
				dOnMusicOff();
			}
		}
		SetMusicIcon();
	}
	
	private void SetMusicIcon()
	{
		//On
		if(GLOBAL_OPTIONS.BMusicOn)
		{
			musicToggle.SetTextureState(0);
		}
		//Off
		if(!GLOBAL_OPTIONS.BMusicOn)
		{
			musicToggle.SetTextureState(1);
		}	
	}

	private void SoundToggle()
	{
		GLOBAL_OPTIONS.BPlayerChangedDefault = true;
		GLOBAL_OPTIONS.BSoundOn = !GLOBAL_OPTIONS.BSoundOn;
		SetSoundIcon();
	}
	
	private void SetSoundIcon()
	{
		//On
		if(GLOBAL_OPTIONS.BSoundOn)
		{
			soundToggle.SetTextureState(0);
		}
		//Off
		if(!GLOBAL_OPTIONS.BSoundOn)
		{
			soundToggle.SetTextureState(1);
		}
	}

	private void VibrateToggle()
	{
		GLOBAL_OPTIONS.BPlayerChangedDefault = true;
		GLOBAL_OPTIONS.BVibrateOn = !GLOBAL_OPTIONS.BVibrateOn;
		SetVibrateIcon();
	}
	
	private void SetVibrateIcon()
	{
		//On
		if(GLOBAL_OPTIONS.BVibrateOn)
		{
			vibrateToggle.SetTextureState(0);
		}
		//Off
		if(!GLOBAL_OPTIONS.BVibrateOn)
		{
			vibrateToggle.SetTextureState(1);
		}
	}
}

/*
 * Pause-menu toggles for music, sound and vibration. Each button flips its GLOBAL_SHOOTER flag and
 * redraws its icon, where texture state 0 means on and 1 means off. Start copies GLOBAL.BSoundOn
 * into all three flags before the icons are first drawn.
 */
using UnityEngine;

public class PauseOptions_SHOOTER : MonoBehaviour
{
	public static PauseOptions_SHOOTER POS;
	
	public Button3D musicToggle;
	public Button3D soundToggle;
	public Button3D vibrateToggle;
	
	public delegate void DOnMusicToggle();
	public DOnMusicToggle dOnMusicOn;
	public DOnMusicToggle dOnMusicOff;
	
	void Awake()
	{
		POS = this;
	}
	
	void Start()
	{
		musicToggle.dButtonUp += MusicToggle;
		soundToggle.dButtonUp += SoundToggle;
		vibrateToggle.dButtonUp += VibrateToggle;
		
		GLOBAL_SHOOTER.BSoundOn = GLOBAL.BSoundOn;
		GLOBAL_SHOOTER.BMusicOn = GLOBAL.BSoundOn;
		GLOBAL_SHOOTER.BVibrateOn = GLOBAL.BSoundOn;
		
		SetMusicIcon();
		SetSoundIcon();
		SetVibrateIcon();
	}
	
	/// <summary>
	/// Music changes are also broadcast through dOnMusicOn or dOnMusicOff, so listeners can pause
	/// or resume playback; the sound and vibration toggles only change their flags.
	/// </summary>
	void MusicToggle()
	{
		GLOBAL_SHOOTER.BMusicOn = !GLOBAL_SHOOTER.BMusicOn;
		
		switch(GLOBAL_SHOOTER.BMusicOn)
		{
			case false :
				if(dOnMusicOff != null)
				{
					dOnMusicOff();	
				}
				break;
			case true :
				if(dOnMusicOn != null)
				{
					dOnMusicOn();	
				}
				break;
		}
		
		SetMusicIcon();
	}
	
	void SetMusicIcon()
	{
		if(GLOBAL_SHOOTER.BMusicOn)
		{
			musicToggle.SetTextureState(0);
		}
		
		if(!GLOBAL_SHOOTER.BMusicOn)
		{
			musicToggle.SetTextureState(1);
		}
	}
	
	void SoundToggle()
	{
		GLOBAL_SHOOTER.BSoundOn = !GLOBAL_SHOOTER.BSoundOn;
		SetSoundIcon();
	}
	
	void SetSoundIcon()
	{
		// Turning sound on also sets GLOBAL.BSoundOn to true; turning it off leaves that value
		// unchanged.
		if(GLOBAL_SHOOTER.BSoundOn)
		{
			GLOBAL.BSoundOn = true;
			soundToggle.SetTextureState(0);
		}
		
		if(!GLOBAL_SHOOTER.BSoundOn)
		{
			soundToggle.SetTextureState(1);
		}
	}
	
	
	
	void VibrateToggle()
	{
		GLOBAL_SHOOTER.BVibrateOn = !GLOBAL_SHOOTER.BVibrateOn;
		SetVibrateIcon();
	}
	
	void SetVibrateIcon()
	{
		if(GLOBAL_SHOOTER.BVibrateOn)
		{
			vibrateToggle.SetTextureState(0);
		}
		
		if(!GLOBAL_SHOOTER.BVibrateOn)
		{
			vibrateToggle.SetTextureState(1);
		}
	}
	
}

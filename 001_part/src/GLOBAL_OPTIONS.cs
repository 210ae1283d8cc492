/*
 * Persists four on/off settings in PlayerPrefs as 0 or 1 and caches each in a public static field.
 * Each getter re-reads its key on every access, and each setter updates both the field and the
 * stored int.
 */
using UnityEngine;

public class GLOBAL_OPTIONS : MonoBehaviour 
{
	public static bool PlayerChangedDefault;
	
	public static bool BPlayerChangedDefault
	{
		get
		{
			// A stored value other than 0 or 1 leaves the cached field as it was. A missing key
			// reads as 0, which gives false.
			switch(PlayerPrefs.GetInt("DefaultChanged"))
			{
				case 0:
				{
					PlayerChangedDefault = false;	
				}
					break;
				case 1:
				{
					PlayerChangedDefault	= true;	
				}
					break;
			}
			
			return PlayerChangedDefault;
		}
		set
		{
			// Assigning the plain field alone is not saved, and the next getter read can replace
			// it from PlayerPrefs.
			PlayerChangedDefault = value;
			
			if(value == false)
			{
				PlayerPrefs.SetInt("DefaultChanged",0);
			}
			else if(value == true)
			{
				PlayerPrefs.SetInt("DefaultChanged",1);	
			}
		}
	}
	
	public static bool SoundOn;		
	
	public static bool BSoundOn
	{
		get
		{
			switch(PlayerPrefs.GetInt("SOUND"))
			{
				case 0:
				{
					SoundOn = false;	
				}
					break;
				case 1:
				{
					SoundOn = true;	
				}
					break;
			}
			
			// Unlike the other settings, sound falls back to on for any stored value other than 0
			// or 1. A missing key still reads as 0 and gives off.
			if(PlayerPrefs.GetInt("SOUND") != 0 && PlayerPrefs.GetInt("SOUND") != 1)
			{
				SoundOn = true;
			}
			
			return SoundOn;
		}
		set
		{
			SoundOn = value;
			
			if(value == false)
			{
				PlayerPrefs.SetInt("SOUND",0);
			}
			else if(value == true)
			{
				PlayerPrefs.SetInt("SOUND",1);	
			}
		}
	}
	
	public static bool MusicOn;
	
	public static bool BMusicOn
	{
		get
		{
			switch(PlayerPrefs.GetInt("MUSIC"))
			{
				case 0:
				{
					MusicOn = false;	
				}
					break;
				case 1:
				{
					MusicOn = true;	
				}
					break;
			}
			
			return MusicOn;
		}
		set
		{
			MusicOn = value;
			
			if(value == false)
			{
				PlayerPrefs.SetInt("MUSIC",0);
			}
			else if(value == true)
			{
				PlayerPrefs.SetInt("MUSIC",1);	
			}
		}
	}
	
	public static bool VibrateOn;
	
	public static bool BVibrateOn
	{
		get
		{
			switch(PlayerPrefs.GetInt("VIBRATE"))
			{
				case 0:
				{
					VibrateOn = false;	
				}
					break;
				case 1:
				{
					VibrateOn = true;	
				}
					break;
			}
			
			return VibrateOn;
		}
		set
		{
			VibrateOn = value;
			
			if(value == false)
			{
				PlayerPrefs.SetInt("VIBRATE",0);
			}
			else if(value == true)
			{
				PlayerPrefs.SetInt("VIBRATE",1);	
			}
		}
	}
}

/*
 * Holds the shooter mode's current level and its settings, saved in PlayerPrefs. iLevel is the
 * index other scripts use into the per-level balance arrays. Sound, music and vibrate are kept
 * both as static fields and as 0 or 1 ints under their own keys.
 */
using UnityEngine;

public class GLOBAL_SHOOTER : MonoBehaviour 
{
	public static int iLevel;
	public static bool SoundOn;
	public static bool MusicOn;
	public static bool VibrateOn;
	
	public static void SetLevelLock(int level, string state)
	{
		// Keys join a prefix and the level number, so level 3 uses "level3". Best scores use
		// "BestScore3" and are stored as text.
		PlayerPrefs.SetString("level" + level, state);
	}
	public static string GetLevelLock(int level)
	{
		return PlayerPrefs.GetString("level" + level);
	}
	
	public static void SetBestScore(int level, int score)
	{
		PlayerPrefs.SetString("BestScore" + level, string.Empty + score);
	}
	public static string GetBestScore(int level)
	{
		return PlayerPrefs.GetString("BestScore" + level);
	}
	
	//int to bool
	public static bool BSoundOn
	{
		get
		{
			// A missing key reads as 0, so false. A stored value other than 0 or 1 leaves SoundOn
			// as it was and returns it.
			switch(PlayerPrefs.GetInt("SOUND"))
			{
				case 0:
					SoundOn = false;
					break;
				case 1:
					SoundOn = true;
					break;
			}
			return SoundOn;
		}
		set
		{
			SoundOn = value;
			if (value == false)
			{
				PlayerPrefs.SetInt("SOUND", 0);
			}
			else if (value == true)
			{
				PlayerPrefs.SetInt("SOUND", 1);
			}
		}
	}
	/// <summary>
	/// Music and vibrate read and write their own fields, MusicOn and VibrateOn.
	/// </summary>
	public static bool BMusicOn
	{
		get
		{
			switch(PlayerPrefs.GetInt("MUSIC"))
			{
				case 0:
					MusicOn = false;
					break;
				case 1:
					MusicOn = true;
					break;
			}
			return MusicOn;
		}
		set
		{
			MusicOn = value;
			if (value == false)
			{
				PlayerPrefs.SetInt("MUSIC", 0);
			}
			else if (value == true)
			{
				PlayerPrefs.SetInt("MUSIC", 1);
			}
		}
	}
	public static bool BVibrateOn
	{
		get
		{
			switch(PlayerPrefs.GetInt("VIBRATE"))
			{
				case 0:
					VibrateOn = false;
					break;
				case 1:
					VibrateOn = true;
					break;
			}
			return VibrateOn;
		}
		set
		{
			VibrateOn = value;
			if (value == false)
			{
				PlayerPrefs.SetInt("VIBRATE", 0);
			}
			else if (value == true)
			{
				PlayerPrefs.SetInt("VIBRATE", 1);
			}
		}
	}
}

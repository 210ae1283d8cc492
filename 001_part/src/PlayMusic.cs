/*
 * Singleton that loads a clip by name from Resources/Music and plays it on one AudioSource. It
 * follows the game state: Resume on dOnPlay, Pause on dOnPause and Stop on dOnLevelSelect. It also
 * follows the PauseOptions music toggles when that object exists at enable time.
 */
using UnityEngine;

/// <summary>
/// Music player for the minigame; every call but Pause does nothing while GLOBAL_OPTIONS.BMusicOn
/// is false.
/// </summary>
public class PlayMusic : MonoBehaviour
{
	public static PlayMusic PM;
	
	public AudioSource AS;
	
	private string sMusicname;

	void Awake()
	{ 
		PM = this;
	}

	
	void OnEnable()
	{
		if(PauseOptions.PO != null)
		{
			PauseOptions.PO.dOnMusicOn += Resume;
			PauseOptions.PO.dOnMusicOff += Pause;
		}
	}
	
	void OnDisable()
	{
		if(PauseOptions.PO != null)
		{
			PauseOptions.PO.dOnMusicOn -= Resume;
			PauseOptions.PO.dOnMusicOff -= Pause;
		}
	}
	
	
	
	void Start()
	{
		Game_SHOOTER.GS.dOnPlay += Resume;
		Game_SHOOTER.GS.dOnPause += Pause;
		Game_SHOOTER.GS.dOnLevelSelect += Stop;
	}
	
	
	public void Play(string musicname)
	{
		print("Play = " + musicname);
		sMusicname = musicname;
		
		AudioClip ac = Resources.Load("Music/" + musicname)as AudioClip;
		// The clip is assigned even while music is off, so a later Resume can start it once music
		// is enabled.
		AS.clip = ac;
		
		if(!GLOBAL_OPTIONS.BMusicOn)
		{
			return;	
		}
		
		AS.Play();
	}
	
	public void Pause()
	{
		print("Pause = " + sMusicname);
		AS.Pause();
	}
	
	public void Resume()
	{
		if(!GLOBAL_OPTIONS.BMusicOn)
		{
			return;	
		}
		
		print("Resume = " + sMusicname);
		
		if(AS.isPlaying == false)
		{
			AS.Play();
		}
	}
	
	public void Stop()
	{ 
		if(!GLOBAL_OPTIONS.BMusicOn)
		{
			return;	
		}
		
		print("Stop = " + sMusicname);
		AS.Stop();
		// With the clip cleared, Resume has nothing to play until Play loads a new one.
		AS.clip = null;
	}
	
	
}

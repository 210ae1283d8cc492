/*
 * Plays one background track at a time through a single AudioSource and follows game-state events.
 * Pause pauses it, play and resume start it if it isn't playing, and menu or level select stop it
 * and forget the track name. Start subscribes to whichever state managers exist, OnDisable
 * unsubscribes, and OnEnable subscribes again after the first Start. Pause, Resume and Stop do
 * nothing while music is off; Play still sets the clip but doesn't start it.
 */
using UnityEngine;

public class Music : MonoBehaviour {
	public static Music M;
	public AudioSource AS;
	private string sMusicname;
	public bool bLoadFromAssetBundle;
	private bool bStarted;

	void Awake()
	{
		M = this;
	}

	void OnEnable()
	{
		// Start subscribes the first time; enabled again, Music gets back what OnDisable took off.
		if(bStarted)
		{
			Start();
		}
	}

	void OnDisable()
	{
		if(GameState_FROGGER.GSF != null)
		{
			GameState_FROGGER.GSF.dOnPause -= Pause;
			GameState_FROGGER.GSF.dOnPlay -= Resume;
			GameState_FROGGER.GSF.dOnPlay -= Resume;
			GameState_FROGGER.GSF.dOnMenu -= Stop;
		}
		if(GameStates.GS != null)
		{
			GameStates.GS.dOnPause -= Pause;
			GameStates.GS.dOnPlay -= Resume;
			GameStates.GS.dOnResume -= Resume;
			GameStates.GS.dOnLevelSelect -= Stop;
		}
	}

	void Start()
	{
		bStarted = true;
		if(GameState_FROGGER.GSF != null)
		{
			GameState_FROGGER.GSF.dOnPause += Pause;
			GameState_FROGGER.GSF.dOnPlay += Resume;
			GameState_FROGGER.GSF.dOnPlay += Resume;
			GameState_FROGGER.GSF.dOnMenu += Stop;
		}
		if(GameStates.GS != null)
		{
			GameStates.GS.dOnPause += Pause;
			GameStates.GS.dOnPlay += Resume;
			GameStates.GS.dOnResume += Resume;
			GameStates.GS.dOnLevelSelect += Stop;
		}
	}

	public void Play(string musicname)
	{
		// Asking for the track that is already set returns early, so a repeat call doesn't restart
		// it. Stop clears the name, so the same track can be played again.
		if(musicname == sMusicname)
		{
			return;
		}
		print("Play = " + musicname);
		sMusicname = musicname;
		AudioClip ac = Resources.Load("Music/" + musicname) as AudioClip;
        // With bLoadFromAssetBundle set and a BundleLoader present, the bundle clip replaces the
        // Resources one. With the flag set but no BundleLoader, the clip loaded above is kept.
        if (bLoadFromAssetBundle)
        {

            if (BundleLoader.BL != null)
            {
                print("Play from bundle loader = " + musicname);
                ac = BundleLoader.BL.assetBundle.Load(musicname) as AudioClip;
            }

        }
        else
        {
            ac = Resources.Load("Music/" + musicname) as AudioClip;
        }
		
        AS.clip = ac;
		if(!GLOBAL_OPTIONS.BMusicOn)
		{
			return;
		}
		AS.Play ();
	}

	public void Pause()
	{
		if(!GLOBAL_OPTIONS.BMusicOn)
		{
			return;
		}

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
		// isPlaying is false while paused, so a paused track is started again here.
		if(!AS.isPlaying)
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
		sMusicname = string.Empty;
		AS.Stop ();
		AS.clip = null;
	}
}

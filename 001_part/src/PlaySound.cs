/*
 * Plays one named clip on the attached AudioSource, then destroys its own GameObject once playback
 * stops and tells SoundController to lower that name's in-scene count. The clip is loaded from
 * Resources under Sound/ and replaced by the asset bundle's clip whenever a BundleLoader instance
 * exists.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
	
	public AudioSource AS;	
	public float fDieTime;	
	private string sSoundName;
	
	public void Play(string soundname)
	{
		sSoundName = soundname;		
		// sSoundName is stored before this check, so when sound is off AS never plays, Update
		// calls Die on the next frame, and the name is still released.
		if (!GLOBAL_OPTIONS.BSoundOn) {
			return;
		}
		print("Play Sound + "+soundname);
		
		AudioClip audclip = Resources.Load("Sound/"+soundname) as AudioClip;
				
		if (BundleLoader.BL != null) {
			audclip = BundleLoader.BL.assetBundle.Load(soundname) as AudioClip;
		}
		
		AS.clip = audclip;
		AS.Play();
	}
	
	public void PlayOptions(string soundname, float fVolume, float fPitch)
	{
		sSoundName = soundname;		
		if (!GLOBAL_OPTIONS.BSoundOn) {
			return;
		}
		print("PlayOptions + "+soundname);
		
		AudioClip audclip = Resources.Load("Sound/"+soundname) as AudioClip;
				
		if (BundleLoader.BL != null) {
			audclip = BundleLoader.BL.assetBundle.Load(soundname) as AudioClip;
		}
		
		AS.clip = audclip;
		AS.volume = fVolume;
		AS.pitch = fPitch;
		AS.Play();
	}

	void Update() {
		if (AS.isPlaying == false) {
			Die();
		}		
	}
	
	void Die() {
		SoundController.SC.RemoveFromScene(sSoundName);
		Destroy(this.gameObject);		
	}
			
}

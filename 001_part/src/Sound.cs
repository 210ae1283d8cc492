/*
 * Central audio player reached through the static S instance, with separate sources for effects,
 * music, clock ticks and the drone so each can play, pause or stop without touching the others.
 */
using UnityEngine;

public class Sound : MonoBehaviour {
	
	public static Sound S;
	
	public AudioSource AS;
	public AudioSource ASMusic;
	public AudioSource ASClock;
	public AudioSource ASDrone;
	
	public AudioClip[] acShatter;
	public AudioClip acChime;
	
	public AudioClip acGemMatch;
	public AudioClip acGemSpin;
	public AudioClip acGemBreak;
	public AudioClip acGemStop;
	public AudioClip acNoMatch;
	
	public AudioClip acTick;
	public AudioClip acTock;
	public AudioClip acTink;
	
	public AudioClip acMoveModeOn;
	public AudioClip acMoveModeOff;
	public AudioClip acUseMove;
	
	public AudioClip acMenuMusic;
	public AudioClip acGameMusic;
	
	public AudioClip acMusic;
	
	// Use this for initialization
	void Awake () {
		S = this;			
	}
	
	public void Play(AudioClip ac) {
		print("Play + " + ac);
		// Every effect shares this one source, so starting a new effect cuts off any effect still
		// playing.
		AS.clip = ac;
		AS.Play();
	}
	
	public void PlayClock(AudioClip ac) {
		ASClock.clip = ac;
		ASClock.Play();
	}
	
	public void PlayDrone() {
		ASDrone.Play();
	}
	
	public void StopDrone() {
		ASDrone.Stop();
	}
	
	public void PlayMusic(AudioClip ac) {
		print("PlayMusic()");
		ASMusic.clip = ac;
		ASMusic.Play();
	}
	
	public void PauseMusic() {
		ASMusic.Pause();
	}
	
	public void StopMusic() {
		ASMusic.Stop();
	}
}

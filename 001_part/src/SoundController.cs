/*
 * Spawns a goSound object for each requested sound, capping the number of live copies for names
 * listed in limit. A listed name plays only while its inscene count is below its limit. Each
 * spawned PlaySound lowers that count through RemoveFromScene when it dies. Names that are not
 * listed are spawned without any check.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SoundLimit {
	
	public string name;
	public int limit;
	/// <summary>
	/// Counts live copies. It also counts copies spawned while sound is off, until they die on the
	/// next frame.
	/// </summary>
	public int inscene;
		
}

public class SoundController : MonoBehaviour {

	public static SoundController SC;
	public GameObject goSound;
	public List<SoundLimit> limit = new List<SoundLimit>();
		
	
	void Awake() {
		SC = this;
	}
	
	public void Play(string soundname)
	{	
		// Example: with a limit of 2 and two copies alive, a third request returns here. When one
		// copy finishes, inscene drops to 1 and the next request plays.
		if (Limit(soundname) && !PassedLimitCheck(soundname)) {
			return;
		}
		
		GameObject go = Instantiate(goSound, transform.position, goSound.transform.rotation) as GameObject;	
		PlaySound ps = go.GetComponent<PlaySound>();
		ps.Play(soundname);
	}
	
	public void PlayOptions(string soundname, float fVolume, float fPitch)
	{	
		if (Limit(soundname) && !PassedLimitCheck(soundname)) {
			return;
		}
		
		GameObject go = Instantiate(goSound, transform.position, goSound.transform.rotation) as GameObject;	
		PlaySound ps = go.GetComponent<PlaySound>();
		ps.PlayOptions(soundname, fVolume, fPitch);
	}
	
	private bool Limit(string soundname) 
	{
		
		foreach (SoundLimit sl in limit) {			
			if (sl.name == soundname) {
				return true;
			}			
		}
		
		return false;
	}
	
	private bool PassedLimitCheck(string soundname) {
		
		foreach (SoundLimit sl in limit) {
			if (sl.name == soundname) {				
				if (sl.inscene < sl.limit) {
					sl.inscene++;
					return true;
				}	
			}			
		}
		
		return false;
	}
	
	public void RemoveFromScene(string soundname)
	{
		foreach (SoundLimit sl in limit) {						
			if (sl.name == soundname) {				
				sl.inscene--;
				return;
			}						
		}
	}
	

	
	
}

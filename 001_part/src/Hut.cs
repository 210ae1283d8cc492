/*
 * Drives one hut's occupied state. OccupyHut adds points, spawns a score pop-up, shows the door,
 * tints the hut, starts the circle timer and schedules MakeVacant after fTime seconds. MakeVacant
 * undoes all of that and also runs on game start. Each occupation, and each GainHealth, restarts a
 * sink animation that FixedUpdate plays from animCurve. fOccupyTimeEndless follows
 * FallerSpawnerEndless's reset and curve-index events.
 */
using UnityEngine;

public class Hut : MonoBehaviour {

	public bool bOccupied;

	public GameObject goDoor;
	public GameObject goScorePopUp;

	public Renderer reTexture;
	public Color cOccupiedColor;

	/// <summary>
	/// Static, so every hut shares one tutorial occupation time.
	/// </summary>
	public static float fOccupyTime = 8;
	public bool bAnimate;
	public AnimationCurve animCurve;
	public Transform trSpawnPos;

	public CircleTimer CT;
	public ParticleSystem psHearts;

	private float fTimer;
	private float fInitialYPosition;

	/// <summary>
	/// Set to 4 on spawner reset and to 4 times HutTimeCurve at fCurveIndex on each curve-index
	/// event; e.g. a curve value of 0.5 gives 2 seconds.
	/// </summary>
	public float fOccupyTimeEndless;

	void OnEnable()
	{
		GameStates.GS.dOnStartGame += MakeVacant;
		FallerSpawnerEndless.FSE.dOnCurveIndex += UpdateOccupyTime;
		FallerSpawnerEndless.FSE.dOnReset += ResetOccupyTime;
	}
	void OnDisable()
	{
		GameStates.GS.dOnStartGame -= MakeVacant;
		FallerSpawnerEndless.FSE.dOnCurveIndex -= UpdateOccupyTime;
		FallerSpawnerEndless.FSE.dOnReset -= ResetOccupyTime;
	}

	// Use this for initialization
	void Awake () {
		// The base height that the animation offsets from, read before any movement.
		fInitialYPosition = transform.localPosition.y;
	}

	public void ResetOccupyTime()
	{
		fOccupyTimeEndless = 4;
	}

	public void UpdateOccupyTime()
	{
		print("UpdateOccupyTime()");
		FallerSpawnerEndless FSE = FallerSpawnerEndless.FSE;

		fOccupyTimeEndless = 4 * FSE.HutTimeCurve.Evaluate(FSE.fCurveIndex);
		print("fOccupyTimeEndless = " + fOccupyTimeEndless);
	}

	/// <summary>
	/// fTime is how long the hut stays occupied before MakeVacant runs; color tints the circle
	/// timer.
	/// </summary>
	public void OccupyHut(int iPoints, float fTime, Color color)
	{
		if(!GameStates_RESCUER.GSR.bEndlessMode)
		{
			Score.S.AddScore(iPoints);
			ShowScore(iPoints);
			bOccupied = true;
			goDoor.SetActive(true);
			reTexture.material.color = cOccupiedColor;
			Invoke("MakeVacant", fTime);
			Animate();
			CT.renderer.enabled = true;
			CT.ChangeColor(color);
			CT.StartTime(fTime);
		}else
		{
			Score.S.AddScore(iPoints);
			ShowScore(iPoints);
			bOccupied = true;
			goDoor.SetActive(true);
			reTexture.material.color = cOccupiedColor;
			Invoke("MakeVacant", fTime);
			Animate();
			CT.renderer.enabled = true;
			CT.ChangeColor(color);
			CT.StartTime(fTime);
		}
	}


	public virtual void OccupyHutTutorial()
	{
		bOccupied = true;
		goDoor.SetActive(true);
		reTexture.material.color = cOccupiedColor;
		Invoke("MakeVacant", fOccupyTime);
		Animate();
		CT.renderer.enabled = true;
		CT.StartTime(fOccupyTime);
	}

	public void ShowScore(int iPoints)
	{
		// The pop-up appears at trSpawnPos with the prefab's rotation, shown at half scale.
		GameObject go = Instantiate(goScorePopUp, trSpawnPos.position, goScorePopUp.transform.rotation) as GameObject;
		go.transform.localScale = new Vector3(.5f, .5f, .5f);
		go.GetComponent<TextMesh>().text = "" + iPoints;
	}

	public void MakeVacant()
	{
		// A restart or a hut switched on vacates it at once; the pending timed call goes with it.
		CancelInvoke("MakeVacant");
		bOccupied = false;
		goDoor.SetActive(false);
		reTexture.material.color = Color.white;
		CT.renderer.enabled= false;
	}

	public void GainHealth()
	{
		psHearts.Play();
		Animate();
	}

	public void Animate()
	{
		bAnimate = true;
		fTimer = 0;
	}

	void FixedUpdate ()
	{
		if(GameStates.GS.CurrentState == GameState.Pause || GameStates.GS.CurrentState == GameState.Results)
		{
			return;
		}
		if(bAnimate)
		{
			// Time.deltaTime inside FixedUpdate is the fixed step, so fTimer counts seconds since
			// the last Animate; the hut sits animCurve(fTimer) below its start height. Pause and
			// Results freeze it in place.
			fTimer += Time.deltaTime;
			transform.SetLocalPosition("y", fInitialYPosition - animCurve.Evaluate(fTimer));
		}
	}
}

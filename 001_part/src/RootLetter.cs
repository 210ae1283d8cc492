/*
 * A tappable letter tile for the word game. While enabled it listens to the E event hub and to its
 * Button3D. On Start it slides in from a shared spawn point, and taps move it between NotUsed and
 * Used through WORDGAME. One fTimer drives three Update animations: a position lerp, a score pulse
 * shaped by acScale, and a shrink to zero. These run only while the game is in PlayGame or
 * ShowScore. The shrink ends in RemoveFromGame, and score and removal timings are staggered by
 * 0.15 s per guess slot.
 */
using UnityEngine;

public class RootLetter : MonoBehaviour {

	public LetterState LS_Current;
	
	public string sLetter;
	
	public TextMesh tmLetter;
	public int iArrayPosition;
	public int iGuessArrayPos;

	private Vector3 v3InitialPos;

	public GameObject goLetter;

	public bool bUnlocked;

	public ParticleSystem psShuffle0;
	public ParticleSystem psShuffle1;

	public GameObject goShatter;
	public Material maYellow;


	#region LERP || SCORE

	private Vector3 v3Start;
	private Vector3 v3End;


	private Vector3 v3StartScale;
	private Vector3 v3EndScale;

	public bool bLastLetter;

	public bool bLerp;
	public bool bScore;
	public bool bScale;
	private float fTimer;
	private float fMultiplier;
	private GameObject goLerpObject;

	public AnimationCurve acScale;

	public GameObject goPlusPoint;

	#endregion

	public bool bLastLetterCheck;


	private bool bDead;


	// Button
	public Button3D TouchButton;
	/// <summary>
	/// Every subscription made here is removed in OnDisable, so a disabled or destroyed tile gets
	/// no further game events.
	/// </summary>
	private void OnEnable( ) {

		E.OnScoreLettersEvent += Score;
		E.OnResetLettersEvent += Reset;
		E.OnNextWordEvent += Die;
		E.OnLastLetterEvent += LastLetterCheck;
		E.OnClearWordEvent += Kill;

		TouchButton.dButtonSlideOff += ButtonSlideOffEvent;
	}

	private void OnDisable( ) {

		E.OnScoreLettersEvent -= Score;
		E.OnResetLettersEvent -= Reset;
		E.OnNextWordEvent -= Die;
		E.OnLastLetterEvent -= LastLetterCheck;
		E.OnClearWordEvent -= Kill;

		TouchButton.dButtonSlideOff -= ButtonSlideOffEvent;
	}

	private void Start() {

		tmLetter.text = "" + sLetter;

		v3InitialPos = transform.position;

		// Only the visual child jumps to the spawn point; the root stays where it is, so
		// v3InitialPos and the AnimateIn target are the tile's resting spot.
		goLetter.transform.position = WORDGAME.WG.goAnimateInPos.transform.position;

		// Staggers the entrance by slot, for example iArrayPosition 4 starts after 0.6 s.
		this.Invoke("AnimateIn", (iArrayPosition * .15f));
	}

	private void AnimateIn() {
		
		// A multiplier of 3 makes the slide take about a third of a second.
		StartLerp(goLetter, WORDGAME.WG.goAnimateInPos.transform.position, this.transform.position, 3);
		
	}

	private void ButtonDownEvent( ) {
		// Taps only count during play and only on letters that are not yet used.
		if (WORDGAME.WG.WGS_Current == WordGameState.PlayGame && LS_Current == LetterState.NotUsed ) {
			E.e.TapDownLetter(this.transform.position, this.sLetter);
		}
	}

	private void ButtonSlideOffEvent( ) {
		print("ButtonSlideOff()");
		E.e.EventCheck("TapUpLetter");
	}

	private void ButtonUpEvent( ) {
		if (WORDGAME.WG.WGS_Current == WordGameState.PlayGame) {

			switch (LS_Current) {
				case LetterState.NotUsed:

					Clock.C.iEventCount = 5;
					WORDGAME.WG.UseLetter(this);
					LS_Current = LetterState.Used;
					break;
				case LetterState.Used:
					// A used letter is taken back only when WORDGAME.LastLetter reports it as the
					// last one; other used letters ignore the tap.
					if (WORDGAME.WG.LastLetter(this)) {
						WORDGAME.WG.RemoveLetter(this);
						Reset();
					}

					break;
			}

			E.e.EventCheck("TapUpLetter");
		}
	}

	public void LastLetterCheck( ) {
		// Keeps bLastLetter equal to WORDGAME's answer each time the last-letter event fires.
		bool bIsLast = WORDGAME.WG.LastLetter(this);

		if (!bIsLast) {
			if (this.bLastLetter) {
				this.bLastLetter = false;
			}
		} else if (bIsLast == true) {
			this.bLastLetter = true;
		}
	}

	public void Reset( ) {
		
		// The root slides back to its resting spot over about 0.2 s, reclaims its slot in
		// WORDGAME.Letters and becomes NotUsed again.
		StartLerp(this.gameObject, this.transform.position, this.v3InitialPos, 5);
		WORDGAME.WG.Letters[iArrayPosition] = this;

		NotUsed();
	}

	private void Score( ) {
		// Guess slot 2, for example, starts its pulse after 0.3 s.
		this.Invoke("ScoreAnimate", (iGuessArrayPos * .15f));
		WORDGAME.WG.Letters[iArrayPosition] = this;
	}

	public void ScoreAnimate( ) {

		// Only used letters pulse; the delayed Reset then returns them to their resting spots.
		if (LS_Current == LetterState.Used) {

			this.Invoke("Reset", .5f);
			
			bScore = true;

			// The pulse reuses the same start and end fields as the position lerp.
			v3Start = goLetter.transform.localScale;
			v3End = new Vector3(1.5f, 1.5f, 1.5f);

		}

	}

	public void NotUsed( ) {
		LS_Current = LetterState.NotUsed;
	}

	public void Used( ) {
		LS_Current = LetterState.Used;
	}

	public void Shuffle(string s, bool bParticles) {
		sLetter = s;
		tmLetter.text = "" + sLetter;

		

		// Locked letters play both shuffle particle systems; unlocked ones change their text
		// silently.
		if (!bUnlocked && bParticles) {
			psShuffle0.Play();
			psShuffle1.Play();
		}
	}

	public void Unlock( ) {
		print("Unlock");
		print("sLetter = " + sLetter);
		WORDGAME.WG.sLeftOverLetter = sLetter;
		// The shown letter is swapped for the root word's letter at this index, and the displaced
		// letter is kept in sLeftOverLetter.
		sLetter = WORDGAME.WG.sInitialRootWord[iArrayPosition].ToString();
		print("sLetter = " + sLetter);
		tmLetter.text = "" + sLetter;
		goLetter.renderer.material = maYellow;

		bUnlocked = true;
	}

	public void Die( )
	{
		this.Invoke("DieAnimate", (iGuessArrayPos*.15f));
	}

	public void DieAnimate()
	{
		bScale = true;

		v3Start = goLetter.transform.localScale;
		v3End = new Vector3(0f, 0f, 0f);
		// Resetting fTimer makes the shrink start from the current full scale.
		fTimer = 0;
	}

	public void RemoveFromGame() {

		// bDead makes removal run once even if several paths reach it.
		if (!bDead) {
			bDead = true;

			// Effects and a plus point appear only for used letters that WORDGAME does not report
			// as unlocked.
			if (!WORDGAME.WG.LetterUnlocked(iArrayPosition) && LS_Current == LetterState.Used) {
				Instantiate(goShatter, transform.position, goShatter.transform.rotation);

				GameObject go = Instantiate(goPlusPoint, transform.position, goPlusPoint.transform.rotation) as GameObject;
				go.GetComponent<PlusPoint>().iIndex = this.iGuessArrayPos;

			}
			

			// The last letter to be removed triggers the score total.
			if (WORDGAME.WG.LastLetter(this)) {
				WORDGAME.WG.AddUpScore();
			}

			Destroy(gameObject);
		}
	}

	/// <summary>
	/// The lerp lasts about 1/fMult seconds, and the moved object can be the visual child or the
	/// whole tile.
	/// </summary>
	public void StartLerp(GameObject go, Vector3 start, Vector3 end, float fMult) {
		goLerpObject = go;
		bLerp = true;
		v3Start = start;
		v3End = end;
		fMultiplier = fMult;
	}

	private void Update() {
		// In any other state, such as Pause, all animations freeze where they are.
		if (WORDGAME.WG.WGS_Current == WordGameState.PlayGame || WORDGAME.WG.WGS_Current == WordGameState.ShowScore ) {
			#region LERP

			if (bLerp) {
				
				fTimer += Time.deltaTime * fMultiplier;
				// Vector3.Lerp clamps its parameter, so overshooting 1 on the final frame lands
				// exactly on v3End.
				goLerpObject.transform.position = Vector3.Lerp(v3Start, v3End, fTimer);

				if (fTimer >= 1) {
					
					bLerp = false;
					fTimer = 0;
				}
			}
			#endregion

			#region SCORE
			if (bScore) {

				// The pulse holds still while a shrink is running.
				if (!bScale) {
					
					fTimer += Time.deltaTime * 3;
					goLetter.transform.localScale = Vector3.Lerp(v3Start, v3End, acScale.Evaluate(fTimer));

					if (fTimer >= 1) {
						bScore = false;

						fTimer = 0;

						
					}
				}
				
			}


			if (bScale) {
				// The shrink takes about 0.1 s and then removes the tile.
				fTimer += Time.deltaTime * 10;
				goLetter.transform.localScale = Vector3.Lerp(v3Start, v3End, fTimer);
				if (fTimer >= 1) {
					bScale = false;
									
					RemoveFromGame();
				}
			}


			#endregion
		}
	}

	private void Kill( ) {
		// Destroys the tile at once, with no shrink, effects or scoring.
		Destroy(this.gameObject);
	}
}

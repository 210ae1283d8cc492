/*
 * Builds a small frogger level in code and plays it with synthetic swipes, checking movement,
 * scoring, the clock bar, pause and the slow-time sword. Scene wires every component the game
 * state needs; Play taps a level button and waits past the 1.5-second preload. Movement is
 * measured in 4-unit hops from (0,-8), so each swipe's effect is checked as an exact position.
 */
using UnityEngine;
using Xunit;

// F1, F2: the frogger level as its scene builds it, played by swipes.
public class FroggerTests
{
	// The frogger scene: menu with level buttons, the player (4 units a hop) starting at (0,-8), a lane at y=0
	// from x=5 to x=-5, orbs at (0,4) and (4,4), a wall left of the start, slow-time pickup at (0,-4).
	class Scene
	{
		public GameState_FROGGER gs;
		public Button3D level1, level5, pause, resume, menuFromLose, menuFromPause;
		public TextMesh tmScore;
		public Transform trBar, trPlayer, trWalls;
		public Renderer[] orbs = new Renderer[2];
		public Renderer sword;
		public SloMo slomo;
		public AudioSource music;

		/// <summary>
		/// The enemy prefab is registered before the build, because the lane loads "Frogger/Enemy"
		/// from Resources inside it. Pass false to build a lane that spawns nothing, so enemies
		/// cannot interfere. The final step lets the scene run its first frame.
		/// </summary>
		public Scene(bool spawn = true)
		{
			Host.RegisterPrefab("Frogger/Enemy", () =>
			{
				GameObject e = new GameObject("Enemy");
				e.AddComponent<BoxCollider>().isTrigger = true;
				e.AddComponent<Enemy_FROGGER>();
				return e;
			});
			Host.Build(() =>
			{
				World.Camera();
				GameObject goMenu = World.Object("Menu", Vector3.zero), goPause = World.Hidden("Pause"), goWin = World.Hidden("Win"), goLose = World.Hidden("Lose");
				// Level buttons carry their level number in fPPValue; the endless test expects
				// Global_FROGGER.iLevel to be 5 after Level5.
				level1 = World.Button("Level1", new Vector3(0f, 3f, 0f), goMenu.transform); level1.fPPValue = 1;
				level5 = World.Button("Level5", new Vector3(0f, -3f, 0f), goMenu.transform); level5.fPPValue = 5;
				resume = World.Button("Resume", new Vector3(0f, 3f, 0f), goPause.transform);
				menuFromPause = World.Button("Menu", new Vector3(0f, -3f, 0f), goPause.transform);
				menuFromLose = World.Button("Menu", new Vector3(0f, 7f, 0f), goLose.transform);
				pause = World.Button("PauseButton", new Vector3(3f, 9f, 0f));
				gs = World.Add<GameState_FROGGER>("GameState");
				gs.fPreLoadTime = 1.5f;
				gs.LevelButtons = new[] { level1, level5 }; gs.MenuButtons = new[] { menuFromPause, menuFromLose };
				gs.PauseButton = pause; gs.ResumeButton = resume;
				gs.goMenu = goMenu; gs.goPause = goPause; gs.goWin = goWin; gs.goLose = goLose;

				Score_FROGGER score = World.Add<Score_FROGGER>("Score");
				score.tmScore = tmScore = World.Text("ScoreText");
				// Two orbs of 100 points each meet the goal, so collecting both on level 1 shows
				// Win with "Points 200".
				score.iOrbGoal = 2;
				slomo = World.Add<SloMo>("SloMo");
				slomo.goPowerUpParticles = World.Hidden("Particles"); slomo.goScreenOverlay = World.Hidden("Overlay");
				Time_FROGGER clock = World.Add<Time_FROGGER>("Clock");
				// Level 1 uses the 20-second clock. With the endless curve, fEndlessTime is scaled
				// by its value, 0.5 at 0.1.
				clock.fTotalTime = 20f; clock.fEndlessTime = 30f;
				clock.endlessTimeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.1f, 0.5f));
				clock.timeBar = World.Add<HealthBar>("TimeBar");
				clock.timeBar.trHealthBar = trBar = World.Object("Bar", Vector3.zero).transform;
				World.Add<Direction_FROGGER>("Direction");
				World.Add<SwipeDirection>("Swipe");
				Music m = World.Add<Music>("Music");
				m.AS = music = m.gameObject.AddComponent<AudioSource>();
				music.clip = (AudioClip)Resources.Load("Music/Freeport_loop"); music.loop = true;

				GameObject player = World.Object("Player", new Vector3(0f, -8f, 0f));
				player.tag = "Player";
				player.AddComponent<BoxCollider>();
				player.AddComponent<Rigidbody>().isKinematic = true;
				Movement_FROGGER move = player.AddComponent<Movement_FROGGER>();
				move.fStep = 4f;
				// One trigger probe a hop away on each side; the wall at (-4,-8) sits under the
				// left probe, so a left swipe from the start must not move.
				move.wcUp = Check(player, 0f, 4f); move.wcDown = Check(player, 0f, -4f);
				move.wcLeft = Check(player, -4f, 0f); move.wcRight = Check(player, 4f, 0f);
				trPlayer = player.transform;
				World.Box("Wall", new Vector3(-4f, -8f, 0f)).tag = "Wall";

				for (int i = 0; i < 2; i++)
				{
					GameObject orb = World.Object("Orb", new Vector3(4f * i, 4f, 0f));
					orb.AddComponent<BoxCollider>().isTrigger = true;
					orbs[i] = orb.AddComponent<MeshRenderer>();
					orb.AddComponent<Orb_FROGGER>().iPoints = 100;
				}

				Spawner_FROGGER lane = World.Add<Spawner_FROGGER>("Lane");
				// One enemy per cycle, cycles 100 s apart, moving left from x=5 at speed 2; the
				// win test expects it between x 3 and 4.5 once play starts.
				lane.transform.position = new Vector3(5f, 0f, 0f);
				lane.trSpawnLeft = World.Object("LaneLeft", new Vector3(-5f, 0f, 0f)).transform;
				lane.goEnemy = (GameObject)Resources.Load("Frogger/Enemy");
				lane.bSpawn = spawn; lane.direction = SpawnDirection.Left;
				lane.iEnemiesPerCycle = 1; lane.fTimeBetweenEnemies = 1f; lane.fTimeBetweenCycles = 100f; lane.fEnemySpeed = 2f;

				SwordController_FROGGER swords = World.Add<SwordController_FROGGER>("Swords");
				swords.iAmountPerOrb = 1;
				// The pickup sits one hop above the start, so the first up swipe lands on it.
				GameObject goSword = World.Object("Sword", new Vector3(0f, -4f, 0f), swords.transform);
				goSword.AddComponent<BoxCollider>().isTrigger = true;
				sword = goSword.AddComponent<MeshRenderer>();
				SloMoSword s = goSword.AddComponent<SloMoSword>();
				s.trigger = goSword.AddComponent<TriggerCheck>();
				s.reCross = World.Object("Cross", Vector3.zero, goSword.transform).AddComponent<MeshRenderer>();

				trWalls = World.Add<WallSpawn>("Walls").transform;
				// Twelve wall children along y=8, x from -6 to 5; the tests count only the active
				// ones.
				for (int i = 0; i < 12; i++) World.Object("EndlessWall", new Vector3(i - 6f, 8f, 0f), trWalls);
			});
			Host.Step();
		}

		static WallCheck Check(GameObject player, float x, float y)
		{
			GameObject go = World.Object("WallCheck", player.transform.position + new Vector3(x, y, 0f), player.transform);
			go.AddComponent<BoxCollider>().isTrigger = true;
			return go.AddComponent<WallCheck>();
		}

		/// <summary>
		/// 1.6 s is just past fPreLoadTime (1.5), so input after Play counts as in play.
		/// </summary>
		public void Play(Button3D level) { Host.Tap(level.gameObject); Host.Seconds(1.6f); }
		public float Bar { get { return trBar.localScale.x; } }
		public int Enemies { get { return Object.FindObjectsOfType(typeof(Enemy_FROGGER)).Length; } }
	}

	/// <summary>
	/// Every swipe starts at the same screen point; only the offset decides the direction.
	/// </summary>
	static void Swipe(float dx, float dy) { Vector3 from = new Vector3(320f, 400f, 0f); Host.Drag(from, from + new Vector3(dx, dy, 0f)); }

	[Fact]
	public void F1_SwipesAcrossTheLaneCollectBothOrbsAndWin()
	{
		World.Fresh();
		Scene s = new Scene();
		Assert.True(s.gs.goMenu.activeSelf);

		s.Play(s.level1);
		Assert.False(s.gs.goMenu.activeSelf);
		Assert.Equal("Points 0", s.tmScore.text);
		Assert.Equal(1, s.Enemies);
		float fEnemyX = ((Enemy_FROGGER)Object.FindObjectOfType(typeof(Enemy_FROGGER))).transform.position.x;
		Assert.InRange(fEnemyX, 3f, 4.5f);

		// Three hops go -8 → -4 → 0 → 4, crossing the lane at y=0 and landing on the orb at (0,4).
		Swipe(0f, 100f); Swipe(0f, 100f); Swipe(0f, 100f);
		Host.Step();
		Assert.Equal(new Vector3(0f, 4f, 0f), s.trPlayer.position);
		Assert.Equal("Points 100", s.tmScore.text);
		Assert.False(s.orbs[0].enabled);
		Assert.False(s.gs.goWin.activeSelf);

		Swipe(100f, 0f);
		Host.Step();
		Assert.Equal("Points 200", s.tmScore.text);
		Assert.True(s.gs.goWin.activeSelf);
		// The bar is still above 0.85 because only a few seconds of the 20-second clock have
		// passed.
		Assert.InRange(s.Bar, 0.85f, 0.99f);
		Assert.Equal(200, PlayerPrefs.GetInt("Frogger_BestScore1"));
	}

	[Fact]
	public void F1_EnemyOrEmptyClockLoses_MenuStartsTheLevelAfresh()
	{
		World.Fresh();
		Scene s = new Scene();
		s.Play(s.level1);
		Swipe(0f, 100f); Swipe(0f, 100f);
		Host.Step();
		// Two hops leave the player at y=0, in the enemy's lane, and two seconds there must end in
		// Lose.
		Assert.Equal(0f, s.trPlayer.position.y);
		Host.Seconds(2f);
		Assert.True(s.gs.goLose.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("Frogger_BestScore1"));

		Host.Tap(s.menuFromLose.gameObject);
		Assert.True(s.gs.goMenu.activeSelf);
		Host.Tap(s.level1.gameObject);
		Host.Step();
		Assert.Equal(new Vector3(0f, -8f, 0f), s.trPlayer.position);
		Assert.Equal(0, s.Enemies);

		// After the restart, 1.6 + 19 = 20.6 s keeps within preload plus the 20-second clock; 1.5
		// s more passes it, so Lose shows and the bar reads 0.
		Host.Seconds(1.6f + 19f);
		Assert.False(s.gs.goLose.activeSelf);
		Host.Seconds(1.5f);
		Assert.True(s.gs.goLose.activeSelf);
		Assert.Equal(0f, s.Bar, 3);
	}

	[Fact]
	public void F1_HopsOnlyInPlay_WallsAndShortSwipesDoNotMove()
	{
		World.Fresh();
		Scene s = new Scene(false);
		Host.Tap(s.level1.gameObject);
		// Before the preload ends a swipe must not move the player.
		Swipe(0f, 100f);
		Assert.Equal(new Vector3(0f, -8f, 0f), s.trPlayer.position);

		Host.Seconds(1.6f);
		Swipe(-100f, 0f);
		// A 20-pixel swipe is too short to count.
		Swipe(0f, 20f);
		Assert.Equal(new Vector3(0f, -8f, 0f), s.trPlayer.position);
		// Diagonal swipes go along their larger axis: (100,60) hops right to x=4, and (-60,-100)
		// hops down to y=-12.
		Swipe(100f, 60f);
		Assert.Equal(new Vector3(4f, -8f, 0f), s.trPlayer.position);
		Swipe(-60f, -100f);
		Assert.Equal(new Vector3(4f, -12f, 0f), s.trPlayer.position);
	}

	[Fact]
	public void F1_EndlessLevelRefillsOrbsShortensTheClockAndRevealsWalls()
	{
		World.Fresh();
		Scene s = new Scene(false);
		s.Play(s.level5);
		Assert.Equal(5, Global_FROGGER.iLevel);
		// Up the right-hand column, past the slow-time pickup, then left along the orbs.
		Swipe(100f, 0f); Swipe(0f, 100f); Swipe(0f, 100f); Swipe(0f, 100f); Swipe(-100f, 0f);
		Host.Step();

		Assert.False(s.gs.goWin.activeSelf);
		Assert.Equal("Points 200", s.tmScore.text);
		Assert.True(s.orbs[0].enabled && s.orbs[1].enabled);
		// On level 5 collecting both orbs does not win: the orbs come back, the player returns to
		// the start and the bar refills almost to 1.
		Assert.Equal(new Vector3(0f, -8f, 0f), s.trPlayer.position);
		Assert.InRange(s.Bar, 0.995f, 1f);
		// GetComponentsInChildren skips inactive objects and includes the parent itself, so
		// subtracting one counts the active walls.
		Assert.InRange(s.trWalls.GetComponentsInChildren<Transform>().Length - 1, 1, 10);

		// The clock now runs for 30 * curve(0.1) = 15 seconds.
		Host.Seconds(3f);
		// 3 s out of 15 leaves 1 - 3/15 = 0.8.
		Assert.InRange(s.Bar, 0.79f, 0.81f);

		// Level 1 after it has no endless walls and its own 20-second clock.
		Host.Tap(s.pause.gameObject); Host.Tap(s.menuFromPause.gameObject);
		s.Play(s.level1);
		// Only the parent is found, so no endless wall is active on level 1; 2.9 s of 20 leaves 1
		// - 0.145 = 0.855.
		Assert.Single(s.trWalls.GetComponentsInChildren<Transform>());
		Host.Seconds(2.9f);
		Assert.InRange(s.Bar, 0.84f, 0.86f);
	}

	[Fact]
	public void F1_PauseFreezesClockAndEnemiesAndPausesMusic_MenuStopsIt()
	{
		World.Fresh();
		// Music is switched on in the prefs so the pause and menu checks have playing music to
		// stop.
		PlayerPrefs.SetInt("MUSIC", 1);
		Scene s = new Scene();
		s.music.Play();
		s.Play(s.level1);
		Host.Tap(s.pause.gameObject);
		Assert.True(s.gs.goPause.activeSelf);
		Assert.False(s.music.isPlaying);
		float fBar = s.Bar;
		Vector3 v3Enemy = ((Enemy_FROGGER)Object.FindObjectOfType(typeof(Enemy_FROGGER))).transform.position;
		Host.Seconds(1f);
		// Both the bar and the enemy position must be unchanged after a paused second.
		Assert.Equal(fBar, s.Bar);
		Assert.Equal(v3Enemy, ((Enemy_FROGGER)Object.FindObjectOfType(typeof(Enemy_FROGGER))).transform.position);

		Host.Tap(s.resume.gameObject);
		Assert.True(s.music.isPlaying);
		Host.Seconds(1f);
		Assert.True(s.Bar < fBar);

		Host.Tap(s.pause.gameObject);
		Host.Tap(s.menuFromPause.gameObject);
		Assert.True(s.gs.goMenu.activeSelf);
		Assert.False(s.music.isPlaying);
	}

	[Fact]
	public void F2_SwordSlowsTheClockForThreeSecondsAndComesBackAfterAnOrb()
	{
		World.Fresh();
		Scene s = new Scene(false);
		Assert.True(s.sword.enabled);
		s.Play(s.level1);

		Swipe(0f, 100f);
		Host.Step();
		Assert.True(s.slomo.goScreenOverlay.activeSelf);
		Assert.False(s.sword.enabled);
		float fBar = s.Bar;
		Host.Seconds(2f);
		// Normally 2 s drains 2/20 = 0.1 of the bar; a drop of 0.05 means the clock runs at half
		// speed during slow time.
		Assert.Equal(0.05f, fBar - s.Bar, 2);

		// At 3.2 s the slow time has ended, so one second drains the normal 1/20 = 0.05.
		Host.Seconds(1.2f);
		Assert.False(s.slomo.goScreenOverlay.activeSelf);
		fBar = s.Bar;
		Host.Seconds(1f);
		Assert.Equal(0.05f, fBar - s.Bar, 2);

		// From (0,-4) two hops reach the orb at (0,4); with iAmountPerOrb 1 that one orb brings
		// the sword back.
		Swipe(0f, 100f); Swipe(0f, 100f);
		Host.Step();
		Assert.Equal("Points 100", s.tmScore.text);
		Assert.True(s.sword.enabled);
	}
}

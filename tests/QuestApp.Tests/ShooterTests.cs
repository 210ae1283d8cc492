/*
 * Builds the shooter scene in code through World and Host, then plays it with simulated taps and
 * frame steps, checking level select, health loss, the four abilities, charge drops, the tutorial,
 * pausing, audio toggles, results and the curve-driven spawner. Scene first adds a JSON object and
 * waits for its quests, then wires the game's components into the shared static fields the tests
 * read. A test calls Fresh, sets any saved globals, then calls Scene inside a using block that
 * disposes the returned Server. The static seen set lets NewEnemy, ClearLevel and the spawner test
 * tell new enemies from ones already handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// H1-H9: the shooter scene as its scene file builds it (enemies walk a lane into the EnemyCatcher, the ability bar along
// the bottom), played by taps at 60 frames a second.
public class ShooterTests
{
	/// <summary>
	/// Assigned by each Scene call and read by the test that made it, so a test must build its
	/// scene before touching any of them.
	/// </summary>
	static Game_SHOOTER gs; static Waves_SHOOTER ws; static AbilityController_SHOOTER acs; static LevelButtons lb;
	static ResultsController rc; static Score_SHOOTER sc; static Tutorial_SHOOTER ts; static PauseOptions_SHOOTER po;
	static PlayMusic pm; static MineSpot spot; static PowerIcon[] icons; static TextMesh tmLevel;
	static Button3D play, resume, restart, retry; static Button pause, next, nextWindow;
	/// <summary>
	/// Enemies already returned, shot or recorded; cleared at the start of each Scene so a new
	/// scene counts none.
	/// </summary>
	static HashSet<Enemy_SHOOTER> seen = new HashSet<Enemy_SHOOTER>();

	/// <summary>
	/// Places a visible object at (x, y, z) under p, or at the root when p is null.
	/// </summary>
	static GameObject O(string n, Transform p = null, float x = 0f, float y = 0f, float z = 0f) { return World.Object(n, new Vector3(x, y, z), p); }
	static GameObject H(string n, Transform p = null) { return World.Hidden(n, p); }
	static TextMesh T(Transform p) { return World.Text("Text", p); }
	static Renderer R(Transform p) { return O("R", p).AddComponent<MeshRenderer>(); }
	static Texture[] Tex() { return new Texture[] { new Texture2D(2, 2), new Texture2D(2, 2) }; }
	/// <summary>
	/// Fills a five-slot array with one value, so every slot of a balance table holds the same
	/// number.
	/// </summary>
	static X[] Five<X>(X v) { return new[] { v, v, v, v, v }; }
	static Button3D B3(string n, float x, float y, Transform p) { return World.Button(n, new Vector3(x, y, -2), p); }
	static Button B(string n, float x, float y, Transform p) { return World.Box(n, new Vector3(x, y, -2), p).AddComponent<Button>(); }
	/// <summary>
	/// Registers a builder under name n with Host, then returns what Resources.Load finds under
	/// that name.
	/// </summary>
	static GameObject Prefab(string n, Func<GameObject> build) { Host.RegisterPrefab(n, build); return Resources.Load<GameObject>(n); }
	static GameObject Bits() { return Prefab("Particles", () => new GameObject("Particles")); }
	static GameObject PopUp(string n) { return Prefab(n, () => { var g = new GameObject(n); g.AddComponent<MeshRenderer>(); g.AddComponent<TextMesh>(); return g; }); }
	/// <summary>
	/// Makes g a trigger sphere whose TriggerOnOff reacts to objects tagged Enemy, passes the other
	/// object and fires on every exit; the time freeze and land mine use it to collect enemies in
	/// range.
	/// </summary>
	static GameObject Zone(GameObject g, float radius)
	{
		var c = g.AddComponent<SphereCollider>(); c.isTrigger = true; c.radius = radius;
		var t = g.AddComponent<TriggerOnOff>(); t.sTriggerTag = "Enemy"; t.bSendOther = true; t.bSendOnAllExits = true;
		return g;
	}

		/// <summary>
		/// Adds what lane enemies and tutorial targets share: the Enemy tag that Zone triggers
		/// match, a 1.5 by 1.5 collider, a gravity-free rigidbody, three health blocks, a hit
		/// flash, a push pivot, and the pop-up and particle prefabs.
		/// </summary>
		static Enemy_SHOOTER Body(GameObject g)
	{
		g.tag = "Enemy";
		g.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1);
		g.AddComponent<Rigidbody>().useGravity = false;
		var e = g.AddComponent<Enemy_SHOOTER>();
		e.goHealthBlocks = new[] { O("0", g.transform), O("1", g.transform), O("2", g.transform) };
		e.goHeartHitFlash = H("Flash", g.transform);
		e.FPN = O("Push", g.transform).AddComponent<ForcePushNew>(); e.FPN.goPivot = O("Pivot", e.FPN.transform);
		e.goScorePopUp = PopUp("ScorePopUp"); e.goDamagePopUp = PopUp("DamagePopUp"); e.goDeathParticles = Bits();
		e.goChargePopUp = Prefab("ChargePopUp", () =>
		{
			var p = new GameObject("ChargePopUp");
			var c = p.AddComponent<ChargePopUp>(); c.fSpeed = 0.5f; c.reStar = p.AddComponent<MeshRenderer>();
			return p;
		});
		return e;
	}

	/// <summary>
	/// Prefab named by type, so type 2 loads Enemy2; on top of Body it adds the sprite animation
	/// and texture layer, both driven by one child renderer.
	/// </summary>
	static GameObject Enemy(int type)
	{
		return Prefab("Enemy" + type, () =>
		{
			var g = new GameObject("Enemy");
			var e = Body(g); e.iEnemyType = type;
			var r = R(g.transform);
			e.frameAnimation = r.gameObject.AddComponent<SpriteAnimation>();
			var tl = g.AddComponent<TextureLayer>(); tl.trTextureGroup = r.transform; tl.reTexture = r;
			return g;
		});
	}

	/// <summary>
	/// The shot prefab carries the explosion and time freeze prefabs as fields, which is how the
	/// charge shot and the freeze ability get their effects.
	/// </summary>
	static GameObject Shot()
	{
		return Prefab("Shot", () =>
		{
			var g = new GameObject("Shot");
			g.AddComponent<BoxCollider>().isTrigger = true;
			var s = g.AddComponent<Shot>(); s.fAttackTime = 0.9f; s.fDieTime = 1f;
			s.trTouch = O("Touch", g.transform).transform; s.trParticles = O("Particles", g.transform).transform; s.goHitParticles = Bits();
			s.goExplosion = Prefab("Explosion", () =>
			{
				var x = new GameObject("Explosion"); x.tag = "Explosion";
				x.AddComponent<SphereCollider>().isTrigger = true;
				var ex = x.AddComponent<Explosion_SHOOTER>(); ex.fLifeSpan = 1f; ex.goSmoke = Bits();
				return x;
			});
			s.goTimeFreeze = Prefab("TimeFreeze", () =>
			{
				var f = Zone(new GameObject("TimeFreeze"), 3f);
				var tf = f.AddComponent<TimeFreeze>(); tf.trigger = f.GetComponent<TriggerOnOff>(); tf.enemy = new Enemy_SHOOTER[10];
				return f;
			});
			return g;
		});
	}

	/// <summary>
	/// The land mine's trigger child is a 1.5-radius Zone; its TriggerOnOff is also stored on the
	/// mine, next to a ten-slot enemy array.
	/// </summary>
	static GameObject LandMine()
	{
		return Prefab("LandMine", () =>
		{
			var g = new GameObject("LandMine");
			var m = g.AddComponent<LandMine_SHOOTER>();
			m.reLandMine = g.AddComponent<MeshRenderer>(); m.reAOE = R(g.transform);
			m.tmExplosions = T(g.transform); m.goParticleWave = H("Wave", g.transform);
			m.trTrigger = Zone(O("Trigger", g.transform), 1.5f).transform;
			m.trigger = m.trTrigger.GetComponent<TriggerOnOff>(); m.enemy = new Enemy_SHOOTER[10];
			return g;
		});
	}

	// Normal shot ready from the start; charge shot, land mine and time freeze unlocked at levels 1, 2 and 3.
	static PowerIcon Icon(int value)
	{
		// Icons sit 4 apart at y -8: value 0 at x -6, value 3 at x 6, all inside the AbilityBar
		// trigger that spans x -18 to 18 and y -9.5 to -6.5.
		var g = O("Icon", null, -6f + 4f * value, -8f);
		var c = g.AddComponent<BoxCollider>(); c.isTrigger = true; c.size = new Vector3(2, 2, 1);
		g.AddComponent<MeshRenderer>();
		var b = g.AddComponent<ButtonUI>(); b.bSendValue = true; b.fValue = value;
		// Casts value + 1, so icon 0 takes enum value 1 and icon 3 takes enum value 4.
		var p = g.AddComponent<PowerIcon>(); p.MyAbilityType = (ShooterAbilityType)(value + 1);
		p.iLevelToBecomeAvailable = Math.Max(1, value); p.CurrentState = value == 0 ? PowerIconState.Ready : PowerIconState.NotAvailable;
		// All four renderer fields point to one child renderer, and the icon gets a two-texture
		// state set.
		p.reIcon = p.reIconFront = p.reCoolDownTimer = p.reBorder = R(g.transform); p.goCountGroup = O("Count", g.transform); p.txStateTexture = Tex();
		return p;
	}

	/// <summary>
	/// Five waves per level, each sending the given count of the enemy in slot 1 of iEnemyAmount,
	/// two seconds apart; slot 0 stays zero because ws.goEnemy[0] is null.
	/// </summary>
	static Wave[] Level(int enemies) { return Enumerable.Range(0, 5).Select(i => new Wave { iEnemyAmount = new[] { 0, enemies, 0, 0, 0 }, fTimeBetweenEnemies = 2f }).ToArray(); }

	// The shooter scene, with the session its menu scenes left (JSON) from the server stand-in, which it returns.
	static Server Scene(int enemies = 1, int health = 10, int drop = 100, Action extra = null)
	{
		// Returned to the caller, whose using block disposes it after the test.
		var server = new Server();
		Host.Build(() =>
		{
			var j = World.Add<JSON>("0_JSON");
			j.nullQuest = new Quests { type = "0", quest_id = "0" };
			j.my_QuestLine = Enumerable.Range(0, 11).Select(i => new QuestLine()).ToArray();
			j.Quests = Enumerable.Range(0, 24).Select(i => new Quests()).ToArray();
		});
		// Waits until the first quest has an id before building the scene; the assert fails the
		// test if Host.Until gives up.
		Assert.True(Host.Until(() => JSON.J.Quests[0].quest_id != null));
		seen.Clear();
		// A fixed screen size keeps WorldToScreenPoint, and so every tap, mapping the same way
		// each run; each Host.Step then advances 1/60 s.
		Host.SetScreen(1136, 640);
		Host.fStep = 1f / 60f;
		Host.Build(() =>
		{
			World.Camera().gameObject.AddComponent<CameraShake>();
			World.Add<SoundController>("Sounds").goSound = Prefab("Sound", () => { var g = new GameObject("Sound"); g.AddComponent<PlaySound>().AS = g.AddComponent<AudioSource>(); return g; });
			pm = World.Add<PlayMusic>("Music"); pm.AS = pm.gameObject.AddComponent<AudioSource>();
			pm.AS.loop = true;
			World.Add<MyGameCenter>("GameCenter");
			var ahw = World.Add<AchievementHelperWindow>("AchievementHelper");
			ahw.goWindow = H("Window", ahw.transform); ahw.goEndText = ahw.goBlack = O("EndText", ahw.goWindow.transform);
			ahw.CloseButton = ahw.YesButton = ahw.ReplayButton = B3("Close", 0, 0, ahw.goWindow.transform);

			var b = World.Add<GameBalance_SHOOTER>("GameBalance");
			b.NormalChargeTime = Five(0.3f); b.SuperChargeTime = Five(0.5f); b.ExplosionSize = Five(6f); b.MiniExplosionSize = Five(2f);
			b.ShotSpeed = Five(0.2f); b.ChargeShotSpeed = Five(0.3f); b.Health = Five(health); b.ShotDamage = Five(1); b.ExplosionDamage = Five(3);
			// Health and drop percentage come from the Scene parameters; H2 and H6 pass health 2,
			// and H4 passes drop 0.
			b.ChargeLimit = Five(5); b.LandMineLimit = Five(3); b.TimeFreezeLimit = Five(3); b.DropPercentage = Five(drop); b.SpawnMiniExplosion = Five(false);
			// All four enemy types share one stat set: speed 4, one health, stun 0.2 and score
			// value 5.
			b.Enemy1 = b.Enemy2 = b.Enemy3 = b.Enemy4 = Five(new EnemyShooter { fSpeed = 4f, iHealth = 1, fStunTime = 0.2f, iScoreValue = 5 });
			var et = World.Add<EnemyTexture>("EnemyTexture");
			et.txGnoll = et.txKobold = et.txSkeleton = et.txAviak = Tex();

			// ResultsController starts before Game_SHOOTER: the Next button raises the level before the game starts it.
			var results = O("ResultsMenu");
			rc = World.Add<ResultsController>("Results");
			rc.goScore = H("ScoreWindow", results.transform); rc.goWin = H("WinWindow", results.transform); rc.goLose = H("LoseWindow", results.transform);
			rc.goEndOfGame = H("EndOfGame", rc.goWin.transform); rc.goLandMine = H("LandMine", rc.goWin.transform);
			rc.goTimeFreeze = H("TimeFreeze", rc.goWin.transform); rc.tmYouWon = T(rc.goWin.transform);
			sc = rc.goScore.AddComponent<Score_SHOOTER>();
			sc.tmEnemyKills = T(null); sc.tmHealthLeft = T(null); sc.tmTotalScore = T(null); sc.tmBestScore = T(null);

			gs = World.Add<Game_SHOOTER>("Game");
			gs.HB = World.Add<HealthBar>("HealthBar"); gs.HB.trHealthBar = O("Bar", gs.HB.transform).transform;
			gs.tmHealth = T(null); gs.tmScore = T(null); gs.tmTime = T(null); gs.animTakeDamage = World.Add<Animation>("TakeDamage");
			gs.goLevelSelect = O("LevelSelect"); gs.goGame = O("Field"); gs.goRewardScreen = H("Reward");
			// Five level fields under Field, indexed 0 to 4 like the level buttons.
			gs.goLevel = Enumerable.Range(0, 5).Select(i => O("Level" + i, gs.goGame.transform)).ToArray();
			gs.goPauseMenu = O("PauseMenu"); gs.goResultsMenu = results;
			lb = gs.goLevelSelect.AddComponent<LevelButtons>();
			lb.tmBestScore = Enumerable.Range(0, 5).Select(i => T(gs.goLevelSelect.transform)).ToArray();

			ws = World.Add<Waves_SHOOTER>("Waves");
			ws.CurrentWave = new Wave { iEnemyAmount = new int[5] };
			ws.LevelWaves_1 = Level(enemies); ws.LevelWaves_2 = Level(enemies); ws.LevelWaves_3 = Level(enemies); ws.LevelWaves_4 = Level(enemies);
			// Slot 0 is null, so wave amounts only ever spawn prefabs Enemy1 to Enemy4 from slots
			// 1 to 4.
			ws.goEnemy = new[] { null, Enemy(1), Enemy(2), Enemy(3), Enemy(4) };
			// Enemies start on the single lane at x -8 and walk toward the catcher at x 7, whose 2
			// by 20 trigger spans x 6 to 8.
			ws.goLanes = new[] { O("Lane", null, -8) };
			ws.tmWaveNumber = T(null);
			World.Add<DisplayLevel_SHOOTER>("DisplayLevel").tmLevel = tmLevel = T(null);
			var catcher = O("EnemyCatcher", null, 7).AddComponent<BoxCollider>(); catcher.isTrigger = true; catcher.size = new Vector3(2, 20, 1);

			acs = World.Add<AbilityController_SHOOTER>("Abilities"); acs.bChargeShot = true;
			var sm = World.Add<SHOOTER_Mechanic>("Mechanic");
			var mouse = O("MousePosition");
			// A kinematic rigidbody lets this small trigger register entering the AbilityBar
			// trigger, which listens only for the name MousePosition.
			var mc = mouse.AddComponent<BoxCollider>(); mc.isTrigger = true; mc.size = new Vector3(0.2f, 0.2f, 1);
			mouse.AddComponent<Rigidbody>().isKinematic = true;
			sm.trMousePosition = mouse.transform; sm.trShotSpawnPos = O("ShotSpawn", null, 0, -9).transform;
			sm.goShot = Shot(); sm.goLandMine = LandMine();
			var bar = O("AbilityBar", null, 0, -8);
			var bc = bar.AddComponent<BoxCollider>(); bc.isTrigger = true; bc.size = new Vector3(36, 3, 1);
			sm.trigger = bar.AddComponent<TriggerOnOff>(); sm.trigger.sTriggerName = "MousePosition";
			mouse.AddComponent<MousePosition_SHOOTER>().trigger = sm.trigger;
			ts = World.Add<Tutorial_SHOOTER>("Tutorial");
			icons = Enumerable.Range(0, 4).Select(Icon).ToArray();
			var ui = icons.Select(i => i.GetComponent<ButtonUI>()).ToArray();
			// Each call makes a new TextMesh under that icon's count group, so current and total
			// counts are always separate texts.
			Func<int, TextMesh> count = i => T(icons[i].goCountGroup.transform);
			// One icon instance serves the mechanic, ability controller, tutorial and game, so
			// state set by one is what the others read.
			sm.piNormalShot = icons[0]; sm.piChargeShot = acs.piChargeShot = ts.piChargeShot = gs.piChargeShot = icons[1];
			sm.piLandMine = acs.piLandMine = icons[2]; sm.piTimeFreeze = acs.piTimeFreeze = icons[3];
			sm.NormalShotButton = ui[0]; sm.ChargeButton = ui[1]; sm.LandMineButton = ui[2]; sm.TimeFreezeButton = ui[3];
			acs.trChargeUI = icons[1].transform; acs.trLandMineUI = icons[2].transform; acs.trTimeFreezeUI = icons[3].transform;
			acs.goLandMine = icons[2].gameObject; acs.goFreezeShot = icons[3].gameObject;
			// The chained assignments make the ability controller and the mechanic write to the
			// same two charge texts.
			acs.tmChargeCurrent = sm.tmCharges = count(1); acs.tmChargeTotal = sm.tmTotalCharges = count(1);
			acs.tmLandMineCurrent = count(2); acs.tmLandMineTotal = count(2); acs.tmTimeFreezeCurrent = count(3); acs.tmTimeFreezeTotal = count(3);

			// Buttons come after the mechanic, so the release that presses one is not also taken as a shot.
			ts.goTutorialPage = new[] { H("Page0"), H("Page1"), H("Page2") };
			// Pages 0 and 2 open with a Next button; page 1 waits for a goal of 2, matching the
			// two targets built below at x -3 and 3.
			ts.bOpenWindow = new[] { true, false, true }; ts.iTargetGoal = new[] { 0, 2, 0 };
			ts.nextButton = new[] { B3("Next0", 0, 6, ts.goTutorialPage[0].transform), B3("Next2", 0, 6, ts.goTutorialPage[2].transform) };
			ts.enemyTarget = new[] { -3f, 3f }.Select(x =>
			{
				var t = Body(O("Target", ts.goTutorialPage[1].transform, x, 2f));
				// Marked as Target so Enemies() skips them, and kinematic so they stay where the
				// page places them.
				t.Target = true; t.rigidbody.isKinematic = true; t.ES_Type = new EnemyShooter { iHealth = 1, fStunTime = 0.2f, iScoreValue = 1 };
				return t;
			}).ToArray();
			// Buttons at x -15 + 6i, so level 0 sits at x -15 and level 4 at x 9; fPPValue carries
			// the index.
			lb.buttons = Enumerable.Range(0, 5).Select(i => B3("Level" + i, -15f + 6f * i, 6f, gs.goLevelSelect.transform)).ToArray();
			for (int i = 0; i < 5; i++) lb.buttons[i].fPPValue = i;
			lb.goButtons = lb.buttons.Select(x => x.gameObject).ToArray();
			gs.PlayGameButton = play = B3("Play", 0, 8, null);
			gs.ResumeButton = resume = B3("Resume", -6, 4, gs.goPauseMenu.transform);
			gs.RestartButton = restart = B3("Restart", 0, 4, gs.goPauseMenu.transform);
			gs.RetryButton = retry = B3("Retry", -6, -4, results.transform);
			gs.goPauseMenuButton = O("PauseButton");
			gs.PauseMenuButton = pause = B("Pause", 14, -8, gs.goPauseMenuButton.transform);
			rc.goNextButton = O("NextButton", results.transform);
			gs.NextLevelButton = rc.NextLevelButton = next = B("Next", 6, -4, rc.goNextButton.transform);
			rc.NextWindowButton = nextWindow = B("Continue", 0, -2, rc.goScore.transform);
			po = gs.goPauseMenu.AddComponent<PauseOptions_SHOOTER>();
			var toggles = new[] { -6, 0, 6 }.Select(x => B3("Toggle", x, 0, gs.goPauseMenu.transform)).ToArray();
			foreach (var t in toggles) t.txStateTexture = Tex();
			po.musicToggle = toggles[0]; po.soundToggle = toggles[1]; po.vibrateToggle = toggles[2];
			// The MineSpot sits at the origin with z -1; H3 taps it to place a land mine.
			spot = World.Box("MineSpot", new Vector3(0, 0, -1)).AddComponent<MineSpot>();
			spot.button = spot.gameObject.AddComponent<Button3D>(); spot.reDirt = spot.renderer;
			// Runs last inside the build, once everything is wired, so a test can replace wave
			// amounts, tutorial buttons or add a spawner.
			extra?.Invoke();
		});
		Host.Step();
		return server;
	}

	/// <summary>
	/// With tutorialShown true the saved flag marks the tutorial as seen, so a level starts
	/// straight into waves; H5 passes false to get the pages.
	/// </summary>
	static void Fresh(bool tutorialShown = true)
	{
		World.Fresh();
		if (tutorialShown) PlayerPrefs.SetInt("BShowedTutorial_SHOOTER", 1);
	}

	// A finger rests a few frames on the glass.
	static void Tap(Vector3 world) { Host.Press(Camera.main.WorldToScreenPoint(world)); Host.Frames(3); Host.Release(); }
	/// <summary>
	/// Taps the centre of the component's collider; a component with no Collider fails here.
	/// </summary>
	static void Tap(Component c) { Tap(c.GetComponent<Collider>().bounds.center); }
	// A little ahead of a walking enemy, as a player leads it.
	static void Shoot(Enemy_SHOOTER e) { Tap(e.transform.position + new Vector3(0.6f, 0, 0)); }
	/// <summary>
	/// Picks the level, then taps Play, which H1 shows becomes visible once a level is chosen.
	/// </summary>
	static void StartLevel(int level) { Tap(lb.buttons[level]); Tap(play); }
	/// <summary>
	/// Joins every logged error into one string, so a failure lists them all in its message.
	/// </summary>
	static void NoErrors() { Assert.Equal("", string.Join("\n", Host.Errors)); }
	/// <summary>
	/// Leaves out tutorial targets and enemies already marked dead.
	/// </summary>
	static IEnumerable<Enemy_SHOOTER> Enemies() { return UnityEngine.Object.FindObjectsOfType(typeof(Enemy_SHOOTER)).Cast<Enemy_SHOOTER>().Where(e => !e.Target && !e.bDead); }

	/// <summary>
	/// Waits up to 30 for an enemy not yet in seen, records it, then steps one more frame before
	/// returning it.
	/// </summary>
	static Enemy_SHOOTER NewEnemy()
	{
		Enemy_SHOOTER e = null;
		Assert.True(Host.Until(() => (e = Enemies().FirstOrDefault(x => !seen.Contains(x))) != null, 30f));
		seen.Add(e);
		Host.Step();
		return e;
	}

	// Shoots each enemy as it walks in, until the results show.
	static void ClearLevel()
	{
		Assert.True(Host.Until(() =>
		{
			// Because of the && order, seen.Add only runs once an enemy has moved past x -7.5 off
			// the lane at -8, and it is true only the first time, so each enemy is shot once.
			var e = Enemies().FirstOrDefault(x => x.transform.position.x > -7.5f && seen.Add(x));
			if (e != null) Shoot(e);
			// The loop ends when the results menu shows, whether won or lost, with a limit of 60.
			return gs.goResultsMenu.activeSelf;
		}, 60f));
	}

	[Fact]
	public void H1_LevelSelectShowsUnlockedLevelsWithBestScoresAndStartsTheTappedOne()
	{
		Fresh();
		GLOBAL_SHOOTER.SetLevelLock(2, "Unlocked"); GLOBAL_SHOOTER.SetBestScore(1, 7500);
		Transform mouse = null;
		// Parents the pointer under an object at (0, -9), so the test can see the level tap put it
		// back at the origin.
		using (Scene(extra: () => (mouse = GameObject.Find("MousePosition").transform).parent = O("Pointer", null, 0, -9).transform))
		{
			// Level 2 was unlocked above, so buttons 1 and 2 show while 3 and 4 stay hidden.
			Assert.True(lb.goButtons[1].activeSelf && lb.goButtons[2].activeSelf);
			Assert.False(lb.goButtons[3].activeSelf || lb.goButtons[4].activeSelf);
			Assert.Equal("Best: 7500", lb.tmBestScore[1].text);

			Tap(lb.buttons[2]);
			Assert.Equal(Vector3.zero, mouse.position); // the new level puts the pointer back where it started
			Host.Step();

			Assert.False(gs.goLevelSelect.activeSelf || gs.goLevel[1].activeSelf);
			Assert.True(gs.goLevel[2].activeSelf && play.gameObject.activeSelf);
			Assert.Equal("2", tmLevel.text);
			Assert.Equal("10", gs.tmHealth.text);
			// At level 2 the land mine icon shows but the time freeze icon, unlocked at level 3,
			// does not.
			Assert.True(icons[2].gameObject.activeSelf && !icons[3].gameObject.activeSelf);
			NoErrors();
		}
	}

	[Fact]
	public void H2_EnemiesWalkingIntoTheCatcherCostHealthUntilLostAndRetryStartsOver()
	{
		Fresh();
		GLOBAL_OPTIONS.BVibrateOn = true;
		// With health 2 the first enemy reaching the catcher leaves 1 and the second ends the
		// level.
		using (Scene(health: 2))
		{
			StartLevel(1);
			Assert.Equal("WAVE : 1 / 5", ws.tmWaveNumber.text);
			var e = NewEnemy();
			// Unity's overloaded == makes e == null true once the enemy object is destroyed, here
			// by the catcher.
			Assert.True(Host.Until(() => e == null));
			Assert.Equal("1", gs.tmHealth.text);
			Assert.Equal(1, Host.Vibrations);
			Assert.True(Host.Until(() => rc.goLose.activeSelf, 30f) && !rc.goScore.activeSelf);
			Assert.Equal("0", gs.tmHealth.text);
			// A lost level records no best score.
			Assert.Equal("", GLOBAL_SHOOTER.GetBestScore(1));
			Tap(retry);
			Assert.False(gs.goResultsMenu.activeSelf);
			Assert.Equal("2", gs.tmHealth.text);
			NoErrors();
		}
	}

	[Fact]
	public void H2_AnAmountInTheUnusedFirstSlotDoesNotStallTheWave()
	{
		Fresh();
		// Puts 1 in the unused slot 0 of every level-1 wave; the level must still end, and 2500 is
		// five kills at the 500 each that H3 shows.
		using (Scene(extra: () => { foreach (var w in ws.LevelWaves_1) w.iEnemyAmount[0] = 1; }))
		{
			StartLevel(1);
			ClearLevel();
			Assert.True(rc.goScore.activeSelf);
			Assert.Equal("2500", sc.tmEnemyKills.text);
			NoErrors();
		}
	}

	[Fact]
	public void H3_NormalChargeFreezeAndLandMineAbilities()
	{
		Fresh();
		GLOBAL_SHOOTER.SetLevelLock(3, "Unlocked");
		// Ten enemies per wave keeps enemies coming for all four abilities in turn.
		using (Scene(enemies: 10))
		{
			StartLevel(3);
			var a = NewEnemy();
			Shoot(a);
			Assert.True(Host.Until(() => a == null, 2));
			// One kill of a score-5 enemy shows 500.
			Assert.Equal("500", gs.tmScore.text);
			Host.Seconds(0.5f); // level 3 fires three shots; the last puts the normal shot back

			Tap(icons[1]);
			var b = NewEnemy();
			Shoot(b);
			Assert.True(Host.Until(() => b == null, 2f));
			// The charge shot leaves an explosion clone and adds a second 500, for 1000.
			Assert.True(GameObject.Find("Explosion(Clone)") != null);
			Assert.Equal("1000", gs.tmScore.text);
			Host.Seconds(0.5f); // the camera shake settles

			Tap(icons[3]);
			var c = NewEnemy();
			// Taps left of the walking enemy so the freeze zone catches it.
			Tap(new Vector3(-3, 0, 0));
			Assert.True(Host.Until(() => c.fSpeed < 4f, 2f));
			Host.Seconds(Time.fixedDeltaTime); // frames of 1/60 s: one may hold no physics step
			// The frozen enemy moves at a third of its speed 4, checked to three decimals.
			Assert.Equal(4f / 3f, c.rigidbody.velocity.x, 3);

			Tap(icons[2]);
			// The land mine goes where the MineSpot is tapped; the enemy dying on it brings the
			// score to 1500.
			Tap(spot);
			Assert.True(GameObject.Find("LandMine(Clone)") != null);
			Assert.True(Host.Until(() => c == null, 10f));
			Assert.Equal("1500", gs.tmScore.text);
			NoErrors();
		}
	}

	[Fact]
	public void H4_AKillDropsAChargeThatFliesToItsCounter()
	{
		Fresh();
		// With drop 0 the test still expects a charge pop-up after a kill.
		using (Scene(drop: 0))
		{
			StartLevel(1);
			Assert.Equal("1", acs.tmChargeCurrent.text);
			Shoot(NewEnemy());
			Assert.True(Host.Until(() => GameObject.Find("ChargePopUp(Clone)") != null, 2f));
			Assert.True(Host.Until(() => GameObject.Find("ChargePopUp(Clone)") == null, 2f));
			// The charge counter goes from 1 to 2 only after the pop-up has flown and been
			// destroyed.
			Assert.Equal("2", acs.tmChargeCurrent.text);
			NoErrors();
		}
	}

	[Fact]
	public void H5_FirstRunTutorialShowsItsPagesCountsTargetsThenPlays()
	{
		Fresh(false);
		using (Scene())
		{
			StartLevel(1);
			Assert.True(ts.goTutorialPage[0].activeSelf);
			Tap(ts.nextButton[0]);
			Assert.True(ts.goTutorialPage[1].activeSelf);
			// Each target must be destroyed by its tap; the half-second pause lets the hit settle
			// before the next tap.
			foreach (Enemy_SHOOTER t in ts.enemyTarget) { Tap(t); Assert.True(Host.Until(() => t == null, 2f)); Host.Seconds(0.5f); }
			Assert.True(Host.Until(() => ts.goTutorialPage[2].activeSelf, 3f));
			Tap(ts.nextButton[1]);
			Assert.False(ts.goTutorialPage[2].activeSelf);
			// Finishing the tutorial saves the flag that Fresh otherwise sets, and the wave
			// counter then shows.
			Assert.Equal(1, PlayerPrefs.GetInt("BShowedTutorial_SHOOTER"));
			Assert.True(ws.tmWaveNumber.gameObject.activeSelf);
			NewEnemy();
			NoErrors();
		}
	}

	[Fact]
	public void H5_NextTappedWhileTheLastTargetsPageWaitsTurnsOnlyOnePage()
	{
		Fresh(false);
		Button3D next1 = null;
		// Adds a Next button to page 1, the page that waits on the targets.
		using (Scene(extra: () => ts.nextButton = ts.nextButton.Append(next1 = B3("Next1", 0, 6, ts.goTutorialPage[1].transform)).ToArray()))
		{
			StartLevel(1);
			Tap(ts.nextButton[0]);
			foreach (Enemy_SHOOTER t in ts.enemyTarget) { Tap(t); Assert.True(Host.Until(() => t == null, 2f)); Host.Seconds(0.5f); }
			Tap(next1);
			Host.Seconds(1f);
			// After the targets are cleared and Next1 is tapped, page 2 must still be showing a
			// second later rather than being turned past.
			Assert.True(ts.goTutorialPage[2].activeSelf);
			NoErrors();
		}
	}

	[Fact]
	public void H6_PauseStopsTheLaneResumeGoesOnAndRestartStartsOver()
	{
		Fresh();
		using (Scene(health: 2))
		{
			StartLevel(1);
			var e = NewEnemy();
			Tap(pause);
			Assert.True(gs.goPauseMenu.activeSelf);
			float x = e.transform.position.x;
			Host.Seconds(1);
			// While paused, the enemy's x must stay exactly the same over a full second.
			Assert.Equal(x, e.transform.position.x);
			Tap(resume);
			Assert.False(gs.goPauseMenu.activeSelf);
			Assert.True(Host.Until(() => e == null));
			e = NewEnemy();
			Tap(pause);
			Tap(restart);
			// Restart destroys the enemy on the lane, shows Play again and restores health 2.
			Assert.True(e == null && play.gameObject.activeSelf);
			Assert.Equal("2", gs.tmHealth.text);
			Tap(play);
			NewEnemy();
			NoErrors();
		}
	}

	[Fact]
	public void H7_PauseMenuTogglesSilenceMusicAndSounds()
	{
		Fresh();
		GLOBAL.BSoundOn = true; GLOBAL_OPTIONS.BMusicOn = true; GLOBAL_OPTIONS.BSoundOn = true;
		using (Scene())
		{
			StartLevel(1);
			// Music plays once a level starts and stops when paused.
			Assert.True(pm.AS.isPlaying);
			Tap(pause);
			Assert.False(pm.AS.isPlaying);
			Tap(po.musicToggle);
			Tap(po.soundToggle);
			// A toggled-off switch shows the second of its two state textures.
			Assert.Same(po.musicToggle.txStateTexture[1], po.musicToggle.renderer.material.mainTexture);
			Tap(resume);
			// Resuming with music toggled off must not restart it; toggling it back on and
			// resuming does.
			Assert.False(pm.AS.isPlaying);
			Tap(pause); Tap(po.musicToggle); Tap(resume);
			Assert.True(pm.AS.isPlaying);
			Assert.Same(po.soundToggle.txStateTexture[1], po.soundToggle.renderer.material.mainTexture);
			Shoot(NewEnemy());
			// With sound off, no PlaySound object may be playing after the shot.
			Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType(typeof(PlaySound)), p => ((PlaySound)p).AS.isPlaying);
			NoErrors();
		}
	}

	[Fact]
	public void H8_ResultsShowScoreAndBestReportItUnlockTheNextLevelWhichStartsAtZero()
	{
		Fresh();
		using (Scene())
		{
			StartLevel(1);
			ClearLevel();
			Assert.True(rc.goScore.activeSelf && !rc.goLose.activeSelf);
			// Kill score, health-left score, total and best: 2500 + 5000 gives the 7500 total,
			// which also becomes the best and the saved best for level 1.
			Assert.Equal(new[] { "2500", "5000", "7500", "7500" }, new[] { sc.tmEnemyKills.text, sc.tmHealthLeft.text, sc.tmTotalScore.text, sc.tmBestScore.text });
			Assert.Equal("7500", GLOBAL_SHOOTER.GetBestScore(1));
			Assert.Equal(7500, Host.ReportedScores["3"].Last());
			Tap(nextWindow);
			Assert.True(rc.goWin.activeSelf && rc.goLandMine.activeSelf && rc.goNextButton.activeSelf);
			Assert.Equal("You Won and Unlocked:", rc.tmYouWon.text);
			// Next unlocks level 2, shows its field and starts the score back at 0.
			Tap(next);
			Assert.Equal("Unlocked", GLOBAL_SHOOTER.GetLevelLock(2));
			Assert.True(gs.goLevel[2].activeSelf);
			Assert.Equal("0", gs.tmScore.text);
			NoErrors();
		}
	}

	[Fact]
	public void H8_WinningTheLastLevelCompletesTheShooterQuestsAndShowsTheReward()
	{
		Fresh();
		// Level 4 is the last of the five buttons' playable levels with waves; winning it must
		// complete both checked quests.
		GLOBAL_SHOOTER.SetLevelLock(4, "Unlocked");
		using (Scene())
		{
			StartLevel(4);
			ClearLevel();
			Assert.True(Host.Until(() => JSON.J.IsQuestCompleted("116")));
			Tap(nextWindow);
			Assert.Equal("You Won!", rc.tmYouWon.text);
			// The last level shows the end-of-game text and hides the Next button.
			Assert.True(rc.goEndOfGame.activeSelf && !rc.goNextButton.activeSelf);
			Assert.True(Host.Until(() => gs.goRewardScreen.activeSelf));
			Assert.True(JSON.J.IsQuestCompleted("128"));
			NoErrors();
		}
	}

	/// <summary>
	/// Holds before until t 0.56, switches to after by t 0.561 and holds to t 2; for example
	/// Step(1, 0) is 1 at t 0.3 and 0 at t 1.
	/// </summary>
	static AnimationCurve Step(float before, float after) { return new AnimationCurve(new Keyframe(0f, before), new Keyframe(0.56f, before), new Keyframe(0.561f, after), new Keyframe(2f, after)); }

	[Fact]
	public void H9_SpawnerSendsEnemiesOnItsLanesByItsCurvesThenFreezesTheRound()
	{
		Fresh();
		Spawner_SHOOTER sp = null;
		// Zero enemies per wave leaves the spawner as the only source of enemies.
		using (Scene(enemies: 0, extra: () =>
		{
			sp = World.Add<Spawner_SHOOTER>("Spawner"); sp.timer = sp.gameObject.AddComponent<Timer>();
			sp.goEnemy = new[] { Enemy(1), Enemy(2), Enemy(3), Enemy(4) };
			// Five lanes at x -8 with y 6, 4, 2, 0 and -2.
			sp.goLanes = Enumerable.Range(0, 5).Select(i => O("Lane", null, -8, 6 - 2f * i)).ToArray();
			sp.fGlobalTime_Multiplier = 4f; sp.acTime = Step(0.5f, 0.5f);
			// Enemy curve 0 switches off and curve 1 switches on at t 0.56; curves 2 and 3 stay 0
			// throughout.
			sp.acEnemy_0 = Step(1f, 0f); sp.acEnemy_1 = Step(0f, 1f); sp.acEnemy_2 = sp.acEnemy_3 = Step(0f, 0f);
		}))
		{
			StartLevel(1);
			sp.StartSpawning();
			var spawned = new List<(float t, float y, int type)>();
			// 360 steps at 1/60 s play six seconds.
			for (int i = 0; i < 360; i++)
			{
				// Records the spawner's global time, the lane height and the type on the first
				// frame each enemy is seen.
				foreach (var e in Enemies().Where(e => seen.Add(e))) spawned.Add((sp.fGlobalTime, e.transform.position.y, e.iEnemyType));
				Host.Step();
			}
			Assert.InRange(spawned.Count, 7, 9);
			// Enemies spawned before t 0.56 must be type 1 and later ones type 2, following the
			// switch in the two enemy curves.
			Assert.All(spawned, s => Assert.Equal(s.t < 0.56f ? 1 : 2, s.type));
			Assert.All(spawned, s => Assert.Contains(s.y, new[] { 6f, 4f, 2f, 0f, -2f }));
			// Once the round ends the spawner leaves time scale at 0 and the time text starting
			// with Time = 1.
			Assert.Equal(0f, Time.timeScale);
			Assert.StartsWith("Time = 1", gs.tmTime.text);
			NoErrors();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// H1-H9: the shooter scene built as its scene file would (enemies walk lanes left to right into the EnemyCatcher,
// the ability bar sits along the bottom), played by taps; the session comes from the server stand-in.
public class ShooterTests
{
	static Game_SHOOTER gs; static Waves_SHOOTER ws; static AbilityController_SHOOTER acs; static LevelButtons lb;
	static ResultsController rc; static Score_SHOOTER sc; static Tutorial_SHOOTER ts; static PauseOptions_SHOOTER po;
	static PlayMusic pm; static MineSpot spot; static PowerIcon[] icons; static Button3D play, resume, restart, retry, menu;
	static Button pause, next, nextWindow;
	static HashSet<Enemy_SHOOTER> seen = new HashSet<Enemy_SHOOTER>();

	static GameObject Prefab(string name, Func<GameObject> build) { Host.RegisterPrefab(name, build); return Resources.Load<GameObject>(name); }
	static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f) { return World.Object(name, new Vector3(x, y, z), parent); }
	static Renderer Rend(string name, Transform parent) { return Obj(name, parent).AddComponent<MeshRenderer>(); }
	static Texture[] Tex() { return new Texture[] { new Texture2D(2, 2), new Texture2D(2, 2) }; }
	static T[] Five<T>(T v) { return new[] { v, v, v, v, v }; }
	static Button3D Btn(string name, float x, float y, Transform parent) { return World.Button(name, new Vector3(x, y, -2f), parent); }
	static Button Btn2(string name, float x, float y, Transform parent) { return World.Box(name, new Vector3(x, y, -2f), parent).AddComponent<Button>(); }
	static GameObject Trigger(string name, GameObject g, float radius)
	{
		SphereCollider c = g.AddComponent<SphereCollider>(); c.isTrigger = true; c.radius = radius;
		TriggerOnOff t = g.AddComponent<TriggerOnOff>(); t.sTriggerTag = "Enemy"; t.bSendOther = true; t.bSendOnAllExits = true;
		return g;
	}
	static GameObject Particles() { return Prefab("Particles", () => new GameObject("Particles")); }
	static GameObject PopUp(string name) { return Prefab(name, () => { GameObject g = new GameObject(name); g.AddComponent<MeshRenderer>(); g.AddComponent<TextMesh>(); return g; }); }

	// What an enemy and a tutorial target share: health blocks, pop-ups, the push child.
	static Enemy_SHOOTER Body(GameObject g)
	{
		g.tag = "Enemy";
		g.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1f);
		g.AddComponent<Rigidbody>().useGravity = false;
		Enemy_SHOOTER e = g.AddComponent<Enemy_SHOOTER>();
		e.goHealthBlocks = new[] { Obj("H0", g.transform), Obj("H1", g.transform), Obj("H2", g.transform), Obj("H3", g.transform) };
		e.goHeartHitFlash = World.Hidden("Flash", g.transform);
		e.FPN = Obj("Push", g.transform).AddComponent<ForcePushNew>(); e.FPN.goPivot = Obj("Pivot", e.FPN.transform);
		e.goScorePopUp = PopUp("ScorePopUp"); e.goDamagePopUp = PopUp("DamagePopUp"); e.goDeathParticles = Particles();
		e.goChargePopUp = Prefab("ChargePopUp", () =>
		{
			GameObject p = new GameObject("ChargePopUp");
			ChargePopUp c = p.AddComponent<ChargePopUp>(); c.fSpeed = 0.5f; c.reStar = p.AddComponent<MeshRenderer>();
			return p;
		});
		return e;
	}

	static GameObject Enemy(int type)
	{
		return Prefab("Enemy" + type, () =>
		{
			GameObject g = new GameObject("Enemy");
			Enemy_SHOOTER e = Body(g); e.iEnemyType = type;
			Renderer r = Rend("Texture", g.transform);
			e.frameAnimation = r.gameObject.AddComponent<SpriteAnimation>();
			TextureLayer tl = g.AddComponent<TextureLayer>(); tl.trTextureGroup = r.transform; tl.reTexture = r;
			return g;
		});
	}

	static GameObject Shot()
	{
		return Prefab("Shot", () =>
		{
			GameObject g = new GameObject("Shot");
			g.AddComponent<BoxCollider>().isTrigger = true;
			Shot s = g.AddComponent<Shot>(); s.fAttackTime = 0.9f; s.fDieTime = 1f;
			s.trTouch = Obj("Touch", g.transform).transform; s.trParticles = Obj("Particles", g.transform).transform;
			s.goHitParticles = Particles();
			s.goExplosion = Prefab("Explosion", () =>
			{
				GameObject x = new GameObject("Explosion"); x.tag = "Explosion";
				SphereCollider c = x.AddComponent<SphereCollider>(); c.isTrigger = true;
				Explosion_SHOOTER ex = x.AddComponent<Explosion_SHOOTER>(); ex.fLifeSpan = 1f; ex.goSmoke = Particles();
				return x;
			});
			s.goTimeFreeze = Prefab("TimeFreeze", () =>
			{
				GameObject f = Trigger("TimeFreeze", new GameObject("TimeFreeze"), 3f);
				TimeFreeze tf = f.AddComponent<TimeFreeze>(); tf.trigger = f.GetComponent<TriggerOnOff>(); tf.enemy = new Enemy_SHOOTER[10];
				return f;
			});
			return g;
		});
	}

	static GameObject LandMine()
	{
		return Prefab("LandMine", () =>
		{
			GameObject g = new GameObject("LandMine");
			LandMine_SHOOTER m = g.AddComponent<LandMine_SHOOTER>();
			m.reLandMine = g.AddComponent<MeshRenderer>(); m.reAOE = Rend("AOE", g.transform);
			m.tmExplosions = World.Text("Count", g.transform); m.goParticleWave = World.Hidden("Wave", g.transform);
			m.trTrigger = Trigger("Trigger", Obj("Trigger", g.transform), 1.5f).transform;
			m.trigger = m.trTrigger.GetComponent<TriggerOnOff>(); m.enemy = new Enemy_SHOOTER[10];
			return g;
		});
	}

	static PowerIcon Icon(ShooterAbilityType type, int value, int level, PowerIconState state)
	{
		GameObject g = Obj(type.ToString(), null, -6f + 4f * value, -8f);
		BoxCollider c = g.AddComponent<BoxCollider>(); c.isTrigger = true; c.size = new Vector3(2f, 2f, 1f);
		g.AddComponent<MeshRenderer>();
		ButtonUI b = g.AddComponent<ButtonUI>(); b.bSendValue = true; b.fValue = value;
		PowerIcon p = g.AddComponent<PowerIcon>(); p.MyAbilityType = type; p.iLevelToBecomeAvailable = level; p.CurrentState = state;
		p.reIcon = Rend("Icon", g.transform); p.reIconFront = Rend("Front", g.transform);
		p.reCoolDownTimer = Rend("CoolDown", g.transform); p.reBorder = Rend("Border", g.transform);
		p.goCountGroup = Obj("Count", g.transform); p.txStateTexture = Tex();
		return p;
	}

	static Wave[] Level(int enemies) { return Enumerable.Range(0, 5).Select(i => new Wave { iEnemyAmount = new[] { 0, enemies, 0, 0, 0 }, fTimeBetweenEnemies = 2f }).ToArray(); }

	// The app's session, kept from the menu scenes (JSON is DontDestroyOnLoad there).
	static void Session()
	{
		Host.Build(() =>
		{
			JSON j = World.Add<JSON>("0_JSON");
			j.nullQuest = new Quests { type = "0", quest_id = "0" };
			j.my_QuestLine = Enumerable.Range(0, 11).Select(i => new QuestLine()).ToArray();
			j.Quests = Enumerable.Range(0, 24).Select(i => new Quests()).ToArray();
		});
		Assert.True(Host.Until(() => JSON.J.Quests[0].quest_id != null));
	}

	static void Scene(int enemies = 1, int health = 10, int drop = 100, Action extra = null)
	{
		Session();
		seen.Clear();
		Host.SetScreen(1136, 640);
		Host.fStep = 1f / 60f; // the device's frame rate: at most one physics step a frame
		Host.Build(() =>
		{
			World.Camera().gameObject.AddComponent<CameraShake>();
			GameObject sound = Prefab("Sound", () => { GameObject g = new GameObject("Sound"); g.AddComponent<PlaySound>().AS = g.AddComponent<AudioSource>(); return g; });
			World.Add<SoundController>("SoundController").goSound = sound;
			pm = World.Add<PlayMusic>("Music"); pm.AS = pm.gameObject.AddComponent<AudioSource>();
			World.Add<MyGameCenter>("GameCenter");
			AchievementHelperWindow ahw = World.Add<AchievementHelperWindow>("AchievementHelper");
			ahw.goWindow = World.Hidden("Window", ahw.transform); ahw.goEndText = Obj("EndText", ahw.goWindow.transform); ahw.goBlack = World.Hidden("Black", ahw.transform);
			ahw.CloseButton = Btn("Close", -6f, 0f, ahw.goWindow.transform); ahw.YesButton = Btn("Yes", 0f, 0f, ahw.goWindow.transform); ahw.ReplayButton = Btn("Replay", 6f, 0f, ahw.goWindow.transform);

			GameBalance_SHOOTER b = World.Add<GameBalance_SHOOTER>("GameBalance");
			b.NormalChargeTime = Five(0.3f); b.SuperChargeTime = Five(0.5f); b.ExplosionSize = Five(6f); b.MiniExplosionSize = Five(2f);
			b.ShotSpeed = Five(0.2f); b.ChargeShotSpeed = Five(0.3f); b.Health = Five(health); b.ShotDamage = Five(1); b.ExplosionDamage = Five(3);
			b.ChargeLimit = Five(5); b.LandMineLimit = Five(3); b.TimeFreezeLimit = Five(3); b.DropPercentage = Five(drop); b.SpawnMiniExplosion = Five(false);
			b.Enemy1 = b.Enemy2 = b.Enemy3 = b.Enemy4 = Five(new EnemyShooter { fSpeed = 4f, iHealth = 1, fStunTime = 0.2f, iScoreValue = 5 });
			EnemyTexture et = World.Add<EnemyTexture>("EnemyTexture");
			et.txGnoll = Tex(); et.txKobold = Tex(); et.txSkeleton = Tex(); et.txAviak = Tex();

			GameObject results = Obj("ResultsMenu");
			rc = World.Add<ResultsController>("Results");
			rc.goScore = World.Hidden("ScoreWindow", results.transform); rc.goWin = World.Hidden("WinWindow", results.transform); rc.goLose = World.Hidden("LoseWindow", results.transform);
			rc.goGrowingStronger = Obj("GrowingStronger", rc.goWin.transform); rc.goContinue = Obj("Continue", rc.goWin.transform);
			rc.goEndOfGame = World.Hidden("EndOfGame", rc.goWin.transform); rc.goLandMine = World.Hidden("LandMine", rc.goWin.transform);
			rc.goTimeFreeze = World.Hidden("TimeFreeze", rc.goWin.transform); rc.tmYouWon = World.Text("YouWon", rc.goWin.transform);
			sc = rc.goScore.AddComponent<Score_SHOOTER>();
			sc.tmEnemyKills = World.Text("Kills", rc.goScore.transform); sc.tmHealthLeft = World.Text("HealthLeft", rc.goScore.transform);
			sc.tmTotalScore = World.Text("Total", rc.goScore.transform); sc.tmBestScore = World.Text("Best", rc.goScore.transform);

			gs = World.Add<Game_SHOOTER>("Game");
			gs.HB = World.Add<HealthBar>("HealthBar"); gs.HB.trHealthBar = Obj("Bar", gs.HB.transform).transform;
			gs.tmHealth = World.Text("Health"); gs.tmScore = World.Text("Score"); gs.tmTime = World.Text("Time");
			gs.animTakeDamage = World.Add<Animation>("TakeDamage");
			gs.goLevelSelect = Obj("LevelSelect"); gs.goGame = Obj("Field"); gs.goRewardScreen = World.Hidden("Reward");
			gs.goLevel = Enumerable.Range(0, 5).Select(i => Obj("Level" + i, gs.goGame.transform)).ToArray();
			gs.goPauseMenu = Obj("PauseMenu"); gs.goResultsMenu = results;
			lb = gs.goLevelSelect.AddComponent<LevelButtons>();
			lb.tmBestScore = Enumerable.Range(0, 5).Select(i => World.Text("Best" + i, gs.goLevelSelect.transform)).ToArray();

			ws = World.Add<Waves_SHOOTER>("Waves");
			ws.CurrentWave = new Wave { iEnemyAmount = new int[5] };
			ws.LevelWaves_1 = Level(enemies); ws.LevelWaves_2 = Level(enemies); ws.LevelWaves_3 = Level(enemies); ws.LevelWaves_4 = Level(enemies);
			ws.goEnemy = new[] { null, Enemy(1), Enemy(2), Enemy(3), Enemy(4) };
			ws.goLanes = new[] { Obj("Lane", null, -8f, 0f) };
			ws.tmWaveNumber = World.Text("WaveNumber");
			World.Add<DisplayLevel_SHOOTER>("DisplayLevel").tmLevel = World.Text("Level");
			Obj("EnemyCatcher", null, 7f).AddComponent<BoxCollider>().isTrigger = true;
			GameObject.Find("EnemyCatcher").GetComponent<BoxCollider>().size = new Vector3(2f, 20f, 1f);

			acs = World.Add<AbilityController_SHOOTER>("Abilities"); acs.bChargeShot = true;
			SHOOTER_Mechanic sm = World.Add<SHOOTER_Mechanic>("Mechanic");
			GameObject mouse = Obj("MousePosition");
			BoxCollider mc = mouse.AddComponent<BoxCollider>(); mc.isTrigger = true; mc.size = new Vector3(0.2f, 0.2f, 1f);
			mouse.AddComponent<Rigidbody>().isKinematic = true;
			sm.trMousePosition = mouse.transform; sm.trShotSpawnPos = Obj("ShotSpawn", null, 0f, -9f).transform;
			sm.goShot = Shot(); sm.goLandMine = LandMine();
			GameObject bar = Obj("AbilityBar", null, 0f, -8f);
			BoxCollider bc = bar.AddComponent<BoxCollider>(); bc.isTrigger = true; bc.size = new Vector3(36f, 3f, 1f);
			sm.trigger = bar.AddComponent<TriggerOnOff>(); sm.trigger.sTriggerName = "MousePosition";
			mouse.AddComponent<MousePosition_SHOOTER>().trigger = sm.trigger;
			ts = World.Add<Tutorial_SHOOTER>("Tutorial");
			icons = new[] { Icon(ShooterAbilityType.NormalShot, 0, 1, PowerIconState.Ready), Icon(ShooterAbilityType.ChargeShot, 1, 1, PowerIconState.NotAvailable),
				Icon(ShooterAbilityType.LandMine, 2, 2, PowerIconState.NotAvailable), Icon(ShooterAbilityType.TimeFreeze, 3, 3, PowerIconState.NotAvailable) };
			sm.piNormalShot = icons[0]; sm.piChargeShot = acs.piChargeShot = ts.piChargeShot = gs.piChargeShot = icons[1];
			sm.piLandMine = acs.piLandMine = icons[2]; sm.piTimeFreeze = acs.piTimeFreeze = icons[3];
			sm.NormalShotButton = icons[0].GetComponent<ButtonUI>(); sm.ChargeButton = icons[1].GetComponent<ButtonUI>();
			sm.LandMineButton = icons[2].GetComponent<ButtonUI>(); sm.TimeFreezeButton = icons[3].GetComponent<ButtonUI>();
			acs.trChargeUI = icons[1].transform; acs.trLandMineUI = icons[2].transform; acs.trTimeFreezeUI = icons[3].transform;
			acs.goLandMine = icons[2].gameObject; acs.goFreezeShot = icons[3].gameObject;
			acs.tmChargeCurrent = sm.tmCharges = World.Text("Charges", icons[1].goCountGroup.transform);
			acs.tmChargeTotal = sm.tmTotalCharges = World.Text("ChargeLimit", icons[1].goCountGroup.transform);
			acs.tmLandMineCurrent = World.Text("Mines", icons[2].goCountGroup.transform); acs.tmLandMineTotal = World.Text("MineLimit", icons[2].goCountGroup.transform);
			acs.tmTimeFreezeCurrent = World.Text("Freezes", icons[3].goCountGroup.transform); acs.tmTimeFreezeTotal = World.Text("FreezeLimit", icons[3].goCountGroup.transform);

			// The buttons come after the mechanic, so the release that presses one is not also taken as a shot.
			ts.goTutorialPage = new[] { World.Hidden("Page0"), World.Hidden("Page1"), World.Hidden("Page2") };
			ts.bOpenWindow = new[] { true, false, true }; ts.iTargetGoal = new[] { 0, 2, 0 };
			ts.nextButton = new[] { Btn("Next0", 0f, 6f, ts.goTutorialPage[0].transform), Btn("Next2", 0f, 6f, ts.goTutorialPage[2].transform) };
			ts.enemyTarget = new[] { -3f, 3f }.Select(x =>
			{
				Enemy_SHOOTER t = Body(Obj("Target", ts.goTutorialPage[1].transform, x, 2f));
				t.Target = true; t.rigidbody.isKinematic = true; t.ES_Type = new EnemyShooter { iHealth = 1, fStunTime = 0.2f, iScoreValue = 1 };
				return t;
			}).ToArray();
			lb.buttons = Enumerable.Range(0, 5).Select(i => Btn("Level" + i, -15f + 6f * i, 6f, gs.goLevelSelect.transform)).ToArray();
			for (int i = 0; i < 5; i++) lb.buttons[i].fPPValue = i;
			lb.goButtons = lb.buttons.Select(x => x.gameObject).ToArray();
			gs.PlayGameButton = play = Btn("Play", 0f, 8f, null);
			gs.ResumeButton = resume = Btn("Resume", -6f, 4f, gs.goPauseMenu.transform);
			gs.RestartButton = restart = Btn("Restart", 0f, 4f, gs.goPauseMenu.transform);
			gs.RetryButton = retry = Btn("Retry", -6f, -4f, results.transform);
			menu = Btn("Menu", 6f, 4f, gs.goPauseMenu.transform);
			gs.LevelSelectionButton = new[] { menu, Btn("Menu", 0f, -6f, results.transform) };
			gs.goPauseMenuButton = Obj("PauseButton");
			gs.PauseMenuButton = pause = Btn2("Pause", 14f, -8f, gs.goPauseMenuButton.transform);
			rc.goNextButton = Obj("NextButton", results.transform);
			gs.NextLevelButton = rc.NextLevelButton = next = Btn2("Next", 6f, -4f, rc.goNextButton.transform);
			rc.NextWindowButton = nextWindow = Btn2("Continue", 0f, -2f, rc.goScore.transform);
			po = gs.goPauseMenu.AddComponent<PauseOptions_SHOOTER>();
			po.musicToggle = Btn("Music", -6f, 0f, gs.goPauseMenu.transform); po.soundToggle = Btn("Sound", 0f, 0f, gs.goPauseMenu.transform);
			po.vibrateToggle = Btn("Vibrate", 6f, 0f, gs.goPauseMenu.transform);
			po.musicToggle.txStateTexture = Tex(); po.soundToggle.txStateTexture = Tex(); po.vibrateToggle.txStateTexture = Tex();
			GameObject spotGo = World.Box("MineSpot", new Vector3(0f, 0f, -1f));
			spot = spotGo.AddComponent<MineSpot>(); spot.button = spotGo.AddComponent<Button3D>(); spot.reDirt = spotGo.GetComponent<Renderer>();
			extra?.Invoke();
		});
		Host.Step();
	}

	static IEnumerable<Enemy_SHOOTER> Enemies() { return UnityEngine.Object.FindObjectsOfType(typeof(Enemy_SHOOTER)).Cast<Enemy_SHOOTER>().Where(e => !e.Target && !e.bDead); }

	// Waits for the next enemy to walk in.
	static Enemy_SHOOTER NewEnemy()
	{
		Enemy_SHOOTER e = null;
		Assert.True(Host.Until(() => (e = Enemies().FirstOrDefault(x => !seen.Contains(x))) != null, 30f));
		seen.Add(e);
		Host.Step();
		return e;
	}

	// A finger rests a few frames on the glass.
	static void Tap(Vector3 world) { Host.Press(Camera.main.WorldToScreenPoint(world)); Host.Frames(3); Host.Release(); }
	static void Tap(Component c) { Tap(c.GetComponent<Collider>().bounds.center); }

	static void StartLevel(int level)
	{
		Tap(lb.buttons[level]);
		Tap(play);
	}

	static void Fresh(bool tutorialShown = true)
	{
		World.Fresh();
		GLOBAL.BOM_ChapterLock = new int[20]; // its static initializer: World.Fresh cannot rerun it on .NET 10
		if (tutorialShown) PlayerPrefs.SetInt("BShowedTutorial_SHOOTER", 1);
	}

	// Taps a little ahead of an enemy, as a player leads a walking target.
	static void Shoot(Enemy_SHOOTER e) { Tap(e.transform.position + new Vector3(0.6f, 0f, 0f)); }

	// Shoots every enemy as it walks in until the results show.
	static void ClearLevel()
	{
		Assert.True(Host.Until(() =>
		{
			Enemy_SHOOTER e = Enemies().FirstOrDefault(x => x.transform.position.x > -7.5f && !seen.Contains(x));
			if (e != null) { seen.Add(e); Shoot(e); }
			return gs.goResultsMenu.activeSelf;
		}, 90f));
	}

	static void NoErrors() { Assert.Equal("", string.Join("\n", Host.Errors)); }

	[Fact]
	public void H1_LevelSelectShowsUnlockedLevelsWithBestScoresAndStartsTheTappedOne()
	{
		Fresh();
		GLOBAL_SHOOTER.SetLevelLock(2, "Unlocked"); GLOBAL_SHOOTER.SetBestScore(1, 7500);
		using (new Server())
		{
			Scene();
			Assert.True(lb.goButtons[1].activeSelf && lb.goButtons[2].activeSelf);
			Assert.False(lb.goButtons[3].activeSelf || lb.goButtons[4].activeSelf);
			Assert.Equal("Best: 7500", lb.tmBestScore[1].text);

			Tap(lb.buttons[2]);

			Assert.False(gs.goLevelSelect.activeSelf);
			Assert.True(gs.goGame.activeSelf && gs.goLevel[2].activeSelf && play.gameObject.activeSelf);
			Assert.False(gs.goLevel[1].activeSelf);
			Host.Step();
			Assert.Equal("2", GameObject.Find("Level").GetComponent<TextMesh>().text);
			Assert.Equal("10", gs.tmHealth.text);
			Assert.True(icons[2].gameObject.activeSelf);
			Assert.False(icons[3].gameObject.activeSelf);
			NoErrors();
		}
	}

	[Fact]
	public void H2_EnemiesWalkIntoTheCatcherAndTheLevelIsWonAfterFiveWaves()
	{
		Fresh();
		using (new Server())
		{
			Scene();
			StartLevel(1);
			Assert.Equal("WAVE : 1 / 5", ws.tmWaveNumber.text);
			Enemy_SHOOTER e = NewEnemy();
			Assert.True(Host.Until(() => e == null));
			Assert.Equal("9", gs.tmHealth.text);
			Assert.True(Host.Until(() => gs.goResultsMenu.activeSelf, 60f));
			Assert.True(rc.goScore.activeSelf);
			Assert.False(rc.goLose.activeSelf);
			Assert.Equal("5", gs.tmHealth.text);
			Assert.Equal("2500", sc.tmTotalScore.text);
			NoErrors();
		}
	}

	[Fact]
	public void H2_LosingTheLastHealthShowsTheLoseWindow()
	{
		Fresh();
		using (new Server())
		{
			Scene(health: 2);
			StartLevel(1);
			Assert.True(Host.Until(() => gs.goResultsMenu.activeSelf, 30f));
			Assert.True(rc.goLose.activeSelf);
			Assert.False(rc.goScore.activeSelf);
			Assert.Equal("0", gs.tmHealth.text);
			Assert.Equal("", GLOBAL_SHOOTER.GetBestScore(1));
			NoErrors();
		}
	}

	[Fact]
	public void H3_NormalChargeFreezeAndLandMineAbilities()
	{
		Fresh();
		GLOBAL_SHOOTER.SetLevelLock(3, "Unlocked");
		using (new Server())
		{
			Scene(enemies: 10);
			StartLevel(3);
			Enemy_SHOOTER a = NewEnemy();
			Shoot(a);
			Assert.True(Host.Until(() => a == null, 2f));
			Assert.Equal("500", gs.tmScore.text);
			Host.Seconds(0.5f); // level 3 fires three shots, the last one puts the normal shot back

			Tap(icons[1]);
			Enemy_SHOOTER b = NewEnemy();
			Shoot(b);
			Assert.True(Host.Until(() => b == null, 2f));
			Assert.True(GameObject.Find("Explosion(Clone)") != null);
			Assert.Equal("1000", gs.tmScore.text);

			Tap(icons[3]);
			Enemy_SHOOTER c = NewEnemy();
			Tap(new Vector3(-3f, 0f, 0f));
			Assert.True(Host.Until(() => c.fSpeed < 4f, 2f));
			Host.Step();
			Assert.Equal(4f / 3f, c.rigidbody.velocity.x, 3);

			Tap(icons[2]);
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
		using (new Server())
		{
			Scene(drop: 0);
			StartLevel(1);
			Assert.Equal("1", acs.tmChargeCurrent.text);
			Shoot(NewEnemy());
			Assert.True(Host.Until(() => GameObject.Find("ChargePopUp(Clone)") != null, 2f));
			Assert.True(Host.Until(() => GameObject.Find("ChargePopUp(Clone)") == null, 2f));
			Assert.Equal("2", acs.tmChargeCurrent.text);
			NoErrors();
		}
	}

	[Fact]
	public void H5_FirstRunTutorialShowsItsPagesCountsTargetsThenPlays()
	{
		Fresh(false);
		using (new Server())
		{
			Scene();
			StartLevel(1);
			Assert.True(ts.goTutorialPage[0].activeSelf);
			Tap(ts.nextButton[0]);
			Assert.True(ts.goTutorialPage[1].activeSelf);
			Tap(icons[1]);
			Tap(ts.enemyTarget[0]);
			Assert.True(Host.Until(() => ts.enemyTarget[0] == null, 2f));
			Host.Seconds(0.5f);
			Tap(icons[1]);
			Tap(ts.enemyTarget[1]);
			Assert.True(Host.Until(() => ts.enemyTarget[1] == null, 2f));
			Assert.True(Host.Until(() => ts.goTutorialPage[2].activeSelf, 3f));
			Tap(ts.nextButton[1]);
			Assert.False(ts.goTutorialPage[2].activeSelf);
			Assert.Equal(1, PlayerPrefs.GetInt("BShowedTutorial_SHOOTER"));
			Assert.True(ws.tmWaveNumber.gameObject.activeSelf);
			Assert.Equal("WAVE : 1 / 5", ws.tmWaveNumber.text);
			NewEnemy();
			NoErrors();
		}
	}

	[Fact]
	public void H6_PauseStopsTheLaneResumeGoesOnRestartAndRetryStartOver()
	{
		Fresh();
		using (new Server())
		{
			Scene(health: 2);
			StartLevel(1);
			Enemy_SHOOTER e = NewEnemy();
			Tap(pause);
			Assert.True(gs.goPauseMenu.activeSelf);
			float x = e.transform.position.x;
			Host.Seconds(1f);
			Assert.Equal(x, e.transform.position.x);
			Tap(resume);
			Assert.False(gs.goPauseMenu.activeSelf);
			Assert.True(Host.Until(() => e == null));
			Assert.Equal("1", gs.tmHealth.text);

			e = NewEnemy();
			Tap(pause);
			Tap(restart);
			Assert.True(e == null && play.gameObject.activeSelf);
			Assert.Equal("2", gs.tmHealth.text);
			Tap(play);
			Assert.True(Host.Until(() => rc.goLose.activeSelf, 30f));
			Tap(retry);
			Assert.False(gs.goResultsMenu.activeSelf);
			Assert.Equal("2", gs.tmHealth.text);
			Tap(play);
			NewEnemy();
			NoErrors();
		}
	}

	static int Sounds() { return UnityEngine.Object.FindObjectsOfType(typeof(PlaySound)).Count(p => ((PlaySound)p).AS.isPlaying); }

	[Fact]
	public void H7_PauseMenuTogglesSilenceMusicAndSounds()
	{
		Fresh();
		GLOBAL.BSoundOn = true; GLOBAL_OPTIONS.BMusicOn = true; GLOBAL_OPTIONS.BSoundOn = true;
		using (new Server())
		{
			Scene();
			StartLevel(1);
			Assert.True(pm.AS.isPlaying);
			Tap(pause);
			Assert.False(pm.AS.isPlaying);
			Tap(po.musicToggle);
			Tap(po.soundToggle);
			Assert.Same(po.musicToggle.txStateTexture[1], po.musicToggle.renderer.material.mainTexture);
			Assert.Same(po.soundToggle.txStateTexture[1], po.soundToggle.renderer.material.mainTexture);
			Tap(resume);
			Assert.False(pm.AS.isPlaying);
			Shoot(NewEnemy());
			Assert.Equal(0, Sounds());
			NoErrors();
		}
	}
}

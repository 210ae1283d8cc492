/*
 * Drives the app's settings, audio, tutorial, layout, effect and test-script components the way a
 * user would, then checks what they show, save and play. Each test resets the world with
 * World.Fresh and wires its objects inside a Host.Build callback. It then taps or presses through
 * Host, or lets frames and simulated seconds pass, before asserting on textures, active flags,
 * PlayerPrefs, audio sources and transforms. Tex, Playing and Gone read that state back.
 * Controller adds the SoundController that G1 and G3 play their sounds through.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// G1-G5, G7-G9: settings, audio, tutorials, layout and the small widgets, driven as the user drives them (G6: ButtonTests).
public class WidgetsTests
{
	/// <summary>
	/// Widgets show their state by swapping a renderer's main texture, so textures are compared by
	/// name. A renderer with no texture yields null instead of throwing.
	/// </summary>
	static string Tex(GameObject go) { Texture t = go.renderer.material.mainTexture; return t == null ? null : t.name; }
	/// <summary>
	/// Searches the whole scene and keeps every PlaySound whose AudioSource is playing at that
	/// moment. An instance that still exists but is silent, muted or finished is left out.
	/// </summary>
	static PlaySound[] Playing() { return Object.FindObjectsOfType(typeof(PlaySound)).Cast<PlaySound>().Where(p => p.AS.isPlaying).ToArray(); }
	/// <summary>
	/// Relies on UnityEngine.Object's overloaded equality: a destroyed component compares equal to
	/// null even though the C# reference still exists.
	/// </summary>
	static bool Gone(Component c) { return c == null; }

	// The scene's sound player: a PlaySound prefab, and "Explosion" (and "Explosoin", a name with no sound) allowed once at a time.
	static void Controller()
	{
		SoundController sc = World.Add<SoundController>("SoundController");
		// Every played sound is an instance of this prefab. Its PlaySound owns its own
		// AudioSource, and these instances are what Playing finds.
		sc.goSound = Host.MakePrefab(() => { PlaySound ps = new GameObject("Sound").AddComponent<PlaySound>(); ps.AS = ps.gameObject.AddComponent<AudioSource>(); return ps.gameObject; });
		foreach (string name in new[] { "Explosion", "Explosoin" })
		{
			// Both names get a limit of 1 and are added in this order, so G3 reads the count for
			// "Explosoin" at limit[1].
			SoundLimit sl = Host.Serialized<SoundLimit>(); sl.name = name; sl.limit = 1;
			sc.limit.Add(sl);
		}
	}

	[Fact]
	public void G1_SettingsBarShowsItsIconsAndItsSoundOffMutesTheGames()
	{
		World.Fresh();
		SettingsBar sb = null; GameObject icon = null, on = null, off = null;
		// The settings icon is itself a message-sending Button3D, so tapping it reaches
		// SettingsBar, which shows or hides the bar that starts hidden.
		Host.Build(() =>
		{
			World.Camera(); World.Add<E>("E"); Controller();
			icon = World.Box("Settings", new Vector3(0f, 6f, 0f));
			icon.AddComponent<Button3D>().bSendMessage = true;
			sb = icon.AddComponent<SettingsBar>();
			sb.goSettingsBar = World.Hidden("Bar");
			on = World.Box("SoundOn", new Vector3(0f, 0f, 0f), sb.goSettingsBar.transform);
			off = World.Box("SoundOff", new Vector3(0f, -4f, 0f), sb.goSettingsBar.transform);
			sb.reSoundOn = on.renderer; sb.reSoundOff = off.renderer;
			foreach (GameObject b in new[] { on, off })
			{
				b.AddComponent<Button3D>().bSendMessage = true;
				SoundToggle st = b.AddComponent<SoundToggle>();
				// Both toggles report to the same bar. bSound is true only on the on button, so
				// one button turns sound on and the other turns it off.
				st.SettingsBar = sb; st.bSound = b == on;
			}
		});
		Host.Step();
		Host.Tap(icon);
		Assert.True(sb.goSettingsBar.activeSelf);
		// A texture name ends in _1 for the highlighted choice and in _0 for the other, as the
		// asserts after each toggle tap show.
		Assert.Equal("Sound_on_1", Tex(on));
		SoundController.SC.Play("Explosion");
		// Sound is on at this point, so one Explosion is heard.
		Assert.Single(Playing());

		Host.Tap(off);
		Assert.Equal("Sound_on_0", Tex(on));
		Assert.Equal("Sound_off_1", Tex(off));
		// Waiting 0.3 s lets the first Explosion finish and free its single slot. That way the
		// empty result below comes from the mute and not from the limit of 1.
		Host.Seconds(0.3f);
		SoundController.SC.Play("Explosion");
		Assert.Empty(Playing());

		Host.Tap(on);
		Assert.Equal("Sound_off_0", Tex(off));
		Host.Tap(icon);
		Assert.False(sb.goSettingsBar.activeSelf);
		// Closing the bar leaves the sound-on choice saved as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
		// Sound turned off stays off when the next scene's settings bar starts.
		Host.Tap(icon); Host.Tap(off);
		// The copy's SettingsBar starts on the next Step and must read the saved 0 rather than
		// write back a default.
		Object.Instantiate(icon, Vector3.zero, Quaternion.identity); Host.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("SOUND"));
	}

	[Fact]
	public void G2_PauseOptionsToggleSaveAndShowMusicSoundAndVibration()
	{
		World.Fresh();
		Button3D[] b = new Button3D[3];
		// Tex tells the states apart by these names: index 0 is shown when a toggle is on, index 1
		// when it is off.
		Texture on = new Texture2D(1, 1) { name = "on" }, off = new Texture2D(1, 1) { name = "off" };
		PlayMusic pm = null;
		Host.Build(() =>
		{
			World.Camera(); World.Add<E>("E");
			// The buttons sit 4 units apart, at y 4, 0 and -4, so each tap hits exactly one of
			// them.
			for (int i = 0; i < 3; i++) { b[i] = World.Button("Toggle" + i, new Vector3(0f, 4f - 4f * i, 0f)); b[i].txStateTexture = new[] { on, off }; }
			PauseOptions po = World.Add<PauseOptions>("PauseOptions");
			po.musicToggle = b[0]; po.soundToggle = b[1]; po.vibrateToggle = b[2];
			pm = World.Add<PlayMusic>("Music"); pm.AS = pm.gameObject.AddComponent<AudioSource>(); pm.AS.loop = true;
		});
		Host.Step();
		pm.Play("Freeport_loop");
		// Nothing is saved yet, so all three toggles start off.
		Assert.Equal(new[] { "off", "off", "off" }, b.Select(x => Tex(x.gameObject)));

		foreach (Button3D t in b) Host.Tap(t.gameObject);
		Assert.Equal(new[] { "on", "on", "on" }, b.Select(x => Tex(x.gameObject)));
		Assert.True(pm.AS.isPlaying);
		// Tapping any toggle also records DefaultChanged as 1, alongside the three settings.
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "MUSIC", "SOUND", "VIBRATE", "DefaultChanged" }.Select(k => PlayerPrefs.GetInt(k)));

		// A second tap on the music toggle stops the looping track and saves 0.
		Host.Tap(b[0].gameObject);
		Assert.False(pm.AS.isPlaying);
		Assert.Equal("off", Tex(b[0].gameObject));
		Assert.Equal(0, PlayerPrefs.GetInt("MUSIC"));
	}

	[Fact]
	public void G3_SoundsPlayFromResourcesWithinTheirLimit_MutedOnesFreeTheirSlot_MusicPlaysOnce()
	{
		World.Fresh();
		Music m = null; Sound s = null;
		AudioClip clip = new AudioClip();
		Host.Build(() =>
		{
			Controller();
			m = World.Add<Music>("Music"); m.AS = m.gameObject.AddComponent<AudioSource>(); m.AS.loop = true;
			s = World.Add<Sound>("Sound"); s.AS = s.gameObject.AddComponent<AudioSource>(); s.ASMusic = s.gameObject.AddComponent<AudioSource>();
		});
		// A fresh install has sound off: the limited sound is not heard, and its slot is freed when it dies.
		SoundController.SC.Play("Explosion");
		Host.Frames(2);
		// Sound is switched on through the global flag directly, since no settings widget exists
		// in this scene.
		GLOBAL_OPTIONS.BSoundOn = true;
		// A name with no sound dies on its first frame and frees its slot.
		SoundController.SC.Play("Explosoin");
		Host.Frames(2);
		Assert.Empty(Object.FindObjectsOfType(typeof(PlaySound)));
		// limit[1] is the "Explosoin" entry that Controller adds second. A count of 0 shows its
		// dead instance gave its slot back.
		Assert.Equal(0, SoundController.SC.limit[1].inscene);
		// This makes two requests for a sound limited to 1. Only one instance ends up playing, and
		// its clip is loaded by name.
		SoundController.SC.Play("Explosion");
		SoundController.SC.PlayOptions("Explosion", 0.5f, 2f);
		PlaySound p = Assert.Single(Playing());
		Assert.Equal("Explosion", p.AS.clip.name);
		Host.Seconds(0.3f);
		// After 0.3 s the instance has destroyed itself. The next PlayOptions therefore gets the
		// free slot and plays at the requested pitch of 2.
		Assert.True(Gone(p));
		SoundController.SC.PlayOptions("Explosion", 0.5f, 2f);
		Assert.Equal(2f, Assert.Single(Playing()).AS.pitch);

		// Music is still off, so Play leaves the source silent. Resume, called after music is
		// enabled, starts the clip named here.
		m.Play("Freeport_loop");
		Assert.False(m.AS.isPlaying);
		GLOBAL_OPTIONS.BMusicOn = true;
		m.Resume();
		Assert.Equal("Freeport_loop", m.AS.clip.name);
		Host.Seconds(0.5f);
		// Playing the same clip again while it runs keeps its position: after 0.5 s its time is
		// past 0.4 instead of back at 0.
		m.Play("Freeport_loop");
		Assert.True(m.AS.isPlaying && m.AS.time > 0.4f);
		m.Pause();
		Assert.False(m.AS.isPlaying);
		// Stop goes further than Pause: it also clears the source's clip.
		m.Stop();
		Assert.Null(m.AS.clip);

		// Sound keeps effects and music on separate sources. PauseMusic pauses only ASMusic and
		// keeps its clip, while the one-second effect on AS plays on.
		s.PlayMusic(clip); s.Play(new AudioClip { length = 1f });
		s.PauseMusic();
		Assert.True(s.AS.isPlaying);
		Assert.False(s.ASMusic.isPlaying);
		Assert.Same(clip, s.ASMusic.clip);
	}

	[Fact]
	public void G4_TutorialOnceThenPlay_ManagerPages_PagesByNumber_TapToContinue()
	{
		World.Fresh();
		GameStates gs = null; Tutorial t = null; TutorialManager tm = null; TutorialPages tp = null;
		Button3D play = null, next = null, tmNext = null;
		GameObject tap = null, goPlay = null;
		Host.Build(() =>
		{
			World.Camera(); World.Add<E>("E");
			World.Add<BundleLoader>("Bundle").enabled = false;
			Windows w = World.Add<Windows>("Windows");
			w.goStates = new[] { World.Hidden("StartGame"), goPlay = World.Hidden("Play") };
			w.goWindows = new[] { World.Hidden("PlayGameButton") };
			// sGameName prefixes the PlayerPrefs key that records the tutorial; the key is read
			// back as "RescuerbShowedTutorial".
			gs = World.Add<GameStates>("GameStates"); gs.sGameName = "Rescuer";
			gs.PlayGameButton = play = World.Button("PlayButton", new Vector3(0f, 8f, 0f));
			t = World.Add<Tutorial>("Tutorial");
			t.goTutorialPage = new[] { World.Hidden("Page0"), World.Hidden("Page1") };
			t.nextButton = new[] { next = World.Button("Next", new Vector3(0f, 4f, 0f), t.goTutorialPage[0].transform) };
			// The first condition keeps its defaults and the second is type 1 with goal 2. The
			// page closes fBufferTimeAfterConditionsMet, 0.5 s, after the conditions are met.
			t.myConditions = new[] { new ConditionType(), new ConditionType { condition_Type = 1, condition_Goal = 2 } };
			t.fBufferTimeAfterConditionsMet = 0.5f;
			tm = World.Add<TutorialManager>("TutorialManager");
			tm.goTutorial = new[] { World.Object("Tip0", Vector3.zero), World.Hidden("Tip1") };
			tm.iTotalPages = 2;
			tm.NextButton = new[] { tmNext = World.Button("TipNext", new Vector3(0f, 0f, 0f)) };
			tp = World.Add<TutorialPages>("TutorialPages");
			tp.goTut1 = World.Object("Tut1", Vector3.zero); tp.goTut2 = World.Hidden("Tut2"); tp.goTut3 = World.Hidden("Tut3");
			tap = World.Hidden("TapToContinue");
			tap.AddComponent<TapToContinue>();
		});
		int ended = 0;
		// OnTutorialEndEvent is static. The counter checks that it fires once when the manager's
		// last page closes.
		TutorialManager.OnTutorialEndEvent += () => ended++;
		Host.Step();

		// With no tutorial recorded, the first Play tap opens tutorial page 0 instead of the game.
		Host.Tap(play.gameObject);
		Assert.True(t.goTutorialPage[0].activeSelf);
		Host.Tap(next.gameObject);
		Assert.True(t.goTutorialPage[1].activeSelf);
		// After these calls the last page stays up through the 0.5 s buffer. It is still shown at
		// 0.3 s, hidden by 0.6 s, and the tutorial is then recorded as shown.
		t.ConditionMet(2); t.ConditionMet(1); t.ConditionMet(1);
		Host.Seconds(0.3f);
		Assert.True(t.goTutorialPage[1].activeSelf);
		Host.Seconds(0.3f);
		Assert.False(t.goTutorialPage[1].activeSelf);
		Assert.Equal("true", PlayerPrefs.GetString("RescuerbShowedTutorial"));
		// Now that the tutorial is recorded, Play goes straight to the Play state.
		Host.Tap(play.gameObject);
		Assert.True(goPlay.activeSelf);
		Assert.False(t.goTutorialPage[0].activeSelf);

		// Tip0 starts visible. Each Next hides the current page and shows the next one, and after
		// the last page all of them are hidden.
		Host.Tap(tmNext.gameObject);
		Assert.Equal(new[] { false, true }, tm.goTutorial.Select(g => g.activeSelf));
		Host.Tap(tmNext.gameObject);
		Assert.Equal(new[] { false, false }, tm.goTutorial.Select(g => g.activeSelf));
		Assert.Equal(1, ended);
		// A further tap after the end starts over at the first page.
		Host.Tap(tmNext.gameObject);
		Assert.True(tm.goTutorial[0].activeSelf);

		// ShowTutorial counts from 1: page 2 shows goTut2 and hides the other two.
		tp.SendMessage("ShowTutorial", 2);
		Assert.Equal(new[] { false, true, false }, new[] { tp.goTut1, tp.goTut2, tp.goTut3 }.Select(g => g.activeSelf));

		// Turning input off disables the buttons. A press made before TapToContinue became active
		// must not dismiss it on release. Only a full tap afterwards does, and that tap turns
		// input back on.
		E.e.InputToggle(false);
		Assert.False(play.bInput);
		Host.Press(new Vector3(10f, 10f, 0f));
		tap.SetActive(true);
		Host.Release();
		Assert.True(tap.activeSelf);
		Host.Tap(new Vector3(10f, 10f, 0f));
		Assert.False(tap.activeSelf);
		Assert.True(play.bInput);
	}

	[Fact]
	public void G5_CamerasKeepTheirAspect_ObjectsFollowTheScreenOrientation()
	{
		World.Fresh();
		Camera landscape = null, portrait = null;
		GameObject turn = null;
		Host.Build(() =>
		{
			// The tagged main camera keeps a 16:9 landscape ratio. The untagged one keeps a
			// portrait ratio through ChangeAspectRatio.
			landscape = World.Camera(); landscape.gameObject.AddComponent<AspectRatio>().bLandscape = true;
			portrait = World.Camera("Untagged"); portrait.gameObject.AddComponent<ChangeAspectRatio>();
			World.Add<SwitchOrientation>("SwitchOrientation");
			OrientationSetActive osa = World.Add<OrientationSetActive>("TurnDevice");
			osa.go = turn = World.Hidden("TurnDeviceWindow");
			osa.bPortraitOn = true; osa.bLandscapeLeftOff = true;
		});
		// 640 x 1136 against 16:9 landscape: letterboxed; against 9:16: nearly the full width.
		Assert.Equal(0.3174f, landscape.rect.height, 3);
		// Worked case: 640 wide at 16:9 needs 360 high, and 360/1136 ≈ 0.317 of the screen.
		// Centred, that gives y = (1 − 0.3174)/2 ≈ 0.3413.
		Assert.Equal(0.3413f, landscape.rect.y, 3);
		// At 9:16 the full 1136 height needs 1136 × 9/16 = 639 wide, and 639/640 ≈ 0.9984.
		Assert.Equal(0.9984f, portrait.rect.width, 3);

		Host.Step();
		// The screen starts in portrait, so the window enabled for portrait shows. Turning to
		// LandscapeLeft, which is set to hide it, hides it and updates SwitchOrientation's current
		// type.
		Assert.True(turn.activeSelf);
		Host.SetOrientation(ScreenOrientation.LandscapeLeft);
		Host.Step();
		Assert.False(turn.activeSelf);
		Assert.Equal(OrientationType.LandscapeLeft, SwitchOrientation.SO.CurrentType);
		// A phone taller than 9:16 (720 x 1600): letterboxed, full width.
		Host.SetScreen(720, 1600);
		Host.Build(() => portrait = World.Camera("Untagged").gameObject.AddComponent<ChangeAspectRatio>().camera);
		// 720 wide at 9:16 needs 1280 high, which is 1280/1600 = 0.8 of the height, centred at y
		// 0.1. Comparing the rounded Rect.ToString output avoids exact float equality.
		Assert.Equal(new Rect(0f, 0.1f, 1f, 0.8f).ToString(), portrait.rect.ToString());
	}

	[Fact]
	public void G7_EffectsShakeFadeGrowCycleSpawnAndDie()
	{
		World.Fresh();
		CameraShake cs = null; ScoreGrow sg = null; LoadingSpheres ls = null; LoadingBar lb = null; SpawnObject so = null;
		ParticlesFade pf = null; Component[] die = null;
		Host.Build(() =>
		{
			cs = World.Camera().gameObject.AddComponent<CameraShake>();
			sg = World.Text("Score").gameObject.AddComponent<ScoreGrow>();
			sg.reFlash = World.Box("Flash", Vector3.zero).renderer;
			// A linear 0→1 curve toward scale 2, so the score text has grown past 1.3 by 0.5 s.
			sg.v3EndScale = new Vector3(2f, 2f, 2f); sg.acScale = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
			// With two spheres and 0.5 s, the first sphere is active at start and the second after
			// 0.5 s.
			ls = World.Add<LoadingSpheres>("Spheres"); ls.fMoveTime = 0.5f;
			ls.spheres = new[] { World.Object("S0", Vector3.zero), World.Object("S1", Vector3.zero) };
			// With an offset of 1, the bar's main texture offset passes 0.4 after 0.5 s.
			lb = World.Box("Bar", Vector3.zero).AddComponent<LoadingBar>(); lb.offset = 1f;
			so = World.Add<SpawnObject>("Spawner"); so.bAttachToParent = true;
			so.goSpawnObject = Host.MakePrefab(() => World.Text("PopUp").gameObject);
			ParticleSystem ps = World.Add<ParticleSystem>("Fade"); ps.duration = 0.5f;
			// The particles last 0.5 s and fading by emission starts at 0.2 s. By 0.5 s the
			// emission rate is below 10, and by 1.5 s the fading object is destroyed.
			pf = ps.gameObject.AddComponent<ParticlesFade>(); pf.psParticles = ps; pf.bFadeByEmission = true; pf.fFadeStartTime = 0.2f;
			// The first two die on a "Die" message within one frame. The other three wait 0.5 s,
			// set through fDieTime or the particle duration.
			die = new Component[] { World.Add<DieAfterAnimation>("A"), World.Add<ScorePopUp>("P"), World.Add<DieAfterBirth>("B"),
				World.Add<ParticlesAutoDestruct>("D"), World.Add<ParticleSystem>("E").gameObject.AddComponent<ParticleAutoDestroy>() };
			((DieAfterBirth)die[2]).fDieTime = 0.5f; ((ParticlesAutoDestruct)die[3]).fDieTime = 0.5f;
			die[4].particleSystem.duration = 0.5f;
		});
		Host.Step();
		Assert.Equal(new[] { true, false }, ls.spheres.Select(g => g.activeSelf));
		// Shake moves the camera away from v3InitialPos, and it settles back by 0.5 s. Score shows
		// "+5" and grows the text. SpawnText makes the popup a child of the spawner at the given
		// position because bAttachToParent is set.
		cs.Shake(3); sg.Score(5); so.SpawnText("+5", Vector3.up);
		die[0].SendMessage("Die"); die[1].SendMessage("Die");
		Host.Step();
		Assert.NotEqual(cs.v3InitialPos.x, cs.transform.position.x);
		Assert.Equal("+5", sg.GetComponent<TextMesh>().text);
		TextMesh pop = so.GetComponentsInChildren<TextMesh>().Single();
		Assert.Equal("+5", pop.text);
		Assert.Equal(Vector3.up, pop.transform.position);
		Assert.True(Gone(die[0]) && Gone(die[1]) && !Gone(die[2]));

		Host.Seconds(0.5f);
		Assert.Equal(cs.v3InitialPos, cs.transform.position);
		Assert.True(sg.transform.localScale.x > 1.3f);
		Assert.True(pf.psParticles.emissionRate < 10f);
		Assert.True(lb.renderer.material.GetTextureOffset("_MainTex").x > 0.4f);
		Assert.Equal(new[] { false, true }, ls.spheres.Select(g => g.activeSelf));
		Assert.True(die.Skip(2).All(Gone));

		Host.Seconds(1f);
		Assert.True(Gone(pf));
		// By 1.5 s the score effect has ended: the text and flash are hidden and the scale is back
		// to 1.
		Assert.False(sg.renderer.enabled || sg.reFlash.enabled);
		Assert.Equal(Vector3.one, sg.transform.localScale);
	}

	[Fact]
	public void G7_SceneSetUpLayersTexturesCamerasAndDebugObjects()
	{
		World.Fresh();
		Texture tx = new Texture2D(1, 1);
		MeshRenderer lost = null, kept = null;
		GameObject editor = null, device = null, debug = null, ui = null;
		Camera show = null;
		GLOBAL.CurrentQuest = new Quests { completed = "1" };
		Host.Build(() =>
		{
			lost = World.Box("Lost", Vector3.zero).GetComponent<MeshRenderer>();
			// lost starts with no texture and gets tx from TextureRefresh. kept has tx from the
			// start, with TextureFix in the scene. Both must still hold tx after the app is
			// paused.
			TextureRefresh tr = World.Add<TextureRefresh>("Refresh"); tr.reRenderer = lost; tr.txTexture = tx;
			kept = World.Box("Kept", Vector3.zero).GetComponent<MeshRenderer>(); kept.material.mainTexture = tx;
			World.Add<TextureFix>("Fix");
			SortingLayer sl = World.Box("Sorted", Vector3.zero).AddComponent<SortingLayer>(); sl.iSortingOrder = 3;
			// The group starts at z 1 and ends at -2, so iLayer sets z to its negative rather than
			// shifting it.
			TextureLayer tl = World.Add<TextureLayer>("Layer"); tl.iLayer = 2f; tl.trTextureGroup = World.Object("Group", Vector3.one).transform;
			EditorCameraSwitch ecs = World.Add<EditorCameraSwitch>("Cameras");
			// The editor camera object starts active and the device one hidden. After the first
			// Step the device one is on and the editor one off.
			ecs.cEditorCamera = editor = World.Object("Editor", Vector3.zero); ecs.cDeviceCamera = device = World.Hidden("Device");
			World.Add<ShowObjectDebug>("Debug").goDebugObject = debug = World.Object("DebugPanel", Vector3.zero);
			// Everything ShowAndTell controls starts off. The checks after Step therefore show
			// that it turned on the camera, its listener and the UI object.
			show = World.Camera("Untagged"); show.enabled = false;
			show.gameObject.AddComponent<AudioListener>().enabled = false;
			ShowAndTell st = show.gameObject.AddComponent<ShowAndTell>();
			st.UICamera = World.Camera("Untagged"); st.UICamera.enabled = false;
			st.goUICamera = ui = World.Hidden("UI");
		});
		Host.Step();
		Assert.Equal(3, GameObject.Find("Sorted").renderer.sortingOrder);
		Assert.Equal(-2f, GameObject.Find("Group").transform.position.z);
		Assert.True(device.activeSelf && !editor.activeSelf);
		// The debug panel starts active and is hidden after the first Step.
		Assert.False(debug.activeSelf);
		Assert.True(show.enabled && ui.activeSelf && show.GetComponent<AudioListener>().enabled);

		Host.ApplicationPause(true);
		Assert.Same(tx, lost.material.mainTexture);
		Assert.Same(tx, kept.material.mainTexture);
	}

	[Fact]
	public void G8_PasteButtonTakesTheClipboard_CopyButtonPutsItBack()
	{
		World.Fresh();
		Button3D copy = null, paste = null;
		Host.Build(() =>
		{
			World.Camera();
			CopyPaste cp = World.Add<CopyPaste>("CopyPaste");
			cp.CopyButton = copy = World.Button("Copy", new Vector3(0f, 4f, 0f));
			cp.PasteButton = paste = World.Button("Paste", new Vector3(0f, -4f, 0f));
		});
		// Paste copies the clipboard into the static copyPasteInfo, and each tap overwrites it.
		Host.Clipboard = "QUEST-41";
		Host.Tap(paste.gameObject);
		Assert.Equal("QUEST-41", CopyPaste.copyPasteInfo);
		Host.Clipboard = "QUEST-42";
		Host.Tap(paste.gameObject);
		Assert.Equal("QUEST-42", CopyPaste.copyPasteInfo);
		// The clipboard is cleared first, so the value read below must come from the copy tap.
		Host.Clipboard = "";
		Host.Tap(copy.gameObject);
		Assert.Equal("QUEST-42", Host.Clipboard);
	}

	[Fact]
	public void G9_TestScriptsMoveRotateColourCutAndWrap()
	{
		World.Fresh();
		LerpTest lt = null; RotateObject ro = null; buttonTest bt = null; LifeBar life = null; TextMesh tm = null;
		Host.Build(() =>
		{
			World.Camera();
			lt = World.Add<LerpTest>("Lerp"); lt.trEndPos = World.Object("End", new Vector3(10f, 0f, 0f)).transform; lt.bGo = true;
			ro = World.Add<RotateObject>("Rotate"); ro.Ax = Axis.Y; ro.fYSpeed = 2f; ro.bYReverse = true; ro.bRotate = true;
			bt = World.Box("Button", Vector3.zero).AddComponent<buttonTest>();
			life = World.Box("Life", new Vector3(0f, 8f, 0f)).AddComponent<LifeBar>();
			tm = World.Text("Wrap"); tm.text = "one two three four five six";
			tm.gameObject.AddComponent<TextWrapTest>().tm = tm;
		});
		// The box is green while pressed, red just after release, and white once a second has
		// passed.
		Host.Press(Host.ScreenPoint(bt.gameObject));
		Assert.Equal(Color.green, bt.renderer.material.color);
		Host.Release();
		Assert.Equal(Color.red, bt.renderer.material.color);
		// A pointer a quarter of the way across the screen sets the life bar's _Cutoff to 0.25.
		Host.MoveMouse(new Vector3(Screen.width / 4f, 0f, 0f));
		Host.Step();
		Assert.Equal(0.25f, life.renderer.material.GetFloat("_Cutoff"), 3);
		// The six words are wrapped two to a line.
		Assert.Equal("one two\nthree four\nfive six", tm.text);

		Host.Seconds(1f);
		Assert.Equal(Color.white, bt.renderer.material.color);
		Assert.Equal(new Vector3(10f, 0f, 0f), lt.transform.position);
		// Once it reaches trEndPos, LerpTest clears bGo.
		Assert.False(lt.bGo);
		// 2 degrees backwards about Y per physics step.
		Assert.Equal(360f - 2f * Time.fixedTime / Time.fixedDeltaTime, ro.transform.eulerAngles.y, 1);
	}
}

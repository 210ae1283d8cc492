/*
 * Builds the tower-defence scene from code and drives it with taps and drags seen by a camera
 * looking straight down. Prefabs registers factories under TD/ names. Balance fills TOOLS_Balance
 * with small known numbers. Build wires the editor (TOOLS_TD), the game (GAME_TD), Road_TD and
 * TowerUI together, then hides their menus, so a test starts in tool mode on level 1 with post0
 * and obstacle0 placed. Each test calls World.Fresh before Build. A relaunch carries only the
 * saved design string across. The gold, health and range figures the tests assert are traced from
 * the Balance table.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// D1-D4: the tower-defence scene, seen from above: level editor (tool mode), play, towers, design save and load.
public class TowerDefenceTests
{
	// The scene as its file builds it: editor, balance, game, tower menu, one tower post and one obstacle.
	class Scene
	{
		/// <summary>
		/// Handles the tests keep after Build; post0 and obstacle0 are the first instances, and
		/// tests check them against null once they are deleted or replaced by a loaded design.
		/// </summary>
		public TOOLS_TD tools; public TOOLS_Balance tb; public GAME_TD game; public TowerUI ui;
		public GameObject post0, obstacle0, menu, saveMenu, pathEnd;
		public Button3D menuButton, plus, delete, work1, work2, play1, save, no, add1, add2, add3, upgrade, craft, selfDestruct;
	}

	/// <summary>
	/// A flat tappable box; by default it sits at y=5, between the camera at y=20 and the posts and
	/// obstacles at y=0.
	/// </summary>
	static GameObject Box(string name, float x, float z, Transform parent = null, float y = 5f)
	{
		GameObject go = World.Object(name, new Vector3(x, y, z), parent);
		go.AddComponent<BoxCollider>().size = new Vector3(1f, 0.2f, 0.8f);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static Button3D Btn(string name, float x, float z, Transform parent = null, float value = 0f)
	{
		Button3D b = Box(name, x, z, parent).AddComponent<Button3D>();
		// fPPValue carries the button's value: -1 and 1 for the arrows, 0 to 3 for the weakness
		// buttons, 1 to 3 for the add-tower buttons.
		b.fPPValue = value;
		return b;
	}

	/// <summary>
	/// Gives a menu button its kind and, for Work and Play, the level it opens.
	/// </summary>
	static T Menu<T>(Button3D b, ToolMenuType type, int level = 0) where T : ToolMenuButton
	{
		T m = b.gameObject.AddComponent<T>();
		m.myButton = b; m.TMT_Current = type; m.LevelNum = level;
		return m;
	}

	static GameObject Trigger(string name, Transform parent)
	{
		GameObject go = World.Object(name, parent.position, parent);
		go.AddComponent<SphereCollider>().isTrigger = true;
		// Layer 2 is Unity's built-in Ignore Raycast layer.
		go.layer = 2;
		return go;
	}

	static void Prefabs()
	{
		Host.RegisterPrefab("TD/Explosion", () =>
		{
			GameObject go = new GameObject("Explosion");
			Explosion ex = go.AddComponent<Explosion>();
			ex.trigger = Trigger("Blast", go.transform).AddComponent<TowerRadius>();
			ex.fLifeTime = 0.5f;
			return go;
		});
		Host.RegisterPrefab("TD/Bullet", () =>
		{
			GameObject go = new GameObject("Bullet");
			go.AddComponent<Bullet>().goExplosion = Resources.Load<GameObject>("TD/Explosion");
			return go;
		});
		// Each foreach iteration has its own tt and kind in C#, so every factory builds its own
		// tower type or enemy kind instead of the last one in the array.
		foreach (TowerType tt in new[] { TowerType.Magic, TowerType.Cannon, TowerType.Archer, TowerType.Melee })
			Host.RegisterPrefab("TD/" + tt, () =>
			{
				GameObject go = new GameObject(tt.ToString());
				go.AddComponent<MeshRenderer>();
				Tower t = go.AddComponent<Tower>();
				t.TT = tt;
				t.RadiusTrigger = Trigger("Radius", go.transform).AddComponent<TowerRadius>();
				t.goBullet = Resources.Load<GameObject>("TD/Bullet");
				t.goExplosion = Resources.Load<GameObject>("TD/Explosion");
				return go;
			});
		foreach (string kind in new[] { "Enemy", "PathMover" })
			Host.RegisterPrefab("TD/" + kind, () =>
			{
				GameObject go = new GameObject(kind);
				go.tag = "Enemy";
				go.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
				go.AddComponent<MeshRenderer>();
				Rigidbody rb = go.AddComponent<Rigidbody>();
				rb.isKinematic = true; rb.useGravity = false;
				go.AddComponent<NavMeshAgent>();
				Enemy e = go.AddComponent<Enemy>();
				// One prefab body serves both kinds: PathMover is flagged bPathObject with
				// EnemyType.None, and Enemies() leaves those out.
				e.ET = kind == "Enemy" ? EnemyType.Skeleton : EnemyType.None;
				e.bPathObject = kind == "PathMover";
				e.HB = World.Object("HealthBar", Vector3.zero, go.transform).AddComponent<HealthBar>();
				e.HB.trHealthBar = World.Object("Bar", Vector3.zero, e.HB.transform).transform;
				return go;
			});
		Host.RegisterPrefab("TD/TowerPost", () =>
		{
			GameObject go = Box("TowerPost", 0f, 0f, null, 0f);
			Button3D b = go.AddComponent<Button3D>();
			b.bSendMessage = true;
			ToolObject to = go.AddComponent<ToolObject>();
			to.myButton = b; to.TT_Current = ToolObjectType.TowerPost;
			to.reSelected = World.Object("Selected", Vector3.zero, go.transform).AddComponent<MeshRenderer>();
			to.reSelected.enabled = false;
			TowerPost tp = go.AddComponent<TowerPost>();
			// Tower slots 1 to 4 are Magic, Cannon, Archer and Melee, so the add buttons with
			// values 1, 2 and 3 place Magic, Cannon and Archer.
			tp.goTower1 = Resources.Load<GameObject>("TD/Magic"); tp.goTower2 = Resources.Load<GameObject>("TD/Cannon");
			tp.goTower3 = Resources.Load<GameObject>("TD/Archer"); tp.goTower4 = Resources.Load<GameObject>("TD/Melee");
			tp.CraftButton = Btn("Craft", 0f, -0.9f, go.transform);
			tp.tmCraftText = World.Text("CraftText", tp.CraftButton.transform);
			// The craft button starts hidden; it shows only on posts offered during crafting.
			tp.CraftButton.gameObject.SetActive(false);
			return go;
		});
		Host.RegisterPrefab("TD/PathObstacle", () =>
		{
			GameObject go = Box("PathObstacle", 0f, 0f, null, 0f);
			ToolObject to = go.AddComponent<ToolObject>();
			to.myButton = go.AddComponent<Button3D>(); to.TT_Current = ToolObjectType.PathObstacle;
			to.reSelected = go.GetComponent<MeshRenderer>();
			return go;
		});
	}

	static TOOLS_Balance Balance(GameObject go)
	{
		TOOLS_Balance tb = go.AddComponent<TOOLS_Balance>();
		// Tower i costs 10+i to build and has ranges 4+i, 6+i, 8+i and 10+i by level. Each of 2
		// waves brings 3 enemies of 20 health worth 5 gold, and each costs the player 1 health.
		// For example, the Archer (i=2) costs 12 and starts with range 6.
		tb.v3Positions = new Vector3[200];
		tb.enemy = Enumerable.Range(0, 5).Select(i => new Enemy_TD { type = i, health = 20, goldValue = 5, damageToPlayer = 1 }).ToArray();
		tb.tower = Enumerable.Range(0, 4).Select(i => new Tower_TD
		{
			fRadius = new[] { 4f + i, 6f + i, 8f + i, 10f + i }, fAttackSpeed = new[] { 0f, 0f, 1f, 1f },
			iAttackPower = new[] { 5, 10, 15, 20 }, iUpgradeCost = new[] { 10 + i, 20, 30, 40 }, DamageType = i
		}).ToArray();
		tb.iNumberOfWaves = new[] { 2, 2, 2, 2, 2 }; tb.iEnemiesPerWave = new[] { 3, 3, 3, 3, 3 };
		tb.iEnemyTypes = new[] { 1, 1, 1, 1, 1 }; tb.iTimeBtwnWaves = new[] { 2, 2, 2, 2, 2 };
		tb.iPlayerHealth = new[] { 5, 5, 5, 5, 5 }; tb.iPlayerGold = new[] { 100, 100, 100, 100, 100 };
		tb.fEnemySpeed = new[] { 2f, 3f }; tb.fShotSpeed = new[] { 0.05f, 0.2f }; tb.fRadius = new[] { 1f };
		tb.iSelfDestructDamage = 20; tb.fCraftRadius = 14f; tb.fCraftDamage = 50f; tb.fCraftMagic = 1f;
		// These match post0 at (2,0,-2) and obstacle0 at (-3,0,5), the positions an unsaved level
		// comes back to.
		tb.v3InitialPositions = new[] { new Vector3(0f, 0f, -9f), new Vector3(0f, 0f, 9f), new Vector3(2f, 0f, -2f), new Vector3(-3f, 0f, 5f) };
		return tb;
	}

	static Scene Build(params Vector3[] extraPosts) { return Build(0, extraPosts); }

	// testApply: the level that the balance's test-apply flag loads at start (0: off).
	static Scene Build(int testApply, Vector3[] extraPosts)
	{
		Scene s = new Scene();
		Prefabs();
		Host.Build(() =>
		{
			Camera cam = World.Camera();
			cam.transform.position = new Vector3(0f, 20f, 0f);
			cam.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
			World.Add<E>("E");
			World.Object("Ground", new Vector3(0f, -1f, 0f)).AddComponent<BoxCollider>().size = new Vector3(30f, 1f, 30f);
			GameObject start = World.Object("PathStart", new Vector3(0f, 0f, -9f));
			s.pathEnd = World.Object("PathEnd", new Vector3(0f, 0f, 9f));

			GameObject goTools = new GameObject("TOOLS");
			s.tools = goTools.AddComponent<TOOLS_TD>();
			TOOLS_TD t = s.tools;
			// fScaleAmount 15 is the step that one tap on Plus turns a selected object.
			t.bToolMode = true; t.iLevel = 1; t.fScaleAmount = 15f;
			t.trPathStart = start.transform; t.trPathEnd = s.pathEnd.transform;
			t.trPathMoversGroup = World.Object("PathMovers", Vector3.zero).transform;
			t.goPathMover = Resources.Load<GameObject>("TD/PathMover");
			t.goTowerPost = Resources.Load<GameObject>("TD/TowerPost");
			t.goPathObstacle = Resources.Load<GameObject>("TD/PathObstacle");
			t.MenuButton = s.menuButton = Btn("MenuButton", -4.5f, 9f);
			t.DeleteButton = s.delete = Btn("Delete", 4.5f, 9f);
			t.goDeleteButton = s.delete.gameObject;
			t.goPlusMinus = World.Object("PlusMinus", Vector3.zero);
			t.PlusButton = s.plus = Btn("Plus", 4.5f, 8f, t.goPlusMinus.transform);
			t.MinusButton = Btn("Minus", 4.5f, 7f, t.goPlusMinus.transform);
			t.goNavigationArrows = World.Object("Arrows", Vector3.zero);
			t.LeftButton = Btn("Left", -4.5f, -9f, t.goNavigationArrows.transform, -1f);
			t.RightButton = Btn("Right", 4.5f, -9f, t.goNavigationArrows.transform, 1f);
			s.menu = t.goMenu = World.Object("Menu", Vector3.zero);
			s.work1 = Btn("Work1", -4f, 6f, s.menu.transform); Menu<ToolMenuButton>(s.work1, ToolMenuType.Work, 1);
			s.work2 = Btn("Work2", -4f, 4f, s.menu.transform); Menu<ToolMenuButton>(s.work2, ToolMenuType.Work, 2);
			s.play1 = Btn("Play1", -4f, 2f, s.menu.transform); Menu<ToolMenuButton>(s.play1, ToolMenuType.Play, 1);
			t.EnemyStatsButton = Btn("EnemyStats", -4f, 0f, s.menu.transform);
			t.TowerStatsButton = Btn("TowerStats", -4f, -2f, s.menu.transform);
			t.LevelStatsButton = Btn("LevelStats", -4f, -4f, s.menu.transform);
			s.saveMenu = t.goSaveMenu = World.Object("SaveMenu", Vector3.zero);
			s.save = Btn("Save", -2f, -6f, s.saveMenu.transform); Menu<ToolMenuButton>(s.save, ToolMenuType.Save);
			s.no = Btn("No", 0f, -6f, s.saveMenu.transform); Menu<ToolMenuButton>(s.no, ToolMenuType.No);
			Menu<ToolMenuButton>(Btn("Cancel", 2f, -6f, s.saveMenu.transform), ToolMenuType.Cancel);
			t.goBackground = World.Object("Background", Vector3.zero);
			GameObject page = World.Object("EnemyPage0", Vector3.zero);
			TypeSelection ts = page.AddComponent<TypeSelection>();
			ts.ET_Current = EnemyType.Skeleton; ts.v3InitialScale = Vector3.one; ts.v3ActiveScale = Vector3.one * 2f;
			ts.Type1Button = Btn("Weak0", -3f, 3f, page.transform, 0f); ts.Type2Button = Btn("Weak1", -1f, 3f, page.transform, 1f);
			ts.Type3Button = Btn("Weak2", 1f, 3f, page.transform, 2f); ts.Type4Button = Btn("Weak3", 3f, 3f, page.transform, 3f);
			ts.SaveStatButton = Btn("SaveStat", 0f, 1f, page.transform);
			ts.goButtons = new[] { ts.Type1Button.gameObject, ts.Type2Button.gameObject, ts.Type3Button.gameObject, ts.Type4Button.gameObject };
			t.goEnemyStats = new[] { page };
			t.goTowerStats = new[] { World.Object("TowerPage0", Vector3.zero) };
			t.goLevelStats = new[] { World.Object("LevelPage0", Vector3.zero), World.Object("LevelPage1", Vector3.zero) };
			t.goGlobalStats = new GameObject[0];
			t.tmSaveLevel = World.Text("SaveLevel"); t.tmLevelNumber = World.Text("LevelNumber");

			// goTowers slot 0 and goPathObstacles slot 0 hold these first instances; the other
			// slots start empty.
			s.post0 = (GameObject)Object.Instantiate(t.goTowerPost, new Vector3(2f, 0f, -2f), Quaternion.identity);
			foreach (Vector3 v in extraPosts) Object.Instantiate(t.goTowerPost, v, Quaternion.identity);
			s.obstacle0 = (GameObject)Object.Instantiate(t.goPathObstacle, new Vector3(-3f, 0f, 5f), Quaternion.identity);
			s.tb = Balance(new GameObject("TOOLS_Balance"));
			s.tb.trPathStart = start.transform; s.tb.trPathEnd = s.pathEnd.transform;
			s.tb.goTowers = new GameObject[] { s.post0, null, null, null, null, null };
			s.tb.goPathObstacles = new GameObject[] { s.obstacle0, null, null };
			// A testApply above 0 turns on the test-apply flag and names the level it loads.
			s.tb.bTestApply = testApply > 0; s.tb.iTestLevelNumber = testApply;

			s.game = World.Add<GAME_TD>("GAME_TD");
			GAME_TD g = s.game;
			g.tmPlayerHealth = World.Text("Health"); g.tmPlayerGold = World.Text("Gold");
			g.tmNextWaveTime = World.Text("NextWave"); g.tmWaveIndex = World.Text("Wave");
			g.trSpawnPos = start.transform;
			g.goEnemyType1 = g.goEnemyType2 = g.goEnemyType3 = g.goEnemyType4 = g.goEnemyType5 = Resources.Load<GameObject>("TD/Enemy");

			Road_TD road = World.Add<Road_TD>("Road");
			road.lr = road.gameObject.AddComponent<LineRenderer>();
			road.trRoadMarkers = World.Object("Markers", Vector3.zero).transform;
			// The marker named i sits at z = 9i - 9, so 0 is at -9, 1 at 0 and 2 at 9. They are
			// made last to first, yet the play test still reads the line's point 2 at z 9 and a
			// total distance of 18.
			for (int i = 2; i >= 0; i--) World.Object("" + i, new Vector3(0f, 0f, 9f * i - 9f), road.trRoadMarkers).AddComponent<MeshRenderer>();

			s.ui = World.Add<TowerUI>("TowerUI");
			TowerUI u = s.ui;
			Transform ut = u.transform;
			u.goTowerGroup = World.Object("TowerGroup", Vector3.zero, ut);
			u.goUpgradeGroup = World.Object("UpgradeGroup", Vector3.zero, ut);
			u.goCloseButton = World.Object("CloseGroup", Vector3.zero, ut);
			u.CloseButton = Btn("Close", 0f, 2f, u.goCloseButton.transform);
			u.AddTower1Button = s.add1 = Btn("AddMagic", -2f, 1f, u.goTowerGroup.transform, 1f);
			u.AddTower2Button = s.add2 = Btn("AddCannon", 0f, 1f, u.goTowerGroup.transform, 2f);
			u.AddTower3Button = s.add3 = Btn("AddArcher", 2f, 1f, u.goTowerGroup.transform, 3f);
			u.tmMagicCost = World.Text("MagicCost", ut); u.tmCannonCost = World.Text("CannonCost", ut); u.tmArcherCost = World.Text("ArcherCost", ut);
			u.UpgradeButton = s.upgrade = Btn("Upgrade", -2f, 1f, u.goUpgradeGroup.transform);
			u.CraftButton = s.craft = Btn("CraftTower", 0f, 1f, u.goUpgradeGroup.transform);
			u.SelfDestructButton = s.selfDestruct = Btn("SelfDestruct", 2f, 1f, u.goUpgradeGroup.transform);
			u.CloseButtonUpgrade = Btn("CloseUpgrade", 0f, 2.5f, u.goUpgradeGroup.transform);
			u.tmUpgradeCost = World.Text("UpgradeCost", ut);

			// Menus, pages and tower panels start hidden, leaving only the menu button and the
			// arrows' parent state for taps to change.
			foreach (GameObject go in new[] { s.delete.gameObject, t.goPlusMinus, t.goNavigationArrows, s.menu, s.saveMenu, t.goBackground, page,
				t.goTowerStats[0], t.goLevelStats[0], t.goLevelStats[1], u.goTowerGroup, u.goUpgradeGroup, u.goCloseButton })
				go.SetActive(false);
		});
		// One step lets the built components start before the test acts.
		Host.Step();
		return s;
	}

	[Fact]
	public void D1_EditLevel_PathMoversWalkAndPostsSelectDragCopyRotateDelete()
	{
		World.Fresh();
		Scene s = Build();
		Host.Seconds(2f);
		Transform movers = s.tools.trPathMoversGroup;
		// Path movers keep spawning in tool mode: 5 to 9 after 2 seconds, and 15 to 25 by the
		// later check, 11 seconds in.
		Assert.InRange(movers.childCount, 5, 9);

		Host.Tap(s.post0);
		Assert.True(s.delete.gameObject.activeSelf);
		Vector3 from = Host.ScreenPoint(s.post0);
		// Dragging a selected post leaves a copy in its old place: goTowers gains a second entry
		// at (2,0,-2) while post0 moves left.
		Host.Drag(from, from + new Vector3(-100f, 0f, 0f), 20);
		Assert.Equal(2, s.tb.goTowers.Count(g => g != null));
		Assert.Equal(new Vector3(2f, 0f, -2f), s.tb.goTowers[1].transform.position);
		Assert.True(s.post0.transform.position.x < 0.5f);

		Host.Tap(s.obstacle0);
		Host.Tap(s.plus.gameObject);
		// One Plus tap turns the selected obstacle by fScaleAmount, 15 degrees.
		Assert.Equal(15f, s.obstacle0.transform.eulerAngles.y, 2);
		Host.Tap(s.post0);
		Host.Tap(s.delete.gameObject);
		// The delete is checked after a step, and the check uses Unity's overloaded ==, which
		// reports a destroyed object as null while the C# reference still exists.
		Host.Step();
		Assert.True(s.post0 == null);

		Host.Seconds(9f);
		Assert.InRange(movers.childCount, 15, 25);
	}

	[Fact]
	public void D4_SaveLevelDesignThenReopenIt()
	{
		World.Fresh();
		Scene s = Build();
		Vector3 from = Host.ScreenPoint(s.post0);
		Host.Drag(from, from + new Vector3(0f, 120f, 0f), 20);
		Vector3 moved = s.post0.transform.position;
		Host.Tap(s.menuButton.gameObject);
		Host.Tap(s.tools.EnemyStatsButton.gameObject);
		// Weak2 has value 2, which becomes enemy 0's weakness in the design saved below.
		Host.Tap(s.tools.goEnemyStats[0].transform.Find("Weak2").gameObject);
		// Left on the first stats page goes back to the menu.
		Host.Tap(s.tools.LeftButton.gameObject);
		Assert.True(s.menu.activeSelf);
		Host.Tap(s.work2.gameObject);
		// Work2 then Save stores level 1's design under SLevel1Design and opens level 2, which has
		// no design and so puts post0 back at its first spot.
		Host.Tap(s.save.gameObject);
		Host.Step();

		Assert.Equal("Level 2", s.tools.tmLevelNumber.text);
		Assert.NotEqual("", PlayerPrefs.GetString("SLevel1Design"));
		Assert.Equal(new Vector3(2f, 0f, -2f), s.post0.transform.position);
		// Changed by hand so the reload below must bring back the saved 2.
		s.tb.enemy[0].weakness = 3;

		Host.Tap(s.menuButton.gameObject);
		Host.Tap(s.work1.gameObject);
		// No leaves level 2 unsaved and loads level 1's design: the weakness returns to 2, and
		// post0 is replaced by a new post at the dragged depth.
		Host.Tap(s.no.gameObject);
		Host.Step();

		Assert.Equal("Level 1", s.tools.tmLevelNumber.text);
		Assert.Equal(2, s.tb.enemy[0].weakness);
		Assert.True(s.post0 == null);
		GameObject post = s.tb.goTowers[0];
		Assert.Equal(moved.z, post.transform.position.z, 1);
		Host.Tap(post);
		// The loaded post still selects, so it came back wired as a tool object.
		Assert.True(s.delete.gameObject.activeSelf);
	}

	[Fact]
	public void StatsPagesCloseWithTheMenuAndArrowsStepFromTheShownPage()
	{
		World.Fresh();
		Scene s = Build();
		GameObject[] pages = s.tools.goLevelStats;
		Host.Tap(s.menuButton.gameObject);
		Host.Tap(s.tools.LevelStatsButton.gameObject);
		Host.Tap(s.tools.RightButton.gameObject);
		Assert.True(pages[1].activeSelf);
		Host.Tap(s.menuButton.gameObject);
		Host.Tap(s.tools.LevelStatsButton.gameObject);
		Host.Tap(s.tools.LeftButton.gameObject);
		Assert.True(s.menu.activeSelf);
		Assert.False(pages[0].activeSelf);

		Host.Tap(s.work2.gameObject); Host.Tap(s.no.gameObject);
		Host.Tap(s.menuButton.gameObject);
		Host.Tap(s.tools.LevelStatsButton.gameObject);
		// After the switch to level 2 the stats button opens on page 1, and the menu button then
		// closes that page with the menu.
		Assert.True(pages[1].activeSelf);
		Host.Tap(s.menuButton.gameObject);
		Assert.False(pages[1].activeSelf);
	}

	// Saves level 1 on the way to level 2, then relaunches: the device keeps its PlayerPrefs.
	static Scene SaveLevel1AndRelaunch(Scene s)
	{
		Host.Tap(s.menuButton.gameObject); Host.Tap(s.work2.gameObject); Host.Tap(s.save.gameObject);
		Host.Step();
		// The design is read before World.Fresh and written back after it, so only this key
		// survives the relaunch.
		string design = PlayerPrefs.GetString("SLevel1Design");
		World.Fresh();
		PlayerPrefs.SetString("SLevel1Design", design);
		return Build();
	}

	[Fact]
	public void DesignSavedInACommaLocaleOutlivesARestart()
	{
		System.Globalization.CultureInfo ciWas = System.Globalization.CultureInfo.CurrentCulture;
		try
		{
			// de-DE writes decimals with a comma; the saved design must still load the dragged z
			// and a shot speed of 0.05 after the relaunch. The culture is restored in finally
			// because all tests share the process.
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			World.Fresh();
			Scene s = Build();
			Vector3 from = Host.ScreenPoint(s.post0);
			Host.Drag(from, from + new Vector3(0f, 120f, 0f), 20);
			float fMovedZ = s.post0.transform.position.z;
			s = SaveLevel1AndRelaunch(s);

			Assert.Equal(fMovedZ, s.tb.goTowers[0].transform.position.z, 1);
			Assert.Equal(0.05f, s.tb.fShotSpeed[0]);
		}
		finally { System.Globalization.CultureInfo.CurrentCulture = ciWas; }
	}

	[Fact]
	public void TestApplyAtStartOfAnUnsavedLevelChangesNothing()
	{
		World.Fresh();
		// Level 2 has no saved design, so test-applying it at start must raise no error and leave
		// enemy health at the table's 20.
		Scene s = Build(2, new Vector3[0]);
		Assert.Empty(Host.Errors);
		Assert.Equal(20, s.tb.enemy[0].health);
	}

	[Fact]
	public void OpenAnUnsavedLevelAfterASavedOneWithoutPostsOrObstacles()
	{
		World.Fresh();
		Scene s = Build();
		Host.Tap(s.post0); Host.Tap(s.delete.gameObject);
		Host.Tap(s.obstacle0); Host.Tap(s.delete.gameObject);
		s = SaveLevel1AndRelaunch(s);
		// Level 1 was saved with no posts or obstacles; opening the unsaved level 2 must still
		// place both at their first spots without errors.
		Host.Tap(s.menuButton.gameObject); Host.Tap(s.work2.gameObject); Host.Tap(s.no.gameObject);
		Host.Step();

		Assert.Empty(Host.Errors);
		Assert.Equal(new Vector3(2f, 0f, -2f), s.tb.goTowers[0].transform.position);
		Assert.Equal(new Vector3(-3f, 0f, 5f), s.tb.goPathObstacles[0].transform.position);
	}

	/// <summary>
	/// Leaves tool mode through the menu: Play1 starts level 1, and No skips saving the design.
	/// </summary>
	static void Play(Scene s)
	{
		Host.Tap(s.menuButton.gameObject);
		Host.Tap(s.play1.gameObject);
		Host.Tap(s.no.gameObject);
	}

	static Enemy[] Enemies() { return Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().Where(e => !e.bPathObject).ToArray(); }
	/// <summary>
	/// Enemies whose health is below full, giving each one's remaining health.
	/// </summary>
	static float[] Wounds() { return Enemies().Where(e => e.fHealth < e.fTotalHealth).Select(e => e.fHealth).ToArray(); }

	static TowerPost Post(Vector3 at)
	{
		// Matches the exact position a post was made at; First throws if no post is there.
		return Object.FindObjectsOfType(typeof(TowerPost)).Cast<TowerPost>().First(p => p.transform.position == at);
	}

	[Fact]
	public void D2_PlayLevel_WavesWalkToPathEndUntilGameOver()
	{
		World.Fresh();
		Scene s = Build();
		Host.Seconds(1f);
		Play(s);
		Host.Step();

		// Play starts with the table's 5 health and 100 gold and clears the path movers.
		Assert.Equal("5 / 5", s.game.tmPlayerHealth.text);
		Assert.Equal("100", s.game.tmPlayerGold.text);
		Assert.Equal(new Vector3(0f, 0f, 9f), Road_TD.RTD.lr.GetPosition(2));
		Assert.Equal(18f, Road_TD.RTD.fTotalDistance);
		Assert.Equal(0, s.tools.trPathMoversGroup.childCount);
		Host.Seconds(2.5f);
		Assert.Equal(2, Enemies().Length);
		Host.Seconds(20f);
		Assert.Empty(Enemies());
		// With no towers all 6 enemies of the 2 waves reach the end, and 5 - 6 gives -1 with the
		// game over.
		Assert.Equal("-1 / 5", s.game.tmPlayerHealth.text);
		Assert.Equal("2 / 2", s.game.tmWaveIndex.text);
		Assert.Equal(TDGameState.GameOver, s.game.TDG_Current);
	}

	[Fact]
	public void PlayAgainAfterGameOverStartsTheWavesAgain()
	{
		World.Fresh();
		Scene s = Build();
		Play(s);
		// The wait is given 30 seconds; the second Play must restart the waves with full health.
		Assert.True(Host.Until(() => s.game.TDG_Current == TDGameState.GameOver && Enemies().Length == 0, 30f));
		Play(s);
		Host.Seconds(3f);

		Assert.Equal("5 / 5", s.game.tmPlayerHealth.text);
		Assert.NotEmpty(Enemies());
	}

	[Fact]
	public void D3_BuildUpgradeAndShootEnemiesFrontFirst()
	{
		World.Fresh();
		Scene s = Build();
		Play(s);
		Host.Tap(s.post0);
		Assert.True(s.ui.goTowerGroup.activeSelf);
		// Archer cost 10+2 gives 12g; building it leaves 100 - 12 = 88 gold and a range of 6.
		Assert.Equal("12g", s.ui.tmArcherCost.text);
		Host.Tap(s.add3.gameObject);
		Host.Step();
		Tower t = s.post0.GetComponent<TowerPost>().Tower_Current;
		Assert.Equal("88", s.game.tmPlayerGold.text);
		Assert.Equal(6f, t.RadiusTrigger.transform.localScale.x);

		Host.Tap(s.post0);
		// The upgrade costs 20 (level 1 of iUpgradeCost), which leaves 68 gold and raises the
		// range to 6+2 = 8.
		Assert.Equal("20g", s.ui.tmUpgradeCost.text);
		Host.Tap(s.upgrade.gameObject);
		Assert.Equal("68", s.game.tmPlayerGold.text);
		Assert.Equal(8f, t.RadiusTrigger.transform.localScale.x);

		Assert.True(Host.Until(() => Wounds().Length > 0));
		// A level 1 shot deals 10 of an enemy's 20 health, and the first enemies are hit one at a
		// time.
		Assert.Equal(new[] { 10f }, Wounds());
		Assert.True(Host.Until(() => s.game.tmPlayerGold.text != "68"));
		// The second hit kills and pays 5, giving 73; all 6 kills give 68 + 30 = 98, and no health
		// is lost.
		Assert.Equal("73", s.game.tmPlayerGold.text);
		Assert.Empty(Wounds());
		Host.Seconds(20f);
		Assert.Equal("5 / 5", s.game.tmPlayerHealth.text);
		Assert.Equal("98", s.game.tmPlayerGold.text);
	}

	[Fact]
	public void CraftWithAnEmptyPostThenSelfDestruct()
	{
		World.Fresh();
		Vector3 p1 = new Vector3(2f, 0f, 3f), empty = new Vector3(-2f, 0f, -5f);
		Scene s = Build(empty, p1);
		Play(s);
		TowerPost post0 = s.post0.GetComponent<TowerPost>(), post1 = Post(p1);
		Host.Tap(s.post0); Host.Tap(s.add1.gameObject);
		Host.Tap(post1.gameObject); Host.Tap(s.add3.gameObject);
		// The tower used up by crafting has a shot in flight: when it lands the tower is gone and fires no more.
		Tower used = post1.Tower_Current;
		// The archer on post1 has a shot in flight before it is used up by crafting.
		Assert.True(Host.Until(() => Object.FindObjectsOfType(typeof(Bullet)).Any(b => ((Bullet)b).T == used)));
		Host.Tap(s.post0);
		Assert.True(s.craft.gameObject.activeSelf);
		Host.Tap(s.craft.gameObject);

		Assert.True(post1.CraftButton.gameObject.activeSelf);
		// Crafting offers the post with a tower and hides the button on the empty post.
		Assert.Equal("ADD \n Range", post1.tmCraftText.text);
		Assert.False(Post(empty).CraftButton.gameObject.activeSelf);
		Host.Tap(post1.CraftButton.gameObject);
		Host.Step();
		Assert.True(post1.Tower_Current == null);
		// Taking post1's tower removes it and gives post0's tower its full range.
		Assert.True(post0.Tower_Current.bMaxRadius);
		Assert.False(post1.CraftButton.gameObject.activeSelf);

		// Self-destruct is tapped while an enemy is in range; a second later no tower, bullet or
		// explosion is left, and nothing has raised an error.
		Assert.True(Host.Until(() => post0.Tower_Current.iEnemiesInRange > 0));
		Host.Tap(s.post0);
		Host.Tap(s.selfDestruct.gameObject);
		Host.Seconds(1f);
		Assert.True(post0.Tower_Current == null);
		Assert.Null(Object.FindObjectOfType(typeof(Bullet)));
		Assert.Null(GameObject.Find("Explosion(Clone)"));
		Assert.Empty(Host.Errors);
		Assert.Equal("108", s.game.tmPlayerGold.text);
	}

	[Fact]
	public void TwoTowersOnOneTargetKeepShootingAndEachKillPaysOnce()
	{
		World.Fresh();
		Vector3 p1 = new Vector3(-2f, 0f, -2f);
		Scene s = Build(p1);
		Play(s);
		Host.Tap(s.post0); Host.Tap(s.add3.gameObject);
		Host.Tap(Post(p1).gameObject); Host.Tap(s.add3.gameObject);
		Host.Step();
		// Two archers at 12 each leave 76. Surviving both waves with 106 is 76 plus 5 for each of
		// the 6 kills, each paid once.
		Assert.Equal("76", s.game.tmPlayerGold.text);
		Host.Seconds(20f);

		Assert.Equal("5 / 5", s.game.tmPlayerHealth.text);
		Assert.Equal("106", s.game.tmPlayerGold.text);
	}
}

/*
 * Builds the launch scenes and quest windows in code: Register hands Host a builder for each name
 * in BuildOrder and a prefab factory for each QuestType. Build picks a scene's pieces by its name,
 * and most scenes get only what Common makes. Json, Road and the other builders create objects and
 * wire their public fields directly. QuestWindow finds its component class by name at run time, so
 * it wires fields by reflection through Set. Order inside a builder matters where one piece looks
 * up another, as Road finds the camera that Common made.
 */
using System;
using System.Reflection;
using UnityEngine;

// The host's part for the launch path: the scenes in build order, each built as its scene file builds it, and the
// QuestWindows/<type> prefabs that Resources.Load hands the road.
public static class LaunchScenes
{
	// JSON.OnLevelWasLoaded expects 1 = 0_MainMenu, 2 = 1_Quests, 3 = 2_QuestRoad, 4 = 3_ARCamera.
	public static readonly string[] BuildOrder = {
		"_Splash", "0_MainMenu", "1_Quests", "2_QuestRoad", "3_ARCamera", "_PreGame", "4_BookOfMagic", "5_More",
		"6_Rewards", "7_MatchThree", "8_MiniGame", "9_NewsFeed", "10_YoutubeFeed", "11_NewsMenu", "12_WordGame",
		"_Legal", "_WebQuestDesc", "2_QuizRoad", "2_QuizRoad_Client", "17_ARCrafting" };

	/// <summary>
	/// Each lambda captures its own copy of the name or type, so the builder registered under a
	/// name builds that same name.
	/// </summary>
	public static void Register()
	{
		// The art the quest screens load: blank placeholders, the real pictures are not here.
		Host.AddResourcesFolder(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources"));
		foreach (string scene in BuildOrder)
		{
			string s = scene;
			Host.RegisterScene(s, () => Build(s));
		}
		// A new QuestType value gets a QuestWindows entry without further code, but its factory
		// returns null unless a class named after it exists.
		foreach (QuestType t in Enum.GetValues(typeof(QuestType)))
		{
			QuestType type = t;
			Host.RegisterPrefab("QuestWindows/" + type, () => QuestWindow(type));
		}
	}

	static void Build(string scene)
	{
		// A scene without its own case gets only Common; for example 9_NewsFeed has a camera, E,
		// UI and Windows and nothing more. _Splash and _PreGame skip Common, so they have no UI or
		// Windows object.
		switch (scene)
		{
			case "_Splash": Camera(); Obj("Splash", Vector3.zero).AddComponent<Splash>(); break;
			case "_PreGame": PreGame(); break;
			case "0_MainMenu": Common(); MainMenu(); break;
			case "1_Quests": Common(); QuestLines(); break;
			case "2_QuestRoad": Common(); Road(); break;
			default: Common(); break;
		}
	}

	// ---- pieces every scene has ----
	public static Camera Camera()
	{
		GameObject go = Obj("Main Camera", new Vector3(0f, 0f, -10f));
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 10f;
		return cam;
	}

	static void Common()
	{
		Camera();
		Obj("E", Vector3.zero).AddComponent<E>();
		// Loading starts hidden and is both UI.goLoading and the only entry of Windows.goWindows,
		// so Windows.OpenWindow("Loading") shows it and CloseWindow hides it again.
		GameObject loading = Hidden("Loading", null);
		Obj("UI", Vector3.zero).AddComponent<UI>().goLoading = loading;
		Obj("Windows", Vector3.zero).AddComponent<Windows>().goWindows = new[] { loading };
	}

	public static GameObject Obj(string name, Vector3 position, Transform parent = null)
	{
		// The parent is set before localPosition, so the position is relative to the parent; with
		// no parent it is the world position.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	public static GameObject Hidden(string name, Transform parent)
	{
		GameObject go = Obj(name, Vector3.zero, parent);
		go.SetActive(false);
		return go;
	}

	public static Renderer Art(string name, Vector3 position, Transform parent)
	{
		return Obj(name, position, parent).AddComponent<MeshRenderer>();
	}

	public static TextMesh Text(string name, Vector3 position, Transform parent)
	{
		GameObject go = Obj(name, position, parent);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<TextMesh>();
	}

	// A Button3D that sends ButtonUpEvent to its object, on a 4 x 2 collider.
	public static Button3D Button(string name, Vector3 position, Transform parent)
	{
		GameObject go = Obj(name, position, parent);
		go.AddComponent<BoxCollider>().size = new Vector3(4f, 2f, 0.2f);
		go.AddComponent<MeshRenderer>();
		Button3D b = go.AddComponent<Button3D>();
		b.bSendMessage = true;
		return b;
	}

	static T[] Fill<T>(int count) where T : new()
	{
		T[] a = new T[count];
		// Every slot gets an object, so the array's length is count; Quiz.Answered compares its
		// answer count with Question.Length, which is 10 as Json builds it.
		for (int i = 0; i < count; i++) a[i] = Host.Serialized<T>();
		return a;
	}

	// ---- 0_JSON: the session object with its pre-sized arrays ----
	public static JSON Json(bool bPreGameOnly)
	{
		GameObject go = Obj("0_JSON", Vector3.zero);
		JSON j = go.AddComponent<JSON>();
		j.bPreGameOnly = bPreGameOnly;
		j.nullQuest = Host.Serialized<Quests>();
		j.nullQuest.type = "0"; j.nullQuest.quest_id = "0"; j.nullQuest.locked = "0"; j.nullQuest.completed = "0";
		j.nullQuestLine = Host.Serialized<QuestLine>();
		j.my_QuestLine = Fill<QuestLine>(12);
		j.Quests = Fill<Quests>(30);
		j.Question = Fill<Question>(10);
		j.Push_SetUp = go.AddComponent<Push_SetUp>();
		// Error, ServerError and LoadingBar start hidden as children of 0_JSON, and ErrorText sits
		// inside Error, so it shows only when Error does.
		j.goError = Hidden("Error", go.transform);
		j.tmError = Text("ErrorText", Vector3.zero, j.goError.transform);
		j.goServerError = Hidden("ServerError", go.transform);
		j.goLoadingBar = Hidden("LoadingBar", go.transform);
		j.tmDeviceID = Text("DeviceID", new Vector3(0f, -9f, 0f), go.transform);
		return j;
	}

	static void PreGame()
	{
		Camera();
		// Json(true) sets bPreGameOnly. Loading stays visible while PlayGame and GetUpdate start
		// hidden, and TapToPlay under PlayGame carries a Splash.
		Json(true);
		VersionUDID v = Obj("VersionUDID", Vector3.zero).AddComponent<VersionUDID>();
		v.tmVersion = Text("Version", new Vector3(0f, -7f, 0f), null);
		v.tmUDID = Text("UDID", new Vector3(0f, -8f, 0f), null);
		v.tmOS = Text("OS", new Vector3(0f, -9f, 0f), null);
		v.goLoading = Obj("Loading", Vector3.zero);
		v.goPlayGame = Hidden("PlayGame", null);
		Obj("TapToPlay", Vector3.zero, v.goPlayGame.transform).AddComponent<Splash>();
		v.goGetUpdate = Hidden("GetUpdate", null);
		v.UpdateButton = Button("Update", Vector3.zero, v.goGetUpdate.transform);
	}

	static void MainMenu()
	{
		// This 0_JSON is built after Common, so the main menu has its own session object; the
		// Quests button carries sEventFired "QuestScene".
		JSON j = Json(false);
		j.goButtonGroup = Obj("ButtonGroup", Vector3.zero);
		Button("Quests", new Vector3(0f, 2f, 0f), j.goButtonGroup.transform).sEventFired = "QuestScene";
		j.goCheckInteret = Hidden("CheckInternet", null);
		// At z -1 the button is nearer the camera, which sits at z -10, than objects at z 0.
		// TestConnection gets this button's own collider, plus a label, loading spheres and a
		// try-again panel.
		Button3D test = Button("TestConnection", new Vector3(0f, -2f, -1f), j.goCheckInteret.transform);
		TestConnection tc = test.gameObject.AddComponent<TestConnection>();
		tc.coButton = test.GetComponent<Collider>();
		tc.tmButtonText = Text("Label", Vector3.zero, test.transform);
		tc.goLoadingSpheres = Hidden("LoadingSpheres", test.transform);
		tc.goTryAgain = Hidden("TryAgain", j.goCheckInteret.transform);
	}

	static void QuestLines()
	{
		SpawnQuestLine sql = Obj("SpawnQuestLine", Vector3.zero).AddComponent<SpawnQuestLine>();
		sql.trSpawnPos = Obj("SpawnPos", new Vector3(0f, 7f, 0f)).transform;
		sql.trBumperBot = Obj("BumperBot", Vector3.zero).transform;
		sql.fOffSet = 3f;
		sql.fBumperOffset = 2f;
		// The QuestLineButton prefab puts the Exclamation and Check icons at the same spot, x 1.5.
		sql.goQuestLineButton = Host.MakePrefab(() =>
		{
			Button3D b = Button("QuestLineButton", Vector3.zero, null);
			QuestLineButton q = b.gameObject.AddComponent<QuestLineButton>();
			q.reExclamation = Art("Exclamation", new Vector3(1.5f, 0f, 0f), b.transform);
			q.reCheck = Art("Check", new Vector3(1.5f, 0f, 0f), b.transform);
			q.reIronBG = Art("IronBG", Vector3.zero, b.transform);
			q.tmTitle = Text("Title", Vector3.zero, b.transform);
			return b.gameObject;
		});
	}

	// ---- 2_QuestRoad: the road map, its marker path, the quest buttons and the drag controls ----
	public static void Road()
	{
		GameObject road = Obj("RoadMap", Vector3.zero);
		// No gravity and a drag of 3 make any velocity the road map gets die away instead of
		// carrying it off.
		Rigidbody rb = road.AddComponent<Rigidbody>();
		rb.useGravity = false;
		rb.drag = 3f;
		Obj("Background_long", Vector3.zero, road.transform);
		// The six markers zigzag in x between 3 and -3 while y rises from -6 to 32: a first step
		// of 6, then steps of 8.
		Vector3[] path = { new Vector3(0f, -6f, 0f), new Vector3(3f, 0f, 0f), new Vector3(-3f, 8f, 0f), new Vector3(3f, 16f, 0f), new Vector3(-3f, 24f, 0f), new Vector3(0f, 32f, 0f) };
		Transform[] markers = new Transform[path.Length];
		for (int i = 0; i < path.Length; i++) markers[i] = Obj("Marker" + i, path[i], road.transform).transform;

		RoadFoundation rf = Obj("RoadFoundation", Vector3.zero).AddComponent<RoadFoundation>();
		rf.trMarker = markers;
		// One distance slot per marker, created empty.
		rf.fDist = new float[markers.Length];
		rf.fDistFromStart = new float[markers.Length];
		rf.goQuestButton = Host.MakePrefab(() =>
		{
			Button3D b = Button("QuestButton", Vector3.zero, null);
			b.gameObject.tag = "Button";
			b.gameObject.AddComponent<QuestButton>();
			return b.gameObject;
		});
		rf.goQuestionButton = Host.MakePrefab(() =>
		{
			Button3D b = Button("QuestionButton", Vector3.zero, null);
			b.gameObject.tag = "Button";
			b.gameObject.AddComponent<QuestionButton>();
			return b.gameObject;
		});
		Obj("Quest_Window_Spawn_Pos", new Vector3(0f, 0f, -5f));

		RoadMapControls rmc = Obj("RoadMapControls", Vector3.zero).AddComponent<RoadMapControls>();
		rmc.trRoadMap = road.transform;
		rmc.rbRoadMap = rb;
		// GameObject.Find needs the Main Camera made by Common; if Road runs without Common first,
		// Find returns null and reading transform throws.
		rmc.trUICamera = GameObject.Find("Main Camera").transform;
		// Both bumpers are children of the road, so they move with it, at y 45 and -13.
		rmc.reBumperTop = Art("BumperTop", new Vector3(0f, 45f, 0f), road.transform);
		rmc.reBumperBot = Art("BumperBot", new Vector3(0f, -13f, 0f), road.transform);
		rmc.bInput = true;
	}

	// ---- QuestWindows/<type>: a quest window with its buttons and states ----
	static GameObject QuestWindow(QuestType type)
	{
		// The class is looked up by name in JSON's assembly: Scan gives ScanQuest, while
		// MiniGameLevel gives MIniGameLevelQuest. If no class matches, no window is built.
		string sClass = type == QuestType.MiniGameLevel ? "MIniGameLevelQuest" : type + "Quest";
		Type t = typeof(JSON).Assembly.GetType(sClass);
		if (t == null) return null;
		GameObject go = Obj(type + "Window", Vector3.zero);
		// Login, Start and Verify share one position.
		Button3D login = Button("Login", new Vector3(0f, -4f, -1f), go.transform);
		Button3D start = Button("Start", new Vector3(0f, -4f, -1f), go.transform);
		Button3D verify = Button("Verify", new Vector3(0f, -4f, -1f), go.transform);
		Button3D close = Button("Close", new Vector3(5f, 7f, -1f), go.transform);
		Component c = go.AddComponent(t);
		// Set works only when the class has a field of that name and a fitting type. One wiring
		// list therefore serves every quest class, and names it lacks are skipped without error.
		Set(c, "loginButton", login); Set(c, "startButton", start); Set(c, "verifyButton", verify); Set(c, "closeButton", close);
		Set(c, "goLoginButton", login.gameObject); Set(c, "goStartButton", start.gameObject); Set(c, "goVerifyButton", verify.gameObject);
		Set(c, "goCompleted", Hidden("Completed", go.transform));
		Set(c, "goYesNoMenu", Hidden("YesNoMenu", go.transform));
		Set(c, "goLoadingBar", Hidden("LoadingBar", go.transform));
		Set(c, "tmDescription", Text("Description", new Vector3(0f, 2f, -1f), go.transform));
		Set(c, "reBadge", Art("Badge", new Vector3(0f, 5f, -1f), go.transform));
		Set(c, "tmLoginName", Text("LoginName", new Vector3(0f, 0f, -1f), go.transform));
		Set(c, "goTypeInUserName", Hidden("TypeInUserName", go.transform));
		Set(c, "goNotFollowing", Hidden("NotFollowing", go.transform));
		Set(c, "loginAsNewButton", Button("LoginAsNew", new Vector3(-5f, 7f, -1f), go.transform));
		// AddComponent runs before Set, so every window gets a Push_SetUp even when its class has
		// no push field.
		Set(c, "push", go.AddComponent<Push_SetUp>());
		// GetField without flags finds only a public field named myTwitter. MyTwitter then gets
		// the window in tfq and in tpq, each only if the field's type fits.
		if (c.GetType().GetField("myTwitter") != null)
		{
			MyTwitter mt = go.AddComponent<MyTwitter>();
			Set(mt, "tfq", c);
			Set(mt, "tpq", c);
			Set(c, "myTwitter", mt);
		}
		return go;
	}

	public static void Set(object target, string field, object value)
	{
		// The lookup finds public or non-public instance fields of the target's own type, and
		// inherited public ones, but not private fields of base classes. A missing field, a wrong
		// type or a null value leaves the target unchanged, since IsInstanceOfType(null) is false.
		FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (f != null && f.FieldType.IsInstanceOfType(value)) f.SetValue(target, value);
	}
}

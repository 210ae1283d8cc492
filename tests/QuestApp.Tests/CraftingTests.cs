/*
 * Drives the crafting scene and its AR scan scene against a local game server and checks what each
 * screen shows and what the server stores. Scenes() registers builders that assemble both scenes
 * from code; Crafting() then passes through the main menu so the shared JSON data is loaded before
 * the crafting lists spawn. Tests find spawned buttons through the Inventory.I, RecipeBook.RB and
 * ViewRecipe.VR singletons. They read server rows keyed by this device's identifier, so UI state
 * and stored state are checked side by side. Scan results are triggered by showing one named image
 * target to the camera.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using GameServer;
using UnityEngine;
using Xunit;

// C1-C6: the crafting scene (inventory, ingredient finder, recipe book, recipe view, reset) and its AR scan scene.
public class CraftingTests
{
	/// <summary>
	/// Key for the server's per-device crafting state; Row reads with it, and the scan test copies
	/// it into GLOBAL.UDID.
	/// </summary>
	static string Udid { get { return SystemInfo.deviceUniqueIdentifier; } }
	static GameObject Find(string name) { return GameObject.Find(name); }

	/// <summary>
	/// Each element comes from Host.Serialized rather than new T(), so the array holds as many
	/// serialized-style instances as requested.
	/// </summary>
	static T[] Fill<T>(int count) where T : new()
	{
		T[] a = new T[count];
		for (int i = 0; i < count; i++) a[i] = Host.Serialized<T>();
		return a;
	}

	/// <summary>
	/// Each texture is a 1x1 placeholder whose name is all that matters, so assertions can compare
	/// material.mainTexture.name.
	/// </summary>
	static Texture[] Tex(params string[] names)
	{
		return names.Select(n => (Texture)new Texture2D(1, 1) { name = n }).ToArray();
	}

	/// <summary>
	/// Order matters to whatever indexes the thumbnails; C1 expects the Iron_Ore button to show the
	/// texture named "Iron_Ore".
	/// </summary>
	static Texture[] Thumbs() { return Tex("Wooden_Lumber", "Iron_Ore", "Gold_Ore", "Parchment", "Woven_Cloth", "Bundle_of_Herbs"); }

	static TextMesh Txt(string name, Transform parent)
	{
		TextMesh tm = World.Text(name, parent);
		tm.characterSize = 0.1f;
		return tm;
	}

	static Renderer Art(string name, Transform parent) { return World.Object(name, Vector3.zero, parent).AddComponent<MeshRenderer>(); }

	// The crafting scene as its scene file builds it: four screens (states), the pop-ups and the scripts that fill them.
	static void CraftingScene()
	{
		// The four states are listed as Inventory, RecipeBook, IngredientFinder, ViewRecipe, and
		// the pop-ups as Tutorial, YesNoMenu, Loading; everything starts hidden, so Find()
		// returning non-null means a screen was shown.
		LaunchScenes.Camera();
		World.Add<E>("E");
		GameObject inventory = World.Hidden("Inventory"), book = World.Hidden("RecipeBook"), finder = World.Hidden("IngredientFinder"), view = World.Hidden("ViewRecipe");
		GameObject yesNo = World.Hidden("YesNoMenu");
		// One Yes button serves the finder and the recipe view as ConfirmScanButton, so either
		// Scan tap is confirmed by the same tap on "Yes".
		Button3D yes = World.Button("Yes", new Vector3(0f, -2f, -1f), yesNo.transform);
		Windows w = World.Add<Windows>("Windows");
		w.goStates = new[] { inventory, book, finder, view };
		w.goWindows = new[] { World.Hidden("Tutorial"), yesNo, World.Hidden("Loading") };

		CraftingStates cs = World.Add<CraftingStates>("CraftingStates");
		cs.InventoryButton = World.Button("InventoryButton", new Vector3(-4f, 9f, 0f));
		cs.RecipeBookButton = World.Button("RecipeBookButton", new Vector3(0f, 9f, 0f));
		cs.BackButton = World.Button("BackButton", new Vector3(4f, 9f, 0f));
		World.Add<ResetCrafting>("ResetCrafting").ResetGameButton = World.Button("ResetButton", new Vector3(4f, -9f, 0f));

		Inventory inv = World.Add<Inventory>("InventoryList");
		inv.myIngredient = Fill<Ingredient>(6);
		// The spare instance held in nullIngredient is separate from the six in myIngredient.
		inv.nullIngredient = Host.Serialized<Ingredient>();
		// The factory is turned into a prefab; each spawned inventory row is a Button3D carrying
		// an IngredientButton whose text, thumbnail and tap-text fields point at its own children.
		inv.goIngredientButton = Host.MakePrefab(() =>
		{
			Button3D b = World.Button("IngredientButton", Vector3.zero);
			IngredientButton ib = b.gameObject.AddComponent<IngredientButton>();
			ib.myButton = b;
			ib.tmName = Txt("Name", b.transform);
			ib.tmTotalAmount = Txt("TotalAmount", b.transform);
			ib.tmAmountIHave = Txt("AmountIHave", b.transform);
			ib.reThumbnail = Art("Thumbnail", b.transform);
			ib.goTapText = World.Object("TapText", Vector3.zero, b.transform);
			ib.txThumbnailLocal = Thumbs();
			return b.gameObject;
		});
		inv.trSpawnPos = inv.transform;
		inv.trIngredientGroup = World.Object("IngredientGroup", new Vector3(0f, 6f, 0f), inventory.transform).transform;
		inv.fButtonOffset = 2.5f;
		// Six slots for spawned rows; C1 expects only three to be filled (Gold_Ore, Iron_Ore,
		// Wooden_Lumber), so lookups skip nulls.
		inv.SpawnedButtons = new GameObject[6];

		IngredientFinder f = World.Add<IngredientFinder>("Finder");
		// Two hint pictures per ingredient, named <name>_hint_0 and _hint_1; paging to page 2
		// shows the _1 picture, as C2 checks.
		f.hintImage = new[] { "Wooden_Lumber", "Iron_Ore", "Gold_Ore" }.Select(n => new HintImage { sName = n, image = Tex(n + "_hint_0", n + "_hint_1") }).ToArray();
		f.tmNameOfIngredient = Txt("NameOfIngredient", finder.transform);
		f.tmPageNum = Txt("PageNum", finder.transform);
		f.tmTotalPages = Txt("TotalPages", finder.transform);
		f.tmGameFoundIn = Txt("GameFoundIn", finder.transform);
		f.sGameFoundIn = new[] { "the first game", "the second game" };
		f.reImage = Art("HintImage", finder.transform);
		f.LeftButton = World.Button("Left", new Vector3(-4f, -6f, 0f), finder.transform);
		// The paging buttons carry -1 and +1 in fPPValue; tests expect Left on page 1 to stay at 1
		// and a second Right on the last page to stay at 2.
		f.LeftButton.fPPValue = -1f;
		f.RightButton = World.Button("Right", new Vector3(4f, -6f, 0f), finder.transform);
		f.RightButton.fPPValue = 1f;
		f.ScanButton = World.Button("Scan", new Vector3(0f, -6f, 0f), finder.transform);
		f.ConfirmScanButton = yes;
		f.reButton = f.ScanButton.GetComponent<Renderer>();
		// Two textures for the scan button; after the place is found C2 expects the text "Found"
		// and input off on that button.
		f.txButtonTexture = Tex("ScanTexture", "FoundTexture");
		f.tmButtonText = Txt("ButtonText", f.ScanButton.transform);

		RecipeBook rb = World.Add<RecipeBook>("RecipeList");
		rb.myRecipe = Fill<Recipe>(6);
		rb.myNeededIngredients = Fill<NeededIngredient>(10);
		rb.goRecipeButton = Host.MakePrefab(() =>
		{
			Button3D b = World.Button("RecipeButton", Vector3.zero);
			RecipeButton r = b.gameObject.AddComponent<RecipeButton>();
			r.myButton = b;
			r.tmName = Txt("Name", b.transform);
			r.tmHelpText = Txt("HelpText", b.transform);
			r.reThumbnail = Art("Thumbnail", b.transform);
			r.reCraftedState = Art("CraftedState", b.transform);
			r.reBackground = b.GetComponent<Renderer>();
			r.txEQGame = Tex("eq", "eq2", "landmark");
			r.txState = Tex("Locked", "Unlocked", "Crafted");
			return b.gameObject;
		});
		rb.trSpawnPos = rb.transform;
		rb.trRecipeGroup = World.Object("RecipeGroup", new Vector3(0f, 6f, 0f), book.transform).transform;
		rb.fButtonOffset = 2.5f;
		rb.SpawnedButtons = new GameObject[6];

		ViewRecipe vr = World.Add<ViewRecipe>("RecipeView");
		vr.tmName = Txt("RecipeName", view.transform);
		vr.tmDescription = Txt("Description", view.transform);
		vr.tmHint = Txt("Hint", view.transform);
		vr.goLockedGroup = World.Object("LockedGroup", Vector3.zero, view.transform);
		vr.goUnlockedGroup = World.Object("UnlockedGroup", Vector3.zero, view.transform);
		vr.goRewardGroup = World.Object("RewardGroup", Vector3.zero, view.transform);
		vr.goCraftingGroup = World.Object("CraftingGroup", Vector3.zero, view.transform);
		vr.reThumbnail = Art("RecipeThumbnail", view.transform);
		vr.reThumbnail_Reward = Art("RewardThumbnail", vr.goRewardGroup.transform);
		vr.txCraftButtonTexture = Tex("CraftOff", "CraftOn");
		vr.CraftButton = World.Button("Craft", new Vector3(0f, -6f, 0f), vr.goUnlockedGroup.transform);
		vr.ScanButton = World.Button("ScanRecipe", new Vector3(0f, -6f, 0f), vr.goLockedGroup.transform);
		vr.RewardButton = World.Button("Reward", new Vector3(0f, -6f, 0f), vr.goRewardGroup.transform);
		vr.ConfirmScanButton = yes;
		vr.NI_Current = Fill<NeededIngredient>(3);
		// Three needed-ingredient rows stacked at y 3, 0 and -3 under the unlocked group; a recipe
		// needing fewer lines leaves the rest inactive, which NeededShown relies on.
		vr.goNeededIngredient = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			Button3D b = World.Button("Needed" + i, new Vector3(0f, 3f - 3f * i, 0f), vr.goUnlockedGroup.transform);
			NeededIngredientButton n = b.gameObject.AddComponent<NeededIngredientButton>();
			n.myButton = b;
			n.tmName = Txt("Name", b.transform);
			n.tmTotalAmount = Txt("TotalAmount", b.transform);
			n.tmAmountIHave = Txt("AmountIHave", b.transform);
			n.tmNeeded = Txt("Needed", b.transform);
			n.reThumbnail = Art("Thumbnail", b.transform);
			n.goTapText = World.Object("TapText", Vector3.zero, b.transform);
			n.txThumbnailLocal = Thumbs();
			vr.goNeededIngredient[i] = b.gameObject;
		}
		// Recipe thumbnails by index; C3 and C5 expect "Recipe5" for Land Mine Pack.
		vr.txThumbnailLocal = Tex("Recipe0", "Recipe1", "Recipe2", "Recipe3", "Recipe4", "Recipe5");
	}

	// 17_ARCrafting: the image targets of each data set, the hint overlay with its slider, the scan's result windows.
	static void ARScene()
	{
		LaunchScenes.Camera();
		World.Add<E>("E");
		GameObject ingredientSuccess = World.Hidden("IngredientSuccess"), recipeSuccess = World.Hidden("RecipeSuccess");
		// Both result windows get a Continue button that loads "Crafting", which is how scan tests
		// return to the lists.
		foreach (GameObject window in new[] { ingredientSuccess, recipeSuccess })
			LaunchScenes.Button("Continue", new Vector3(0f, -2f, -1f), window.transform).gameObject.AddComponent<GoToScene>().sScene = "Crafting";
		World.Add<Windows>("Windows").goWindows = new[] { World.Hidden("Loading"), ingredientSuccess, recipeSuccess };
		TargetFound tf = World.Add<TargetFound>("TargetFound");
		tf.goSpheres = World.Object("Spheres", Vector3.zero, tf.transform);
		World.Add<ScanResults>("ScanResults");
		World.Add<MyLoad>("MyLoad");
		Button3D knob = World.Button("SliderKnob", new Vector3(-4f, -8f, 0f));
		Slider s = knob.gameObject.AddComponent<Slider>();
		s.myButton = knob;
		s.trLeft = World.Object("SliderLeft", new Vector3(-4f, -8f, 0f)).transform;
		s.trRight = World.Object("SliderRight", new Vector3(4f, -8f, 0f)).transform;
		GameObject overlay = World.Object("ImageOverlay", new Vector3(0f, 2f, 1f));
		overlay.AddComponent<MeshRenderer>();
		ImageOverlay io = overlay.AddComponent<ImageOverlay>();
		io.slider = s;
		io.myBlack = Color.black;
		io.myWhite = Color.white;
		// Each data set is registered before its targets are added. Ingredient sets get three
		// targets (_0, _1, _hint_0) and "Recipes" gets "1" and "2", 3*3+2 = 11 in all. Each target
		// has a renderer child for content.
		foreach (string set in new[] { "Wooden_Lumber", "Iron_Ore", "Gold_Ore", "Recipes" })
		{
			Vuforia.DataSet.Register(set);
			string[] targets = set == "Recipes" ? new[] { "1", "2" } : new[] { set + "_0", set + "_1", set + "_hint_0" };
			foreach (string t in targets)
			{
				Vuforia.TrackableBehaviour tb = World.Add<Vuforia.TrackableBehaviour>("ImageTarget");
				tb.sDataSet = set;
				tb.sTrackableName = t;
				Art("Content", tb.transform);
			}
		}
	}

	/// <summary>
	/// Must run before any LoadLevel of these scene names, since the host builds scenes only
	/// through registered builders.
	/// </summary>
	static void Scenes()
	{
		LaunchScenes.Register();
		Host.RegisterScene("Crafting", CraftingScene);
		Host.RegisterScene("17_ARCrafting", ARScene);
	}

	// A session from the main menu (its JSON object stays loaded), then the crafting scene with its lists filled.
	static void Crafting()
	{
		Scenes();
		Host.LoadLevel("0_MainMenu");
		Assert.True(Host.Until(() => JSON.J.iQuestCount > 0));
		Host.LoadLevel("Crafting");
		WaitForLists();
	}

	static void WaitForLists()
	{
		// Ready means the crafting scene is current and the recipe book has spawned at least its
		// first button; two extra frames let the freshly spawned rows update before tests read
		// their text.
		Assert.True(Host.Until(() => Application.loadedLevelName == "Crafting" && RecipeBook.RB != null && RecipeBook.RB.SpawnedButtons[0] != null));
		Host.Frames(2);
	}

	static void ScanScene()
	{
		Assert.True(Host.Until(() => Application.loadedLevelName == "17_ARCrafting" && Object.FindObjectOfType(typeof(MyTrackableEventHandler)) != null));
		Host.Frames(2);
	}

	static void Show(string set, string target)
	{
		// First throws if no target matches the pair, so a wrong name fails loudly. The extra step
		// lets the found-event reach the scene's handlers.
		Object.FindObjectsOfType(typeof(Vuforia.TrackableBehaviour)).Cast<Vuforia.TrackableBehaviour>()
			.First(t => t.sDataSet == set && t.sTrackableName == target).ShowToCamera(true);
		Host.Step();
	}

	static IngredientButton Ingredient(string name)
	{
		// FirstOrDefault returns null while the list is being respawned, which the reset test's
		// Until checks for before reading the text.
		return Inventory.I.SpawnedButtons.Where(b => b != null).Select(b => b.GetComponent<IngredientButton>()).FirstOrDefault(b => b.myIngredient.sName == name);
	}

	static RecipeButton Recipe(string name)
	{
		return RecipeBook.RB.SpawnedButtons.Where(b => b != null).Select(b => b.GetComponent<RecipeButton>()).First(b => b.R.sName == name);
	}

	static string[] NeededShown()
	{
		// Only active rows count, in row order, so a recipe with one ingredient yields a
		// one-element array.
		return ViewRecipe.VR.goNeededIngredient.Where(g => g.activeSelf).Select(g => g.GetComponent<NeededIngredientButton>().tmName.text).ToArray();
	}

	static JsonNode Row(Server server, string list, string id)
	{
		// Reads the server's live state, not its HTTP reply: list is "ingredients" or "recipes",
		// and rows are matched by their id as a string.
		return ((JsonArray)server.App.GetState().Craft(Udid)[list]).First(r => r["id"].ToString() == id);
	}

	static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	// STANDIN_SERVER points at a relay to the server that sends success as a JSON boolean, until disposed.
	static System.IDisposable BooleanSuccess(Server server)
	{
		// A background thread serves each request by fetching the same raw URL from the real
		// server and rewriting "success":"true" to a JSON true. When the returned listener is
		// disposed, GetContext throws, the catch swallows it and the thread ends.
		HttpListener l = Session.Listen();
		HttpClient client = new HttpClient();
		new Thread(() => { try { while (true) {
			HttpListenerContext c = l.GetContext();
			c.Response.OutputStream.Write(Encoding.UTF8.GetBytes(client.GetStringAsync(server.Url + c.Request.RawUrl).Result.Replace("\"success\":\"true\"", "\"success\":true")));
			c.Response.Close();
		} } catch (System.Exception) { } }) { IsBackground = true }.Start();
		return l;
	}

	[Fact]
	public void C1_InventoryListsIngredientsByNameWithCounts()
	{
		using (new Server())
		{
			World.Fresh();
			Crafting();
			Assert.Equal(CraftState.Inventory, CraftingStates.CS.Current);
			Assert.NotNull(Find("Inventory"));
			Assert.NotNull(Find("Tutorial"));
			// Rows are sorted top to bottom by y, so this also fixes the on-screen order.
			Assert.Equal(new[] { "Gold_Ore", "Iron_Ore", "Wooden_Lumber" },
				Inventory.I.SpawnedButtons.Where(b => b != null).OrderByDescending(b => b.transform.position.y).Select(b => b.GetComponent<IngredientButton>().tmName.text));
			IngredientButton iron = Ingredient("Iron_Ore"), gold = Ingredient("Gold_Ore");
			// Iron_Ore has 0 of 2 places found and Gold_Ore 1 of 1; tap text shows only on the row
			// with places left.
			Assert.Equal(("0", "2"), (iron.tmAmountIHave.text, iron.tmTotalAmount.text));
			Assert.Equal(("1", "1"), (gold.tmAmountIHave.text, gold.tmTotalAmount.text));
			Assert.True(iron.goTapText.activeSelf);
			Assert.False(gold.goTapText.activeSelf);
			Assert.Equal("Iron_Ore", iron.reThumbnail.material.mainTexture.name);

			// Every place of Gold_Ore is found: its button opens nothing.
			Host.Tap(gold.gameObject);
			Assert.Equal(CraftState.Inventory, CraftingStates.CS.Current);
			Assert.Null(Find("IngredientFinder"));
		}
	}

	[Fact]
	public void C2_FindAnIngredientByScanningItsHintPlace()
	{
		using (Server server = new Server())
		{
			World.Fresh();
			Crafting();
			Host.Tap(Ingredient("Iron_Ore").gameObject);
			Assert.NotNull(Find("IngredientFinder"));
			Assert.Equal(("Iron_Ore", "1", "2", "Scan"), (Text("NameOfIngredient"), Text("PageNum"), Text("TotalPages"), Text("ButtonText")));
			Host.Tap(Find("Right"));
			Assert.Equal("2", Text("PageNum"));
			// Page 2 corresponds to the second entry of sGameFoundIn.
			Assert.Contains("'the second game'", Text("GameFoundIn"));
			Assert.Equal("Iron_Ore_hint_1", Find("HintImage").GetComponent<Renderer>().material.mainTexture.name);
			Host.Tap(Find("Scan"));
			Host.Tap(Find("Yes"));
			ScanScene();

			// The hint picture lies over the camera; the slider fades it from black to white.
			Renderer overlay = Find("ImageOverlay").GetComponent<Renderer>();
			// Page 2 was chosen, so the overlay shows index 1 and the target shown next is
			// Iron_Ore_1.
			Assert.Equal("Iron_Ore_1", overlay.material.mainTexture.name);
			// The knob is dragged to the right end, then pressed and released once there; the
			// overlay colour must end at myWhite.
			Host.Drag(Host.ScreenPoint(Find("SliderKnob")), Host.ScreenPoint(Find("SliderRight")));
			Host.Press(Host.ScreenPoint(Find("SliderKnob")));
			Host.Step();
			Host.Release();
			Assert.Equal(Color.white, overlay.material.color);

			Show("Iron_Ore", "Iron_Ore_1");
			Assert.True(Host.Until(() => Find("IngredientSuccess") != null));
			// Found[1] is the second place of ingredient row 2 (Iron_Ore), and its amount rises
			// from 0 to 1.
			Assert.Equal("True", Row(server, "ingredients", "2")["Found"][1].ToString());
			Assert.Equal("1", Row(server, "ingredients", "2")["AmountYouHave"].ToString());

			Host.Tap(Find("Continue"));
			WaitForLists();
			Assert.Equal(CraftState.Inventory, CraftingStates.CS.Current);
			Assert.Equal("1", Ingredient("Iron_Ore").tmAmountIHave.text);
			Host.Tap(Ingredient("Iron_Ore").gameObject);
			Host.Tap(Find("Right"));
			Assert.Equal("Found", Text("ButtonText"));
			Assert.False(Find("Scan").GetComponent<Button3D>().bInput);
		}
	}

	[Fact]
	public void C3_RecipeBookListsRecipesAndOpensEach()
	{
		using (new Server())
		{
			World.Fresh();
			Crafting();
			Host.Tap(Find("RecipeBookButton"));
			Assert.NotNull(Find("RecipeBook"));
			Assert.Equal(new[] { "Land Mine Pack", "Potion Bundle" },
				RecipeBook.RB.SpawnedButtons.Where(b => b != null).OrderByDescending(b => b.transform.position.y).Select(b => b.GetComponent<RecipeButton>().tmName.text));
			// Potion Bundle starts locked; its help text and hint come from the view's locked
			// group.
			Assert.Equal("( tap to start your search )", Recipe("Potion Bundle").tmHelpText.text);
			Assert.Equal("Unlocked", Recipe("Land Mine Pack").reCraftedState.material.mainTexture.name);

			Host.Tap(Recipe("Potion Bundle").gameObject);
			Assert.NotNull(Find("LockedGroup"));
			Assert.Equal("Look for the recipe on the alchemist's table.", Text("Hint"));

			Host.Tap(Find("BackButton"));
			Host.Tap(Recipe("Land Mine Pack").gameObject);
			Assert.Equal("Land Mine Pack", Text("RecipeName"));
			Assert.Null(Find("LockedGroup"));
			// Land Mine Pack needs only Gold_Ore, which the player already has, so its line reads
			// "Ready" and the craft button shows the on texture.
			Assert.Equal(new[] { "Gold_Ore" }, NeededShown());
			Assert.Equal("Ready", Find("Needed0").GetComponent<NeededIngredientButton>().tmNeeded.text);
			Assert.Equal("CraftOn", Find("Craft").GetComponent<Renderer>().material.mainTexture.name);
			Assert.Equal("Recipe5", Find("RecipeThumbnail").GetComponent<Renderer>().material.mainTexture.name);
		}
	}

	[Fact]
	public void C4_UnlockARecipeByScanningIt()
	{
		using (Server server = new Server())
		{
			World.Fresh();
			Crafting();
			Host.Tap(Find("RecipeBookButton"));
			Host.Tap(Recipe("Potion Bundle").gameObject);
			Host.Tap(Find("ScanRecipe"));
			Host.Tap(Find("Yes"));
			ScanScene();
			Show("Recipes", "1");
			Assert.True(Host.Until(() => Find("RecipeSuccess") != null));
			// Target "1" of the Recipes set belongs to recipe row 1 (Potion Bundle), whose state
			// moves from Locked to Unlocked.
			Assert.Equal("Unlocked", Row(server, "recipes", "1")["state"].ToString());

			// Back in the crafting scene the recipe book opens, with the recipe unlocked.
			Host.Tap(Find("Continue"));
			WaitForLists();
			Assert.Equal(CraftState.RecipeBook, CraftingStates.CS.Current);
			Assert.Equal("( tap to start crafting )", Recipe("Potion Bundle").tmHelpText.text);
		}
	}

	[Fact]
	public void C5_CraftSpendsTheIngredientsAndShowsTheReward()
	{
		using (Server server = new Server())
		{
			World.Fresh();
			// Setting the scan type beforehand makes the crafting scene open on the recipe book,
			// as the next assertion checks.
			GLOBAL.SScanType = "Recipe";	// left by a recipe scan
			Crafting();
			Assert.Equal(CraftState.RecipeBook, CraftingStates.CS.Current);
			Host.Tap(Recipe("Land Mine Pack").gameObject);
			Host.Tap(Find("Craft"));
			// The crafting group appears first and the reward group only later, so Until waits for
			// the second.
			Assert.NotNull(Find("CraftingGroup"));
			Assert.True(Host.Until(() => Find("RewardGroup") != null));
			Assert.Equal(CraftState.ViewRecipe, CraftingStates.CS.Current);
			Assert.Equal("Recipe5", Find("RewardThumbnail").GetComponent<Renderer>().material.mainTexture.name);
			// Crafting recipe 2 marks it Crafted on the server and spends the single Gold_Ore, so
			// the inventory row drops to 0.
			Assert.Equal("Crafted", Row(server, "recipes", "2")["state"].ToString());
			Assert.Equal("0", Ingredient("Gold_Ore").tmAmountIHave.text);
			Assert.Equal("( tap to view reward )", Recipe("Land Mine Pack").tmHelpText.text);
		}
	}

	[Fact]
	public void C5_CraftTakesASuccessSentAsAJsonBoolean()
	{
		using (Server server = new Server())
		{
			World.Fresh();
			Crafting();
			Host.Tap(Find("RecipeBookButton"));
			Host.Tap(Recipe("Land Mine Pack").gameObject);
			// The relay is live only while Craft is tapped; the amount is polled because the list
			// refreshes after the reply.
			using (BooleanSuccess(server))
			{
				Host.Tap(Find("Craft"));
				Assert.True(Host.Until(() => Find("RewardGroup") != null));
				Assert.True(Host.Until(() => Ingredient("Gold_Ore").tmAmountIHave.text == "0"));
			}
		}
	}

	[Fact]
	public void RecipeListShownAgain_OneTapOpensTheRecipeOnce()
	{
		using (new Server())
		{
			World.Fresh();
			Crafting();
			Host.Tap(Find("RecipeBookButton"));
			Host.Tap(Find("InventoryButton"));
			Host.Tap(Find("RecipeBookButton"));
			// Log lines are counted from before the tap, so after the book was shown twice a
			// single tap must log SetVariables() exactly once.
			int n = Host.Log.Count;
			Host.Tap(Recipe("Land Mine Pack").gameObject);
			Assert.Single(Host.Log.Skip(n), l => l == "SetVariables()");
		}
	}

	[Fact]
	public void C6_ResetPutsTheInventoryBackToTheStart()
	{
		using (Server server = new Server())
		{
			// Adds place 0 of ingredient 2 on the server before the session starts, so Iron_Ore
			// shows 1 until the reset clears it.
			server.App.GetState().AddIngredient(Udid, "2", "0");
			World.Fresh();
			Crafting();
			Assert.Equal("1", Ingredient("Iron_Ore").tmAmountIHave.text);
			Host.Tap(Find("ResetButton"));
			Assert.True(Host.Until(() => Ingredient("Iron_Ore") != null && Ingredient("Iron_Ore").tmAmountIHave.text == "0"));
			Assert.Equal("False", Row(server, "ingredients", "2")["Found"][0].ToString());
		}
	}

	[Fact]
	public void ViewRecipe_ShowsEveryNeededIngredientAndCraftsOnlyWithEnough()
	{
		using (Server server = new Server())
		{
			// With recipe 1 unlocked server-side, the view shows its two lines; Iron_Ore is still
			// short, so Craft shows the off texture.
			server.App.GetState().UnlockRecipe(Udid, "1");
			World.Fresh();
			Crafting();
			Host.Tap(Find("RecipeBookButton"));
			Host.Tap(Recipe("Potion Bundle").gameObject);
			Assert.Equal(new[] { "Wooden_Lumber", "Iron_Ore" }, NeededShown());
			Assert.Equal("Needed", Find("Needed1").GetComponent<NeededIngredientButton>().tmNeeded.text);
			Assert.Equal("CraftOff", Find("Craft").GetComponent<Renderer>().material.mainTexture.name);
			Host.Tap(Find("Craft"));
			// A second passes after the tap, yet no crafting group appears and the recipe stays
			// Unlocked.
			Host.Seconds(1f);
			Assert.Null(Find("CraftingGroup"));
			Assert.Equal("Unlocked", Row(server, "recipes", "1")["state"].ToString());

			// A recipe with fewer lines: the lines not shown do not hold the craft back.
			Host.Tap(Find("BackButton"));
			Host.Tap(Recipe("Land Mine Pack").gameObject);
			Assert.Equal(new[] { "Gold_Ore" }, NeededShown());
			Assert.True(Find("Craft").GetComponent<Button3D>().bInput);

			// A line still short opens the finder for that ingredient.
			Host.Tap(Find("BackButton"));
			Host.Tap(Recipe("Potion Bundle").gameObject);
			Host.Tap(Find("Needed1"));
			Assert.Equal(CraftState.IngredientFinder, CraftingStates.CS.Current);
			Assert.Equal("Iron_Ore", Text("NameOfIngredient"));
		}
	}

	[Fact]
	public void Scan_HintTargetsOtherPlacesAndOtherRecipesDoNotCount()
	{
		using (Server server = new Server())
		{
			World.Fresh();
			Scenes();
			// These globals are set by hand in place of the finder's choice, so the scan scene
			// loads straight from here. Iron_Ore with hint index 1 makes only Iron_Ore_1 count,
			// and the handler count is three.
			GLOBAL.UDID = Udid;
			GLOBAL.SScanType = "Ingredient";
			GLOBAL.SIngredientToScan = "Iron_Ore";
			GLOBAL.IHintImageIndex = 1;
			Host.LoadLevel("17_ARCrafting");
			ScanScene();
			Assert.Equal(3, Object.FindObjectsOfType(typeof(MyTrackableEventHandler)).Length);
			// The hint target and place 0 are both shown; neither may open the success window or
			// raise the amount.
			Show("Iron_Ore", "Iron_Ore_hint_0");
			Show("Iron_Ore", "Iron_Ore_0");
			Host.Seconds(2f);
			Assert.Null(Find("IngredientSuccess"));
			Assert.Equal("0", Row(server, "ingredients", "2")["AmountYouHave"].ToString());

			GLOBAL.SScanType = "Recipe";
			GLOBAL.SRecipeId = "1";
			Host.LoadLevel("17_ARCrafting");
			ScanScene();
			// With recipe id 1 requested, target "2" must neither unlock recipe 1 nor show the
			// success window.
			Show("Recipes", "2");
			Host.Seconds(2f);
			Assert.Null(Find("RecipeSuccess"));
			Assert.Equal("Locked", Row(server, "recipes", "1")["state"].ToString());
		}
	}

	[Fact]
	public void Back_StepsToTheListThenLeaves_PagesStayInRange_TutorialOnce()
	{
		using (new Server())
		{
			World.Fresh();
			Crafting();
			Assert.NotNull(Find("Tutorial"));
			Host.Tap(Ingredient("Iron_Ore").gameObject);
			// Left on page 1 and a second Right on page 2 must keep the page within 1..2.
			Host.Tap(Find("Left"));
			Assert.Equal("1", Text("PageNum"));
			Host.Tap(Find("Right"));
			Host.Tap(Find("Right"));
			Assert.Equal("2", Text("PageNum"));
			Host.Tap(Find("BackButton"));
			Assert.NotNull(Find("Inventory"));

			Host.Tap(Find("RecipeBookButton"));
			Host.Tap(Recipe("Land Mine Pack").gameObject);
			Host.Tap(Find("BackButton"));
			Assert.Equal(CraftState.RecipeBook, CraftingStates.CS.Current);
			Assert.NotNull(Find("RecipeBook"));
			// Back from the recipe list leaves for 1_Quests; coming back must not show the
			// tutorial a second time.
			Host.Tap(Find("BackButton"));
			Assert.True(Host.Until(() => Application.loadedLevelName == "1_Quests"));

			Host.LoadLevel("Crafting");
			WaitForLists();
			Assert.Null(Find("Tutorial"));
		}
	}
}

/*
 * Plays the alchemy table through the scripted host and checks what a player would see. Build
 * registers the Shatter and Potion prefabs and a scene factory that wires MixColors, GridMaker,
 * the AL table and four base potions from MakePotion, then loads it. The factory fills a Table
 * holder on every load, so the holder points at the latest load's objects. Tests tap potions with
 * Tap, which also waits out the move, reach made potions by position with At, and assert
 * positions, colours, count texts, score and saved unlock keys.
 */
using ALCHEMY;
using UnityEngine;
using Xunit;

// P1, P2: the alchemy table (ALCHEMY.AL with Potion, PotionBreak, GridMaker, MixColors) and its level locks.
public class AlchemyTests
{
	// A potion as the scene and the potion prefab hold it: button, wiggle, pour particles, count text.
	static Potion MakePotion(string name, Vector3 position, int number)
	{
		GameObject go = World.Box(name, position);
		go.GetComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 0.2f);
		go.AddComponent<Animation>();
		PotionBreak pb = go.AddComponent<PotionBreak>();
		// Both keys hold 0.1, so the wiggle curve is flat at 0.1 over its whole length.
		pb.acWiggle = new AnimationCurve(new Keyframe(0f, 0.1f), new Keyframe(1f, 0.1f));
		Potion p = go.AddComponent<Potion>();
		p.PB = pb;
		p.myButton = go.AddComponent<Button3D>();
		// Keys (0,0) and (1,1) with tangents of 1 make a straight line, so the curve returns its
		// input on 0 to 1; 0.25 gives 0.25.
		p.acLerp = new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
		p.iPotionNumber = number;
		// The Potion prefab in Build is made by this method too, so it also starts flagged as a
		// base potion, with number 0.
		p.bBasePotion = true;
		p.tmDebugPotionCount = World.Text("Count", go.transform);
		p.goSelection = World.Object("Selection", position, go.transform);
		p.goPour = World.Object("Pour", position, go.transform);
		p.goPour.AddComponent<ParticleSystem>();
		p.goPour.SetActive(false);
		// This load only resolves after Build registers "Shatter"; the tests look for its instance
		// as "Shatter(Clone)".
		p.goPotionShatter = (GameObject)Resources.Load("Shatter");
		return p;
	}

	class Table
	{
		/// <summary>
		/// Slots 1 to 4 hold the base potions under their own numbers; slot 0 stays empty.
		/// </summary>
		public Potion[] potions = new Potion[5];
		public GridMaker gm;
		public AL al;
		public MixColors mc;
		public TextMesh score;
	}

	// The alchemy scene as its scene file builds it: a fresh table each time the level loads.
	static Table Build()
	{
		Host.RegisterPrefab("Shatter", () => new GameObject("Shatter"));
		Host.RegisterPrefab("Potion", () => MakePotion("Potion", Vector3.zero, 0).gameObject);
		Table t = new Table();
		// Each load of "Alchemy" reruns this and overwrites the holder's fields, which is how the
		// level-select test reaches the new table's potions after returning.
		Host.RegisterScene("Alchemy", () =>
		{
			World.Camera();
			t.mc = World.Add<MixColors>("MixColors");
			t.mc.Purple = new Color(0.5f, 0f, 0.5f); t.mc.Orange = new Color(1f, 0.5f, 0f);
			t.mc.Magenta = new Color(1f, 0f, 1f); t.mc.YellowGreen = new Color(0.6f, 0.8f, 0.2f);
			t.gm = World.Add<GridMaker>("Grid");
			t.gm.trStartPosition = World.Object("Start", new Vector3(-4.5f, 7f, 0f)).transform;
			t.gm.gpGridPosition = new GridPosition[4];
			AL al = t.al = World.Add<AL>("Table");
			al.gpBaseGrid = new GridPosition[4];
			for (int i = 0; i < 4; i++)
			{
				// Slot i sits at x = -4.5 + 3i, so the made-potion slots are at x -4.5, -1.5, 1.5
				// and 4.5 on y 7; the base slots mirror them on y -7, each marked used with potion
				// i + 1.
				t.gm.gpGridPosition[i] = new GridPosition { goGrid = World.Object("" + i, new Vector3(-4.5f + 3f * i, 7f, 0f)) };
				al.gpBaseGrid[i] = new GridPosition { goGrid = World.Object("Base" + i, new Vector3(-4.5f + 3f * i, -7f, 0f)), bUsed = true, iPotionNumber = i + 1 };
				t.potions[i + 1] = MakePotion("Potion" + (i + 1), al.gpBaseGrid[i].goGrid.transform.position, i + 1);
			}
			al.trPosition1 = World.Object("Spot1", new Vector3(-2f, 0f, 0f)).transform;
			al.trPosition2 = World.Object("Spot2", new Vector3(2f, 0f, 0f)).transform;
			al.trPosition_Create = World.Object("Create", new Vector3(0f, 3f, 0f)).transform;
			al.goPotionPrefab = (GameObject)Resources.Load("Potion");
			al.tmScoreText = t.score = World.Text("Score");
			// Entries 0 to 4 stay empty; the tests expect entry 5 (potions 1 and 3) to fill grid
			// slot 0 with purple and entry 6 (1 and 2) slot 1 with orange.
			al.Combinations = new[] {
				new Combo(), new Combo(), new Combo(), new Combo(), new Combo(),
				new Combo { iPotion1 = 1, iPotion2 = 3 }, new Combo { iPotion1 = 1, iPotion2 = 2 },
				new Combo { iPotion1 = 3, iPotion2 = 4 }, new Combo { iPotion1 = 2, iPotion2 = 4 }
			};
		});
		Host.LoadLevel("Alchemy");
		Host.Step();
		return t;
	}

	/// <summary>
	/// Each tap is followed by 1.2 seconds of game time; tests waiting on a shatter or a return add
	/// 1.5 more.
	/// </summary>
	static void Tap(Potion p) { Host.Tap(p.gameObject); Host.Seconds(1.2f); }

	static Potion At(Vector3 position)
	{
		// Returns the first potion within 0.01 units of the point, or null; made potions are not
		// in the holder, so the tests reach them this way.
		foreach (Potion p in Object.FindObjectsOfType(typeof(Potion)))
			if (Vector3.Distance(p.transform.position, position) < 0.01f) return p;
		return null;
	}

	[Fact]
	public void MixingRedAndBlueMakesPurpleThenYellowTakingBluesSpotMakesOrange()
	{
		World.Fresh();
		Table t = Build();
		Assert.Equal("2", t.potions[1].tmDebugPotionCount.text);

		Tap(t.potions[1]);
		Tap(t.potions[3]);

		Assert.Equal(t.al.trPosition1.position, t.potions[1].transform.position);
		Assert.Equal(t.al.trPosition2.position, t.potions[3].transform.position);
		Assert.True(t.potions[1].goPour.activeSelf && t.potions[3].goPour.activeSelf);
		// Mixing 1 and 3 must put a potion with count 5 at grid slot 0, score 1, and drop potion
		// 1's count from 2 to 1.
		Potion made = At(t.gm.gpGridPosition[0].goGrid.transform.position);
		Assert.NotNull(made);
		Assert.Equal(t.mc.Purple, made.renderer.material.color);
		Assert.Equal("5", made.tmDebugPotionCount.text);
		Assert.Equal("1", t.score.text);
		Assert.Equal("1", t.potions[1].tmDebugPotionCount.text);

		// Potion 3 still holds the second spot; tapping 2 must send 3 home, put 2 there without a
		// shatter and make orange at slot 1.
		Tap(t.potions[2]);
		Host.Seconds(1.5f);
		Assert.Null(GameObject.Find("Shatter(Clone)"));
		Assert.Equal(t.al.gpBaseGrid[2].goGrid.transform.position, t.potions[3].transform.position);
		Assert.False(t.potions[3].goPour.activeSelf);
		Assert.Equal(t.al.trPosition2.position, t.potions[2].transform.position);
		Assert.Equal(t.mc.Orange, At(t.gm.gpGridPosition[1].goGrid.transform.position).renderer.material.color);
		Assert.Equal("2", t.score.text);
	}

	[Fact]
	public void APairThatMakesNothingShattersTheSecondAndANewOneTakesItsPlace()
	{
		World.Fresh();
		Table t = Build();
		Tap(t.potions[1]);
		Tap(t.potions[4]);
		Host.Seconds(1.5f);

		// Checked with == rather than Assert.Null, so the engine object's own equality decides
		// whether the shattered potion is gone.
		Assert.True(t.potions[4] == null);
		Assert.NotNull(GameObject.Find("Shatter(Clone)"));
		// Potions 1 and 4 make nothing: 4 must shatter and a fresh green potion take base slot 3
		// while 1 keeps the first spot.
		Potion green = At(t.al.gpBaseGrid[3].goGrid.transform.position);
		Assert.NotNull(green);
		Assert.Equal(Color.green, green.renderer.material.color);
		Assert.Equal(t.al.trPosition1.position, t.potions[1].transform.position);
	}

	[Fact]
	public void LevelSelectLocksTheLevelsNotYetReachedAndTheTableStartsAfreshOnReturn()
	{
		World.Fresh();
		Table t = Build();
		Tap(t.potions[1]);
		Tap(t.potions[3]);

		// After one made potion the test expects lock 2 off, locks 3 and 4 on, and level 2's
		// unlock key saved as 1.
		Renderer[] locks = new Renderer[5];
		Host.RegisterScene("AlchemyLevels", () =>
		{
			LevelProgression_ALCHEMY lp = World.Add<LevelProgression_ALCHEMY>("Levels");
			for (int i = 0; i < 5; i++) locks[i] = World.Box("Lock" + i, Vector3.zero).GetComponent<Renderer>();
			lp.reLocks = locks;
		});
		Host.LoadLevel("AlchemyLevels");
		Host.Step();

		Assert.False(locks[2].enabled);
		Assert.True(locks[3].enabled);
		Assert.True(locks[4].enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("BUnlockLevel2_ALCHEMY"));

		// Reloading rebuilds the table, and the same pair must again make purple with no shatter
		// and no logged error.
		Host.LoadLevel("Alchemy");
		Host.Step();
		Tap(t.potions[1]);
		Tap(t.potions[3]);
		Assert.Null(GameObject.Find("Shatter(Clone)"));
		Assert.Equal(t.mc.Purple, At(t.gm.gpGridPosition[0].goGrid.transform.position).renderer.material.color);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheWaitingPotionLightsItsPartnersUntilItGoesBack()
	{
		World.Fresh();
		Table t = Build();
		// With potion 1 waiting, its partners in the combination list, 2 and 3, light up; 4 has no
		// pair with 1 and stays dark.
		Tap(t.potions[1]);

		Assert.True(t.potions[2].goSelection.activeSelf);
		Assert.True(t.potions[3].goSelection.activeSelf);
		Assert.False(t.potions[4].goSelection.activeSelf);

		Tap(t.potions[1]);
		Assert.Equal(t.al.gpBaseGrid[0].goGrid.transform.position, t.potions[1].transform.position);
		Assert.False(t.potions[2].goSelection.activeSelf);
		Assert.False(t.potions[3].goSelection.activeSelf);
	}

	[Fact]
	public void AShatteredMadePotionLosesItsPointAndCanBeMadeAgain()
	{
		World.Fresh();
		Table t = Build();
		// 1 and 3 make purple, a second tap takes 3 off its spot, and tapping purple while 1 waits
		// shatters it, returning the score to 0; putting 3 back remakes purple and the point.
		Tap(t.potions[1]);
		Tap(t.potions[3]);
		Tap(t.potions[3]);
		Potion purple = At(t.gm.gpGridPosition[0].goGrid.transform.position);
		Tap(purple);
		Host.Seconds(1.5f);

		Assert.True(purple == null);
		Assert.Equal("0", t.score.text);

		Tap(t.potions[3]);
		Assert.Equal("1", t.score.text);
		Assert.NotNull(At(t.gm.gpGridPosition[0].goGrid.transform.position));
	}

	[Fact]
	public void MakingEveryCombinationClearsTheTableForTheNextRound()
	{
		World.Fresh();
		Table t = Build();
		// A potion shattered earlier in the round is not reset by the clear.
		Tap(t.potions[1]); Tap(t.potions[4]); Host.Seconds(1.5f); Tap(t.potions[1]);
		// Potion 4 was replaced after its shatter, so the new object is fetched from base slot 3
		// through the static AL.BaseGrid.
		t.potions[4] = At(AL.BaseGrid[3].goGrid.transform.position);
		int[,] pairs = { { 1, 3 }, { 1, 2 }, { 3, 4 }, { 2, 4 } };
		for (int k = 0; k < 4; k++)
		{
			Tap(t.potions[pairs[k, 0]]);
			Tap(t.potions[pairs[k, 1]]);
			// The first three pairs are tapped again after mixing to send both home; the fourth
			// stays on the spots and its mix must clear the table.
			if (k < 3) { Tap(t.potions[pairs[k, 0]]); Tap(t.potions[pairs[k, 1]]); }
		}

		// Only the four base potions may remain, each home with count 2 and pour off, with score 0
		// and level 4's unlock key saved as 1.
		Assert.Equal(4, Object.FindObjectsOfType(typeof(Potion)).Length);
		for (int i = 1; i <= 4; i++)
		{
			Assert.Equal(t.al.gpBaseGrid[i - 1].goGrid.transform.position, t.potions[i].transform.position);
			Assert.Equal("2", t.potions[i].tmDebugPotionCount.text);
			Assert.False(t.potions[i].goPour.activeSelf);
		}
		Assert.Equal("0", t.score.text);
		Assert.Equal(1, PlayerPrefs.GetInt("BUnlockLevel4_ALCHEMY"));
	}
}

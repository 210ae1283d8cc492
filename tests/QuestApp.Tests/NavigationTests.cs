/*
 * Checks scene changes and pop-up handling through a test host. Scenes registers the builders that
 * the host runs when a level loads. Each test resets the world, builds its objects inside
 * Host.Build, then taps or presses and checks active flags and the loaded level name.
 */
using UnityEngine;
using Xunit;

// L11: scene navigation through E, ButtonEvent's actions and pop-ups opened and closed by name.
public class NavigationTests
{
	/// <summary>
	/// Every name gets the same builder, so whichever level loads has a camera, an E object, and a
	/// UI whose goLoading is a hidden Loading object.
	/// </summary>
	static void Scenes()
	{
		foreach (string s in new[] { "_Splash", "0_MainMenu", "1_Quests", "2_QuestRoad", "3_ARCamera" })
			Host.RegisterScene(s, () => { World.Camera(); World.Add<E>("E"); World.Add<UI>("UI").goLoading = World.Hidden("Loading"); });
	}

	[Fact]
	public void ButtonWithQuestSceneEventMakesUILoadQuests()
	{
		World.Fresh();
		Scenes();
		Host.LoadLevel("0_MainMenu");
		Button3D b = null;
		// The button fires the event name "QuestScene", and the test expects that tap to end with
		// 1_Quests loaded.
		Host.Build(() => { b = World.Button("Quests", Vector3.zero); b.sEventFired = "QuestScene"; });

		Host.Tap(b.gameObject);

		Assert.Equal("1_Quests", Application.loadedLevelName);
	}

	[Fact]
	public void ButtonEventOpensTheLoadingWindowAndChangesScene()
	{
		World.Fresh();
		Scenes();
		Host.LoadLevel("0_MainMenu");
		Windows w = null; GameObject loading = null; Button3D b = null;
		Host.Build(() =>
		{
			w = World.Add<Windows>("Windows");
			loading = World.Hidden("Loading");
			// Without DontDestroyOnLoad the Loading object would go with the scene change, and its
			// activeSelf could not be checked after 2_QuestRoad loads.
			Object.DontDestroyOnLoad(loading);
			w.goWindows = new[] { loading };
			b = World.Button("Go", Vector3.zero);
			b.bSendMessage = true;
			ButtonEvent be = b.gameObject.AddComponent<ButtonEvent>();
			be.bChangeScene = true; be.sScene = "2_QuestRoad";
			be.bSetGemColor = true; be.sGemColor = "Red";
		});
		// The press lands on the button's screen point; releasing button 0 and stepping one frame
		// is what lets the release reach the button.
		Host.Press(Host.ScreenPoint(b.gameObject));
		Host.SetButton(0, false);
		Host.Step();

		Assert.True(loading.activeSelf);
		Assert.Equal("Red", GLOBAL.CurrentColor);
		Assert.Equal("2_QuestRoad", Application.loadedLevelName);
	}

	[Fact]
	public void WindowsOpensStatesAndClosesTheLastWindow()
	{
		World.Fresh();
		Windows w = null; GameObject play = null, select = null, pause = null, message = null;
		Host.Build(() =>
		{
			w = World.Add<Windows>("Windows");
			select = World.Object("LevelSelect", Vector3.zero);
			play = World.Hidden("Play");
			pause = World.Hidden("Pause");
			message = World.Hidden("Message");
			w.goStates = new[] { select, play };
			w.goWindows = new[] { pause, message };
		});

		Windows.W.OpenState("Play");
		Windows.W.OpenWindow("Pause");
		Windows.W.OpenWindow("Message");
		// Per the asserts below, OpenState swaps LevelSelect for Play, and CloseWindow shuts only
		// Message, the window opened last, leaving Pause open.
		Windows.W.CloseWindow();

		Assert.True(play.activeSelf);
		Assert.False(select.activeSelf);
		Assert.True(pause.activeSelf);
		Assert.False(message.activeSelf);

		// Unlike OpenWindow, OpenWindowAndReplace hides the open Pause window as it shows Message.
		Windows.W.OpenWindowAndReplace("Message");
		Assert.False(pause.activeSelf);
		Assert.True(message.activeSelf);
	}
}

/*
 * Exercises Button3D and Button with simulated pointer input and checks each output that a release
 * produces. Each scene is built inside Host.Build, and the handlers are attached afterwards but
 * before the input. So every counter starts at zero and records only the gesture under test.
 */
using UnityEngine;
using Xunit;

// G6: a press and release over a button's collider, as the user taps it.
public class ButtonTests
{
	/// <summary>
	/// Catches the message a Button3D sends when bSendMessage is set; iUp counts the calls, so one
	/// tap must leave it at exactly 1.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public int iUp;
		void ButtonUpEvent() { iUp++; }
	}

	[Fact]
	public void Button3D_TapFiresDelegatesMessageEventAndPlayerPref()
	{
		World.Fresh();
		int down = 0, up = 0, quests = 0; float value = 0f;
		Button3D b = null; Receiver r = null;
		Host.Build(() =>
		{
			World.Camera();
			World.Add<E>("E");
			b = World.Button("Play", Vector3.zero);
			b.sEventFired = "QuestScene";
			b.bSendMessage = true;
			b.bSetPlayerPref = true; b.sPlayerPref = "Sound"; b.bPPInt = true; b.iPPValue = 1;
			b.fPPValue = 2.5f;
			r = b.gameObject.AddComponent<Receiver>();
		});
		b.dButtonDown += () => down++;
		b.dButtonUp += () => up++;
		b.dButtonUpValue += v => value = v;
		E.OnQuestSceneEvent += () => quests++;

		Host.Tap(b.gameObject);

		Assert.Equal(1, down);
		Assert.Equal(1, up);
		// The float delegate receives fPPValue (2.5), while the "Sound" pref read back with GetInt
		// holds iPPValue (1), set with bPPInt on.
		Assert.Equal(2.5f, value);
		Assert.Equal(1, r.iUp);
		Assert.Equal(1, quests);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void Button3D_DragPastMoveDistanceCancelsThePress()
	{
		World.Fresh();
		int up = 0;
		Button3D b = null;
		Host.Build(() => { World.Camera(); b = World.Button("Play", Vector3.zero); });
		b.dButtonUp += () => up++;
		Vector3 from = Host.ScreenPoint(b.gameObject);
		Host.Press(from);
		// The pointer moves 60 pixels off and then back over the button before release, and the
		// release must still not fire dButtonUp.
		Host.MoveMouse(from + new Vector3(60f, 0f, 0f));
		Host.Step();
		Host.MoveMouse(from);
		Host.Step();
		Host.Release();

		Assert.Equal(0, up);
	}

	[Fact]
	public void Button_MouseUpAsButtonFiresBothDelegates()
	{
		World.Fresh();
		int up = 0; float value = 0f;
		Button b = null;
		Host.Build(() => { World.Camera(); b = World.Box("Button", Vector3.zero).AddComponent<Button>(); b.fValue = 3f; });
		b.dButtonUp += () => up++;
		b.dButtonUpValue += v => value = v;

		Host.Tap(b.gameObject);

		Assert.Equal(1, up);
		Assert.Equal(3f, value);
	}
}

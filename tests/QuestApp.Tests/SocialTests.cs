/*
 * Drives the social quests end to end against an in-process GameServer. Each test opens a quest
 * window with Session.Open, taps its buttons through Host, and checks two things: the scene, where
 * a Completed or NotFollowing object appears, and the quest id in the server's
 * PlayerState.Completed. The follow and post quests stage their account on TwitterAndroid before
 * Login is tapped. S5 closes the opened window and builds its SOCIAL scene and mission window by
 * hand inside Host.Build.
 */
using System.Linq;
using GameServer;
using Prime31;
using UnityEngine;
using Xunit;

// S1-S5: the social quests, from their windows on the road to the quest completed through BadgeCheck.
public class SocialTests
{
	static GameObject Find(string name) { return GameObject.Find(name); }

	[Fact]
	public void S1_TwitterFollowLogsInChecksTheFollowAndCompletes()
	{
		// Each test runs against its own in-process Server, which the using block disposes when
		// the test ends; Session.Player(server) reads the player state that server kept.
		using (Server server = new Server())
		{
			Session.Open("WebQuests_Q1_", "TwitterFollow");
			// The third value is the only difference from the next test's account, and that test
			// expects the follow check to fail without it.
			TwitterAndroid.SetAccount("1001", "player", "100200300");
			Host.Tap(Find("Login"));
			// Two frames let the login take effect before Start is tapped.
			Host.Frames(2);
			Host.Tap(Find("Start"));
			// Start hands the quest's account page to the host, so the last URL the host opened is
			// what gets checked.
			Assert.Equal("https://social.example/questaccount", Host.OpenedURLs.Last());
			Host.Tap(Find("Verify"));
			Assert.True(Host.Until(() => Find("Completed") != null));
			Assert.Contains("53", Session.Player(server).Completed);
		}
	}

	[Fact]
	public void S1_NotFollowingChecksTwiceThenReportsNotCompleted()
	{
		using (Server server = new Server())
		{
			Session.Open("WebQuests_Q1_", "TwitterFollow");
			TwitterAndroid.SetAccount("1001", "player");
			Host.Tap(Find("Login"));
			Host.Frames(2);
			Host.Tap(Find("Start"));
			Host.Tap(Find("Verify"));
			Assert.NotNull(Find("LoadingBar"));
			// The loading bar shows while the follow is being checked and is gone once the check
			// has given up.
			Assert.True(Host.Until(() => Find("LoadingBar") == null));
			Host.Seconds(5f);
			// Five seconds after the bar went, the follow list has been asked for exactly twice,
			// so a failed check retries once and makes no further request in that time.
			Assert.Equal(2, Host.Log.Count(l => l == "GetFollowing()"));
			Assert.DoesNotContain("53", Session.Player(server).Completed);
			Assert.Null(Find("Completed"));
		}
	}

	[Fact]
	public void S2_TwitterPostPostsTheQuestTextAndCompletes()
	{
		using (Server server = new Server())
		{
			Session.Open("WebQuests_Q1_", "TwitterPost");
			TwitterAndroid.SetAccount("1001", "player");
			Host.Tap(Find("Login"));
			Host.Frames(2);
			Host.Tap(Find("Start"));
			Assert.True(Host.Until(() => Find("Completed") != null));
			// Exactly one post is made, carrying the quest text, before quest 54 is recorded.
			Assert.Equal(new[] { "I just finished a quest!" }, TwitterAndroid.Posts.ToArray());
			Assert.Contains("54", Session.Player(server).Completed);
		}
	}

	[Fact]
	public void S3_TwitchTypedNameIsCheckedAgainstTheChannel()
	{
		using (Server server = new Server())
		{
			Session.Open("Phase2_Q2_", "Twitch");
			Host.Tap(Find("Login"));
			Host.Keyboard.Type("nobody");
			Host.Frames(3);
			Assert.Equal("nobody", Find("LoginName").GetComponent<TextMesh>().text);
			Host.ApplicationPause(true);
			Host.Tap(Find("Verify"));
			Assert.True(Host.Until(() => Find("NotFollowing") != null));
			Assert.DoesNotContain("58", Session.Player(server).Completed);

			// Second round in the same window: LoginAsNew takes a fresh typed name, and with this
			// one the check passes and quest 58 completes.
			Host.Tap(Find("LoginAsNew"));
			Host.Keyboard.Type("follower1");
			Host.Frames(3);
			Host.ApplicationPause(true);
			Host.Tap(Find("Verify"));
			Assert.True(Host.Until(() => Find("Completed") != null));
			Assert.Contains("58", Session.Player(server).Completed);
		}
	}

	[Fact]
	public void S4_PushQuestEnablesPushAndCompletes()
	{
		using (Server server = new Server())
		{
			Session.Open("WebQuests_Q1_", "Push");
			Host.Tap(Find("Start"));
			Assert.True(Host.Until(() => Find("Completed") != null));
			Assert.Equal(1, PlayerPrefs.GetInt("PushEnabled"));
			Assert.Contains("55", Session.Player(server).Completed);
		}
	}

	[Fact]
	public void S5_SocialButtonOpensTheSiteThenVerifiesTheVisit()
	{
		using (Server server = new Server())
		{
			Session.Open("WebQuests_Q1_", "Website");
			Host.Tap(Find("Close"));
			// The SOCIAL scene below is wired by hand, and GLOBAL.IQuestNumber is set to 51, the
			// id the server is later checked for.
			GLOBAL.IQuestNumber = 51;
			Button3D verify = null;
			Host.Build(() =>
			{
				SOCIAL social = LaunchScenes.Obj("SOCIAL", Vector3.zero).AddComponent<SOCIAL>();
				social.goLoadingSpheres = LaunchScenes.Hidden("Spheres", social.transform);
				MissionWindow mw = LaunchScenes.Obj("MissionWindow", new Vector3(0f, 0f, -5f)).AddComponent<MissionWindow>();
				mw.QT = QuestType.Website;
				mw.goCompleted = LaunchScenes.Hidden("MissionCompleted", mw.transform);
				verify = LaunchScenes.Button("SocialVerify", new Vector3(0f, -4f, 0f), mw.transform);
				SOCIALButton sb = verify.gameObject.AddComponent<SOCIALButton>();
				sb.AMW = mw;
				sb.CloseWindowButton = LaunchScenes.Button("SocialClose", new Vector3(5f, 7f, 0f), mw.transform);
				sb.coButtonCollider = verify.GetComponent<Collider>();
				sb.reButtonText = LaunchScenes.Art("Text", Vector3.zero, verify.transform);
				sb.reButton = new Renderer[] { LaunchScenes.Art("B0", Vector3.zero, verify.transform), LaunchScenes.Art("B1", Vector3.zero, verify.transform), LaunchScenes.Art("B2", Vector3.zero, verify.transform) };
				sb.goVerifyButton = LaunchScenes.Obj("VerifyArt", Vector3.zero, verify.transform);
				sb.goVerifyButton.AddComponent<MeshRenderer>();
				sb.txButton = new Texture[] { new Texture2D(2, 2), new Texture2D(2, 2) };
			});
			// The first tap only opens the site; the quest is not recorded until a second tap
			// verifies the visit.
			Host.Tap(verify.gameObject);
			Assert.Equal("https://www.game.example/webquest", Host.OpenedURLs.Last());
			Assert.DoesNotContain("51", Session.Player(server).Completed);
			Host.Tap(verify.gameObject);
			// Also waits for JSON.J to stop downloading, so no request is still running when the
			// server is disposed.
			Assert.True(Host.Until(() => Session.Player(server).Completed.Contains("51") && !JSON.J.bDownloading));
		}
	}
}

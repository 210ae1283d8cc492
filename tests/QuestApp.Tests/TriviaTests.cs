/*
 * Plays the trivia quests from the quest road against an in-process GameServer. QuizScenes
 * registers builders for the two quiz scenes. Play opens the quest, taps Start to load a scene,
 * fetches the questions and answers the first ten, a set number of them rightly. Each test then
 * checks the score kept in the server's TriviaBest, GLOBAL's local high score, the quest's
 * completion and how the buttons are marked. The client scene swaps in the QuestionWindowClient,
 * QuizClient and QuestionButtonClient types, uses trivia 2 and disables RoadFoundation.
 */
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

// T1, T2: the trivia road, from the trivia quest's window to the answers, the result sent and the high score kept.
public class TriviaTests
{
	static GameObject Find(string name) { return GameObject.Find(name); }

	// 2_QuizRoad / 2_QuizRoad_Client as their scene files build them.
	static void QuizScenes()
	{
		Host.RegisterScene("2_QuizRoad", () => QuizRoad(false));
		Host.RegisterScene("2_QuizRoad_Client", () => QuizRoad(true));
	}

	static void QuizRoad(bool bClient)
	{
		LaunchScenes.Camera();
		LaunchScenes.Obj("E", Vector3.zero).AddComponent<E>();
		LaunchScenes.Road();
		RoadFoundation rf = GameObject.Find("RoadFoundation").GetComponent<RoadFoundation>();
		rf.goQuestionButton = Host.MakePrefab(() =>
		{
			Button3D b = LaunchScenes.Button("QuestionButton", Vector3.zero, null);
			// The question button prefab differs by scene: client buttons get
			// QuestionButtonClient, the others QuestionButton.
			if (bClient) b.gameObject.AddComponent<QuestionButtonClient>(); else b.gameObject.AddComponent<QuestionButton>();
			return b.gameObject;
		});
		rf.enabled = !bClient;
		GameObject window = LaunchScenes.Hidden("QuestionWindow", null);
		window.transform.position = new Vector3(0f, 0f, -5f);
		QuestionWindow qw = bClient ? window.AddComponent<QuestionWindowClient>() : window.AddComponent<QuestionWindow>();
		qw.tmQuestion = LaunchScenes.Text("Question", new Vector3(0f, 6f, 0f), window.transform);
		qw.tmAnswer = new TextMesh[4];
		qw.AnswerButtons = new Button3D[4];
		for (int i = 0; i < 4; i++)
		{
			qw.AnswerButtons[i] = LaunchScenes.Button("Answer" + (i + 1), new Vector3(0f, 3f - 3f * i, 0f), window.transform);
			qw.tmAnswer[i] = LaunchScenes.Text("AnswerText", Vector3.zero, qw.AnswerButtons[i].transform);
		}
		Quiz quiz = bClient ? LaunchScenes.Obj("Quiz", Vector3.zero).AddComponent<QuizClient>() : LaunchScenes.Obj("Quiz", Vector3.zero).AddComponent<Quiz>();
		quiz.goQuestionWindow = window;
		quiz.iTriviaNum = bClient ? 2 : 1;
		ButtonEvent get = LaunchScenes.Button("GetTrivia", new Vector3(0f, -8f, -1f), null).gameObject.AddComponent<ButtonEvent>();
		get.bGetTrivia = true;
		// The GetTrivia button asks for the same trivia number as the quiz, 1 or 2.
		get.iTriviaNum = quiz.iTriviaNum;
	}

	// From the quest road: the trivia quest's window, Start, then "get trivia" and every question answered, the first
	// iRight of them rightly.
	static void Play(string type, string scene, int iRight, int iHighScore = 0)
	{
		Session.Open("Phase2_Q2_", type);
		// The local high score for trivia 1 is seeded before play, so a lower score can be shown
		// not to replace it.
		GLOBAL.SetTriviaHighScore(1, iHighScore);
		QuizScenes();
		Host.Tap(Find("Start"));
		Host.Step();
		// One step after Start must already have loaded the expected quiz scene.
		Assert.Equal(scene, Application.loadedLevelName);
		Host.Frames(2);
		Host.Tap(Find("GetTrivia"));
		Assert.True(Host.Until(() => Find("QuestionButton(Clone)") != null));
		Host.Frames(2);
		for (int i = 0; i < 10; i++)
		{
			// Only the first ten of JSON.J.Question are played, and each is found through the
			// button that holds it.
			Question q = JSON.J.Question[i];
			GameObject button = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
				.First(m => (m is QuestionButton qb && qb.myQuestion == q) || (m is QuestionButtonClient qc && qc.myQuestion == q)).gameObject;
			Host.Tap(button);
			// Line breaks in the window's question text are turned into spaces before comparing.
			Assert.Equal(q.question, Find("Question").GetComponent<TextMesh>().text.Replace("\n", " "));
			int answer = int.Parse(q.c);
			// A wrong answer is the next one round the four: right answer 4 gives 1, and 2 gives
			// 3, so it never matches c.
			if (i >= iRight) answer = answer % 4 + 1;
			Host.Tap(Find("Answer" + answer));
		}
	}

	[Fact]
	public void T1_TriviaQuestAnswersAreMarkedSentAndTheHighScoreKept()
	{
		using (Server server = new Server())
		{
			Play("Trivia", "2_QuizRoad", 7);
			PlayerState p = Session.Player(server);
			Assert.True(Host.Until(() => p.TriviaBest.ContainsKey("1")));
			Assert.Equal(7, p.TriviaBest["1"]);
			Assert.Contains("66", p.Completed);
			Assert.Equal(7, GLOBAL.GetTriviaHighScore(1));
			Assert.Equal(7, JSON.J.Question.Count(q => q.answered_Correctly));
			// The quest's completion is awaited on JSON.J as well, and three frames then let the
			// buttons show their marks.
			Assert.True(Host.Until(() => JSON.J.GetQuest(66).completed == "1" && !JSON.J.bDownloading));
			Host.Frames(3);
			string[] marks = Object.FindObjectsOfType(typeof(QuestionButton)).Cast<QuestionButton>()
				.Select(b => b.renderer.material.mainTexture.name).ToArray();
			// Seven right answers give seven eq1 textures and three Missed_Question.
			Assert.Equal(7, marks.Count(m => m == "eq1"));
			Assert.Equal(3, marks.Count(m => m == "Missed_Question"));
		}
	}

	[Fact]
	public void T1_MoreQuestionsThanSlotsPlaysTheFirstTen()
	{
		using (Server server = new Server())
		{
			JsonArray questions = server.App.GetState().Trivia("1")["questions"].AsArray();
			// The server gets an eleventh question, a copy of the first; only ten are played, and
			// the score stays 7.
			questions.Add(questions[0].DeepClone());
			Play("Trivia", "2_QuizRoad", 7);
			Assert.True(Host.Until(() => Session.Player(server).TriviaBest.ContainsKey("1")));
			Assert.Equal(7, Session.Player(server).TriviaBest["1"]);
		}
	}

	[Fact]
	public void T1_ALowerScoreKeepsTheHighScore()
	{
		using (Server server = new Server())
		{
			// Four right against a kept 9 leaves the high score at 9, and quest 66 is not
			// recorded.
			Play("Trivia", "2_QuizRoad", 4, 9);
			Assert.True(Host.Until(() => Session.Player(server).TriviaBest.ContainsKey("1")));
			Assert.Equal(9, GLOBAL.GetTriviaHighScore(1));
			Assert.DoesNotContain("66", Session.Player(server).Completed);
		}
	}

	[Fact]
	public void T2_ClientTriviaLaysOutItsButtonsAndSendsTheResult()
	{
		using (Server server = new Server())
		{
			Play("TriviaClient", "2_QuizRoad_Client", 8);
			PlayerState p = Session.Player(server);
			Assert.True(Host.Until(() => p.TriviaBest.ContainsKey("2")));
			Assert.Equal(8, p.TriviaBest["2"]);
			Assert.Equal(8, GLOBAL.GetTriviaHighScore(2));
			Assert.Equal(10, Object.FindObjectsOfType(typeof(QuestionButtonClient)).Length);
			// Getting the questions again lays a second set on the same spots of the path.
			Host.Tap(Find("GetTrivia"));
			// A second fetch adds ten more buttons, 20 in all, on the same ten spots as the first
			// set.
			Assert.True(Host.Until(() => Object.FindObjectsOfType(typeof(QuestionButtonClient)).Length == 20));
			Assert.Equal(10, Object.FindObjectsOfType(typeof(QuestionButtonClient)).Select(b => ((Component)b).transform.position.ToString()).Distinct().Count());
		}
	}
}

using UnityEngine;

/// <summary>
/// The trivia road: opens the question window for a tapped question and keeps the number right. When every
/// question is answered it sends the result (JSON CheckTrivia) and keeps the trivia high score.
/// </summary>
public class Quiz : MonoBehaviour {

	public static Quiz quiz;
	public GameObject goQuestionWindow;
	public int iTriviaNum = 1;
	public int iNumCorrect;
	public int iNumAnswered;

	void Awake () {
		quiz = this;
	}

	public void OpenQuestionWindow () {
		goQuestionWindow.SetActive(true);
	}

	public void Answered (bool bCorrect) {
		iNumAnswered++;
		if (bCorrect) {
			iNumCorrect++;
		}
		if (iNumAnswered == JSON.J.Question.Length) {
			JSON.J.CheckTrivia(iTriviaNum, iNumCorrect);
			if (iNumCorrect > GLOBAL.GetTriviaHighScore(iTriviaNum)) {
				GLOBAL.SetTriviaHighScore(iTriviaNum, iNumCorrect);
			}
		}
	}
}

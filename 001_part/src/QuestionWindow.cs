using UnityEngine;

/// <summary>
/// Shows one trivia question and its four answers. The answer buttons send their number (1-4) as their value; the
/// answer is right when it is the question's c. The question's button is marked, the quiz counts it, the window closes.
/// </summary>
public class QuestionWindow : MonoBehaviour {

	public Question myQuestion;
	public QuestionButton CurrentQuestionButton;
	public int iQuestionNumber;

	public TextMesh tmQuestion;
	public TextMesh[] tmAnswer;
	public Button3D[] AnswerButtons;

	void Awake () {
		for (int i = 0; i < AnswerButtons.Length; i++) {
			AnswerButtons[i].fPPValue = i + 1;
			AnswerButtons[i].dButtonUpValue += Answer;
		}
	}

	public void SetQuizText () {
		tmQuestion.text = myQuestion.question;
		new TextSize(tmQuestion).FitToWidth(10.5f);
		string[] sAnswers = { myQuestion.a1, myQuestion.a2, myQuestion.a3, myQuestion.a4 };
		for (int i = 0; i < tmAnswer.Length; i++) {
			tmAnswer[i].text = sAnswers[i];
		}
	}

	void Answer (float fAnswer) {
		bool bCorrect = ((int)fAnswer).ToString() == myQuestion.c;
		if (bCorrect) {
			if (Badge.badge != null) Badge.badge.QuizShowBadge(iQuestionNumber, myQuestion.game_code);
		} else {
			if (Badge.badge != null) Badge.badge.QuizBadgeFail();
		}
		gameObject.SetActive(false);
		Mark(bCorrect);
	}

	protected virtual void Mark (bool bCorrect) {
		if (bCorrect) {
			CurrentQuestionButton.SetCorrect();
		} else {
			CurrentQuestionButton.SetFailed();
		}
		Quiz.quiz.Answered(bCorrect);
	}
}

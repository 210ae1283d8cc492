using UnityEngine;

/// <summary>
/// The client trivia road: a Quiz that lays out the client question buttons itself when the questions arrive (the
/// client road's RoadFoundation is left disabled).
/// </summary>
public class QuizClient : Quiz {

	public static QuizClient QC;

	void Awake () {
		QC = this;
	}

	void OnEnable () {
		JSON.J.dOnGotQuestions += GotQuestions;
	}

	void OnDisable () {
		JSON.J.dOnGotQuestions -= GotQuestions;
	}

	void GotQuestions () {
		RoadFoundation.RF.SpawnClientQuestionButtons();
	}
}

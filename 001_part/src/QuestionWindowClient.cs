using UnityEngine;

/// <summary>
/// The question window of the client trivia road: marks a QuestionButtonClient and counts the answer in QuizClient.
/// </summary>
public class QuestionWindowClient : QuestionWindow {

	new public QuestionButtonClient CurrentQuestionButton;

	protected override void Mark (bool bCorrect) {
		if (bCorrect) {
			CurrentQuestionButton.SetCorrect();
		} else {
			CurrentQuestionButton.SetFailed();
		}
		QuizClient.QC.Answered(bCorrect);
	}
}

/*
 * The client-scene copy of the question button opens QuizClient.QC's window and fills its
 * QuestionWindowClient with this button's question and number. After an answer it locks and shows
 * the game_code texture or the missed texture. It re-applies the plain texture when JSON.J raises
 * dOnQuestComplete while the button is enabled.
 */
using UnityEngine;

public class QuestionButtonClient : MonoBehaviour {
	public Question myQuestion;
	public Transform trQuestionWindowSpawnPos;
	public bool bLocked = false;

	void OnEnable(){
		JSON.J.dOnQuestComplete += new JSON.DJSONParsed(SetImage);
	}
	void OnDisable(){
		JSON.J.dOnQuestComplete -= new JSON.DJSONParsed(SetImage);
	}

	void Start(){
		trQuestionWindowSpawnPos = GameObject.Find("Quest_Window_Spawn_Pos").transform;
		SetImage();
	}
	
	void SetImage(){
		// An answered question keeps its mark when the quest completes.
		if(bLocked) return;
		this.renderer.material.mainTexture = Resources.Load("Question") as Texture;
	}

	public void ButtonUpEvent(){
		if(bLocked) return;
		OpenQuestion ();
	}
	void OpenQuestion(){
		QuizClient.QC.OpenQuestionWindow();
		
		// The window is opened first and its component is fetched afterwards, so it comes from the
		// object that OpenQuestionWindow just prepared. SetQuizText runs only after all three
		// fields are assigned.
		QuestionWindowClient _qw = QuizClient.QC.goQuestionWindow.GetComponent<QuestionWindowClient>();
		_qw.myQuestion = myQuestion;
		_qw.CurrentQuestionButton = this;
		_qw.iQuestionNumber = myQuestion.question_number;
		_qw.SetQuizText();
	}
	public void SetCorrect(){
		bLocked = true;
		myQuestion.answered_Correctly = true;
		this.renderer.material.mainTexture = Resources.Load(myQuestion.game_code) as Texture;
	}
	public void SetFailed(){
		bLocked = true;
		myQuestion.answered_Correctly = false;
		this.renderer.material.mainTexture = Resources.Load("Missed_Question") as Texture;
	}

}

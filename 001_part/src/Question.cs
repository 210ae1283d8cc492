/// <summary>
/// Trivia question; an answer is right when its number 1-4, as text, equals c.
/// </summary>
[System.Serializable]
public class Question
{
	public string question_id;
	public string question;
	public string c;
	public string a1;
	public string a2;
	public string a3;
	public string a4;
	public string game_code;

	public int question_number;
	public bool answered_Correctly;
}

using UnityEngine;
using System.Collections;
using HTTP;

/// <summary>
/// Posts the typed credentials to the sign-in service by its ticket flow (as UniWebExamples shows): the user name and
/// password get a ticket-granting location, posting the service to it gets the service ticket. SignIn.Results shows
/// the outcome: error 1 the credentials were refused, 2 the service could not be reached, 3 no service ticket.
/// </summary>
public class PostToServer : MonoBehaviour {

	public static PostToServer PTS;
	public string sTicketURL = "https://auth.example/v1/ticket";
	public string sService = "https://game.example";
	public string sServiceTicket;

	void Awake () {
		PTS = this;
	}

	public void Post (string username, string password) {
		StartCoroutine(PostForm(username, password));
	}

	IEnumerator PostForm (string username, string password) {
		WWWForm form = new WWWForm();
		form.AddField("username", username);
		form.AddField("password", password);
		Request r = new Request(sTicketURL, form);
		yield return r.Send();

		if (r.exception != null) {
			Debug.Log(r.exception);
			SignIn.SI.Results(false, 2);
			yield break;
		}
		if (r.response.status != 201 || string.IsNullOrEmpty(r.response.location)) {
			SignIn.SI.Results(false, 1);
			yield break;
		}

		WWWForm tgtForm = new WWWForm();
		tgtForm.AddField("service", sService);
		Request t = new Request(r.response.location, tgtForm);
		yield return t.Send();

		if (t.exception != null || t.response.status != 200 || t.response.Text == string.Empty) {
			SignIn.SI.Results(false, 3);
			yield break;
		}
		sServiceTicket = t.response.Text;
		SignIn.SI.Results(true, 0);
	}
}

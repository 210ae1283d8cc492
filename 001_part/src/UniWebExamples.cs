/*
 * Sends a two-step form POST when the component starts: the first response's location becomes the
 * URL for a second request, whose text is logged.
 */
using UnityEngine;
using System.Collections;
using HTTP;

public class UniWebExamples : MonoBehaviour
{

	void Start ()
	{
		
		StartCoroutine( PostForm() );

	}

	void OnGUI ()
	{
	}

	IEnumerator PostForm ()
	{

		WWWForm form = new WWWForm();
		form.AddField( "username", "sampleuser" );
		form.AddField( "password", "YOUR_PASSWORD" );


		string URL = "https://auth.example/v1/ticket";
		Request r = new Request( URL, form );
		yield return r.Send();
		
		// If the first request fails, only its exception is logged and no second request is made.
		if (r.exception != null)
		{
			Debug.Log( r.exception );
		}
		else
		{
			Debug.Log( r.response.location );
			WWWForm tgtForm = new WWWForm();
			tgtForm.AddField( "service", "https://game.example" );

			Request t = new Request( r.response.location, tgtForm );
			yield return t.Send();
			
			if (t.exception != null )
			{
				Debug.Log( t.exception );
			}
			else
			{
				Debug.Log( "ST Response :" );
				Debug.Log( t.response.Text );
			}
		}
	}
}

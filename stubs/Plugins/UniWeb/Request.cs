// Stand-in for the UniWeb HTTP library (namespace HTTP): a request sent with real HTTP through HttpClient, honouring
// STANDIN_SERVER like WWW does; Send() is waited on with yield return.
using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace HTTP
{
	public class Response
	{
		public int status;
		public string location;
		public string Text = "";
	}

	public class Request
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(30) };
		readonly string sUrl;
		readonly WWWForm form;
		Task tSend;

		public Exception exception;
		public Response response;

		public Request(string url, WWWForm form)
		{
			sUrl = url;
			this.form = form;
		}

		public IEnumerator Send()
		{
			tSend = Post();
			while (!tSend.IsCompleted) yield return null;
		}

		async Task Post()
		{
			try
			{
				HttpResponseMessage res = await client.PostAsync(WWW.Route(sUrl), new ByteArrayContent(form.data) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } }).ConfigureAwait(false);
				response = new Response
				{
					status = (int)res.StatusCode,
					location = res.Headers.Location != null ? res.Headers.Location.ToString() : null,
					Text = await res.Content.ReadAsStringAsync().ConfigureAwait(false)
				};
			}
			catch (Exception e) { exception = e; }
		}
	}
}

// Stand-in for Unity's WWW: a real HTTP request through HttpClient and the http_proxy set at the
// time, a GET or a form POST. It starts at construction and is not awaited: isDone turns true
// when the response or an error arrives, and a coroutine that yields it resumes then. Nothing throws
// into the game; failures go to error.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		volatile bool done;
		string errorText;
		byte[] body = new byte[0];

		/// <summary>GET url.</summary>
		public WWW(string url) { Send(url, null); }

		/// <summary>POST the form's fields to url.</summary>
		public WWW(string url, WWWForm form) { Send(url, form ?? new WWWForm()); }

		public bool isDone { get { return done; } }

		/// <summary>Null while running and on success; otherwise what went wrong ("404 Not Found", ...).</summary>
		public string error { get { return done ? errorText : null; } }

		/// <summary>The response body as UTF-8 text; empty until done.</summary>
		public string text { get { return done ? Encoding.UTF8.GetString(body) : ""; } }

		void Send(string url, WWWForm form)
		{
			HttpRequestMessage request;
			try {
				request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (form != null) request.Content = form.Content();
			}
			catch (Exception e) {
				Finish(null, Describe(e));
				return;
			}
			Task.Run(async () => {
				try {
					using (HttpClient client = Client())
					using (request)
					using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false)) {
						byte[] received = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						string failure = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
						Finish(received, failure);
					}
				}
				catch (Exception e) {
					Finish(null, Describe(e));
				}
			});
		}

		/// <summary>A client through the proxy that http_proxy names now (HttpClient's default reads it
		/// once a process).</summary>
		static HttpClient Client()
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			HttpClientHandler handler = new HttpClientHandler();
			if (!string.IsNullOrEmpty(proxy)) handler.Proxy = new System.Net.WebProxy(proxy);
			return new HttpClient(handler);
		}

		void Finish(byte[] received, string failure)
		{
			body = received ?? new byte[0];
			errorText = failure;
			done = true;
		}

		static string Describe(Exception e)
		{
			while (e.InnerException != null) e = e.InnerException;
			return string.IsNullOrEmpty(e.Message) ? e.GetType().Name : e.Message;
		}
	}
}

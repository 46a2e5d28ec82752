// Stands in for Unity's WWW / WWWForm: a real HTTP request to the game-server stand-in (setting TANKGAME_SERVER).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		public List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW : YieldInstruction, IDisposable
	{
		static HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
		Task task;
		string result, failure, shown;
		public string url;

		internal static string Server()
		{
			string s = Environment.GetEnvironmentVariable("TANKGAME_SERVER");
			return string.IsNullOrEmpty(s) ? "http://127.0.0.1:18999/" : s;
		}

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			Uri u = new Uri(url);
			// Only the path and query are kept, sent to the TANKGAME_SERVER host; Unity requests
			// the URL as given.
			this.url = Server().TrimEnd('/') + u.PathAndQuery;
			shown = (form == null ? "GET " : "POST ") + this.url;
			task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = form == null ? await client.GetAsync(this.url) : await client.PostAsync(this.url, new FormUrlEncodedContent(form.fields));
					string body = await r.Content.ReadAsStringAsync();
					if (r.IsSuccessStatusCode) result = body;
					else failure = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (Exception e) { failure = e.GetBaseException().Message; }
			});
		}

		void Finish()
		{
			task.Wait(TimeSpan.FromSeconds(15));
			if (!task.IsCompleted || shown == null) return;
			Engine.Output("www: " + shown + " -> " + (failure == null ? result : "error " + failure));
			shown = null;
		}

		/// <summary>
		/// Blocks up to 15 seconds here; Unity returns at once.
		/// </summary>
		public override bool keepWaiting { get { Finish(); return !task.IsCompleted; } }
		public string error { get { Finish(); return task.IsCompleted ? failure : null; } }
		public string text { get { Finish(); return result ?? ""; } }
		public string data { get { return text; } }
		public void Dispose() { }
	}
}

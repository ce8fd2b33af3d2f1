// Stand-in for Unity's WWW and WWWForm: a real HTTP GET or POST through HttpClient, which goes
// through the http_proxy setting when one is set. The request completes before the constructor
// returns, so a coroutine that yields it resumes on the next frame.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		public string text { get; private set; } = string.Empty;
		public string error { get; private set; }
		public bool isDone { get; private set; }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
			if (handler.UseProxy) { handler.Proxy = new WebProxy(proxy); }
			using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
			{
				try
				{
					HttpResponseMessage response = form == null
						? client.GetAsync(url).Result
						: client.PostAsync(url, new StringContent(form.Body(), Encoding.UTF8, "application/x-www-form-urlencoded")).Result;
					text = response.Content.ReadAsStringAsync().Result;
					if (!response.IsSuccessStatusCode) { error = (int)response.StatusCode + " " + response.ReasonPhrase; }
				}
				catch (Exception e)
				{
					error = (e.InnerException ?? e).Message;
				}
			}
			isDone = true;
		}

		public void Dispose() { }

		/// <summary>UTF-8 percent-encoding with spaces as '+'.</summary>
		public static string EscapeURL(string s) { return HttpUtility.UrlEncode(s ?? string.Empty, Encoding.UTF8); }
	}

	public sealed class WWWForm
	{
		private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		internal string Body()
		{
			var sb = new StringBuilder();
			foreach (var f in fields)
			{
				if (sb.Length > 0) { sb.Append('&'); }
				sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
			}
			return sb.ToString();
		}
	}
}

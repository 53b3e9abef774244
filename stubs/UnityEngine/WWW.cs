// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient (file:// URLs read
// the file). The game's servers are .example hosts, so here their requests fail and the game falls
// back to its bundled data. The setting WWW.Redirect (or the environment variable WWW_REDIRECT)
// sends every http(s) request to another server, such as one on this machine for a test.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public Hashtable headers = new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } };
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data
		{
			get
			{
				List<string> parts = fields.ConvertAll(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? ""));
				return Encoding.UTF8.GetBytes(string.Join("&", parts));
			}
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public static string Redirect = Environment.GetEnvironmentVariable("WWW_REDIRECT");
		readonly Task task;
		byte[] body = new byte[0];
		string failure;

		public string url { get; private set; }
		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			task = Task.Run(() => Fetch(Target(url), postData, headers));
		}

		static string Target(string url)
		{
			if (string.IsNullOrEmpty(Redirect) || !url.StartsWith("http")) return url;
			Uri u = new Uri(url);
			return Redirect.TrimEnd('/') + u.PathAndQuery;
		}

		async Task Fetch(string target, byte[] postData, Hashtable headers)
		{
			try
			{
				if (target.StartsWith("file://")) { body = File.ReadAllBytes(target.Substring(7)); return; }
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
				string type = null;
				if (postData != null) request.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (DictionaryEntry h in headers)
					{
						if ((string)h.Key == "Content-Type") type = (string)h.Value;
						else request.Headers.TryAddWithoutValidation((string)h.Key, (string)h.Value);
					}
				if (request.Content != null && type != null) request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { failure = e.Message; }
		}

		// Frames are stepped faster than real time, so the first look at a request waits for its
		// answer (at most the client's timeout): to the game every request takes one frame.
		public bool isDone { get { task.Wait(); return true; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? body : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
		public void Dispose() { }
	}
}

// Stand-in for Unity's WWW and WWWForm: a real HTTP request. The scheme and host of the game's URL
// are replaced by Engine.ServerBase, which the start points at the game-server stand-in on this
// machine; with no setting, or when Application.internetReachability is NotReachable, the request
// fails as offline. The code's own hosts are never called.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityStandIn;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		internal readonly List<(string name, byte[] data, string file)> files = new List<(string, byte[], string)>();
		public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
		public void AddBinaryData(string name, byte[] data, string fileName) { files.Add((name, data, fileName)); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<(string text, string error)> request;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			if (Engine.ServerBase == null || Application.internetReachability == NetworkReachability.NotReachable)
				request = Task.FromResult(("", "Cannot resolve destination host"));
			else
				request = Send(Engine.ServerBase.TrimEnd('/') + new Uri(url).PathAndQuery, form);
		}

		static async Task<(string, string)> Send(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage r;
				if (form == null) r = await client.GetAsync(url);
				else if (form.files.Count == 0) r = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				else
				{
					var m = new MultipartFormDataContent();
					foreach (var f in form.fields) m.Add(new StringContent(f.Value), f.Key);
					foreach (var f in form.files) m.Add(new ByteArrayContent(f.data), f.name, f.file);
					r = await client.PostAsync(url, m);
				}
				// Decoded as bytes, so a byte-order mark in front of the reply stays, as in Unity.
				string text = new UTF8Encoding(false).GetString(await r.Content.ReadAsByteArrayAsync());
				return r.IsSuccessStatusCode ? (text, null) : (text, (int)r.StatusCode + " " + r.ReasonPhrase);
			}
			catch (Exception e) { return ("", e.Message); }
		}

		public bool isDone { get { return request.IsCompleted; } }
		internal void Wait() { request.Wait(); }
		public string text { get { Wait(); return request.Result.text; } }
		public string error { get { Wait(); return request.Result.error; } }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
}

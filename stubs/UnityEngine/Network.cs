// Stand-in for Unity's UnityEngine.WWW and WWWForm: real HTTP with System.Net.Http on a background
// task (GET, or POST of the form's fields as application/x-www-form-urlencoded). A coroutine that
// yields a WWW resumes once the request has ended; a failure sets `error`, a success
// leaves it null.
// The game asks for its fixed server address (WWW.gameServerHost). Such a request goes to the base
// address in the environment variable GAME_SERVER_URL (e.g. http://127.0.0.1:8080) instead: scheme,
// host and port are replaced, path and query kept. With no GAME_SERVER_URL the request fails; the
// fixed address is never contacted. Loopback addresses are asked directly; any other host fails.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

		/// <summary>The fields, url-encoded as "name=value&amp;name=value".</summary>
		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, string> f in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Escape(f.Key)).Append('=').Append(Escape(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}

		static string Escape(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	public class WWW : CustomYieldInstruction
	{
		/// <summary>The host of the game's own server, whose requests go to GAME_SERVER_URL.</summary>
		public static string gameServerHost = "203.0.113.10";
		public const string ServerUrlVariable = "GAME_SERVER_URL";
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

		volatile bool done;
		byte[] body = new byte[0];

		public string url { get; private set; }
		public string error { get; private set; }
		public string text { get { return done ? Encoding.UTF8.GetString(body) : ""; } }
		public override bool keepWaiting { get { return !done; } }

		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data) { }

		WWW(string url, byte[] postData)
		{
			this.url = url;
			string failure;
			string target = Resolve(url, out failure);
			if (target == null) { Finish(null, failure); return; }
			Task.Run(() => Send(target, postData));
		}

		/// <summary>The address to ask, or null (with the reason) when the request must fail.</summary>
		static string Resolve(string url, out string failure)
		{
			failure = null;
			Uri uri;
			if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri)) { failure = "Invalid URL"; return null; }

			if (string.Equals(uri.Host, gameServerHost, StringComparison.OrdinalIgnoreCase))
			{
				string server = Environment.GetEnvironmentVariable(ServerUrlVariable);
				if (string.IsNullOrEmpty(server))
				{
					failure = "Cannot connect to destination host (" + ServerUrlVariable + " is not set)";
					return null;
				}
				return server.TrimEnd('/') + uri.PathAndQuery;
			}
			if (uri.IsLoopback)
				return url;
			failure = "Cannot resolve destination host";
			return null;
		}

		async Task Send(string target, byte[] postData)
		{
			try
			{
				HttpResponseMessage response;
				if (postData == null)
					response = await client.GetAsync(target).ConfigureAwait(false);
				else
				{
					ByteArrayContent content = new ByteArrayContent(postData);
					content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					response = await client.PostAsync(target, content).ConfigureAwait(false);
				}
				using (response)
				{
					byte[] data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (response.IsSuccessStatusCode) Finish(data, null);
					else Finish(data, (int)response.StatusCode + " " + response.ReasonPhrase);
				}
			}
			catch (TaskCanceledException)
			{
				Finish(null, "Request timeout");
			}
			catch (Exception e)
			{
				Finish(null, "Cannot connect to destination host (" + e.Message + ")");
			}
		}

		void Finish(byte[] data, string failure)
		{
			body = data ?? new byte[0];
			error = failure;
			done = true;
		}
	}
}

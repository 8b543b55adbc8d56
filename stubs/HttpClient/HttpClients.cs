// Stand-in for the studio's small HTTP helper (namespace HttpClient): a synchronous form POST handed on to System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace HttpClient
{
	public class HttpClients
	{
		// The game's server address is replaced by this setting's scheme, host and port (env GAME_PARAM_SERVER,
		// default the local machine), so no run reaches an outside host.
		public static string ServerSetting
		{
			get { return Environment.GetEnvironmentVariable("GAME_PARAM_SERVER") ?? "http://127.0.0.1:9/"; }
		}

		static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(3) };

		public ResultResponse OpenPostUrl(string url, Dictionary<string, string> headers, Dictionary<string, string> data)
		{
			Uri given = new Uri(url);
			Uri server = new Uri(ServerSetting);
			UriBuilder target = new UriBuilder(given) { Scheme = server.Scheme, Host = server.Host, Port = server.Port };
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, target.Uri);
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
					request.Headers.TryAddWithoutValidation(h.Key, h.Value);
			request.Content = new FormUrlEncodedContent(data ?? new Dictionary<string, string>());
			HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult();
			return new ResultResponse(response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult());
		}
	}

	public class ResultResponse
	{
		readonly byte[] body;

		public ResultResponse(byte[] body) { this.body = body; }

		public string GetContent(string encoding)
		{
			return System.Text.Encoding.GetEncoding(encoding).GetString(body);
		}
	}
}

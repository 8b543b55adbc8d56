// Stand-in for the studio's small HTTP helper (namespace HttpClient): a synchronous form POST handed on to System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace HttpClient
{
	public class HttpClients
	{
		static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(3) };

		public ResultResponse OpenPostUrl(string url, Dictionary<string, string> headers, Dictionary<string, string> data)
		{
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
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

// Stand-in for Unity's WWW (UnityEngine), written for ChibiTown's scripts: a real HTTP POST through .NET,
// through the proxy named by the http_proxy environment setting when there is one.
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : YieldInstruction
	{
		readonly Task<string> answer;

		public WWW(string url, byte[] postData)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
			HttpClient client = new HttpClient(new HttpClientHandler { Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) });
			ByteArrayContent body = new ByteArrayContent(postData);
			body.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
			answer = Post(client, url, body);
		}

		static async Task<string> Post(HttpClient client, string url, HttpContent body)
		{
			using (client)
			using (HttpResponseMessage response = await client.PostAsync(url, body))
				return await response.Content.ReadAsStringAsync();
		}

		public bool isDone { get { return answer.IsCompleted; } }
		// The answer's body; empty while waiting or when the request failed.
		public string text { get { return answer.IsCompletedSuccessfully ? answer.Result : ""; } }
	}
}

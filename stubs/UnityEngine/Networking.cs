// Stand-in for UnityEngine.Networking: real HTTP through HttpClient, done when SendWebRequest
// returns. Setting: when the environment variable UNITY_WEB_BASE is set (such as
// http://127.0.0.1:8123), each request goes to that base plus the URL's path and query.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		private readonly string _url;

		public string method = "GET";

		private UnityWebRequest(string url)
		{
			_url = url;
		}

		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		public bool isNetworkError { get; private set; }

		public bool isHttpError { get; private set; }

		public string error { get; private set; }

		public static UnityWebRequest Get(string uri)
		{
			return new UnityWebRequest(uri);
		}

		public AsyncOperation SendWebRequest()
		{
			string url = _url;
			string webBase = Environment.GetEnvironmentVariable("UNITY_WEB_BASE");
			if (!string.IsNullOrEmpty(webBase))
			{
				url = webBase.TrimEnd('/') + new Uri(_url).PathAndQuery;
			}
			try
			{
				using (HttpResponseMessage response = _client.Send(new HttpRequestMessage(new HttpMethod(method), url)))
				{
					downloadHandler.data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if ((int)response.StatusCode >= 400)
					{
						isHttpError = true;
						error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e) when (e is HttpRequestException || e is OperationCanceledException)
			{
				isNetworkError = true;
				error = e.Message;
			}
			return new AsyncOperation { isDone = true };
		}

		// The response is read and released inside SendWebRequest: nothing is left to release.
		public void Dispose()
		{
		}
	}

	public class DownloadHandler
	{
		public byte[] data { get; internal set; } = Array.Empty<byte>();

		public string text
		{
			get { return Encoding.UTF8.GetString(data); }
		}
	}

	public static class UnityWebRequestTexture
	{
		public static UnityWebRequest GetTexture(string uri)
		{
			return UnityWebRequest.Get(uri);
		}
	}

	public static class DownloadHandlerTexture
	{
		public static Texture2D GetContent(UnityWebRequest www)
		{
			return new Texture2D(www.downloadHandler.data);
		}
	}
}

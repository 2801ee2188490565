// Engine stand-in: the engine's HTTP, over System.Net.Http. A request runs on a worker and
// its AsyncOperation is done when the answer is in; a file:// URL reads a local file, or, for an
// asset bundle, opens the folder that the bundle is (see AssetLoader).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	/// <summary>The outcome of one HTTP exchange.</summary>
	sealed class HttpResult
	{
		public long Code;
		public byte[] Body = new byte[0];
		public string Error;
	}

	static class Http
	{
		static readonly HttpClient _client = new HttpClient();

		internal static Task<HttpResult> Send(string url, string method, byte[] body, Dictionary<string, string> headers)
		{
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || !url.Contains("://"))
				return Task.FromResult(ReadFile(AssetBundle.LocalPath(url)));
			return Task.Run(async () =>
			{
				var result = new HttpResult();
				try
				{
					using var request = new HttpRequestMessage(new HttpMethod(method), url);
					string contentType = null;
					if (body != null)
					{
						request.Content = new ByteArrayContent(body);
					}
					foreach (var h in headers)
					{
						if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
							contentType = h.Value;
						else if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value))
							request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
					if (contentType != null && request.Content != null)
						request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
					// Requests stop after 100 seconds with the error "Request timeout", whereas a
					// UnityWebRequest has no timeout by default (its timeout is 0).
					using var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(100));
					using var response = await _client.SendAsync(request, cts.Token);
					result.Code = (long)response.StatusCode;
					result.Body = await response.Content.ReadAsByteArrayAsync();
					if (result.Code >= 400)
						result.Error = "HTTP/1.1 " + result.Code + " " + response.ReasonPhrase;
				}
				catch (TaskCanceledException)
				{
					result.Error = "Request timeout";
				}
				catch (HttpRequestException e)
				{
					result.Error = e.InnerException?.Message ?? e.Message;
				}
				return result;
			});
		}

		static HttpResult ReadFile(string path)
		{
			if (File.Exists(path))
				return new HttpResult { Code = 200, Body = File.ReadAllBytes(path) };
			if (Directory.Exists(path))
				return new HttpResult { Code = 200 };
			return new HttpResult { Error = "Cannot connect to destination host" };
		}
	}

	sealed class HttpOperation : AsyncOperation
	{
		readonly Task<HttpResult> _task;
		readonly Action<HttpResult> _onDone;

		internal HttpOperation(Task<HttpResult> task, Action<HttpResult> onDone)
		{
			_task = task;
			_onDone = onDone;
		}

		internal override bool CheckDone()
		{
			if (!_task.IsCompleted)
				return false;
			_onDone(_task.Result);
			Complete();
			return true;
		}
	}

	public class DownloadHandler : IDisposable
	{
		internal byte[] _data = new byte[0];
		internal string _url;

		public byte[] data => _data;

		public string text => System.Text.Encoding.UTF8.GetString(_data);

		public bool isDone { get; internal set; }

		public void Dispose() { }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler
	{
	}

	/// <summary>A bundle fetched from a file:// URL: the folder it points to.</summary>
	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		AssetBundle _bundle;

		/// <summary>
		/// The crc argument is ignored, so no checksum is compared, whereas Unity fails the
		/// download when a nonzero crc does not match.
		/// </summary>
		public DownloadHandlerAssetBundle(string url, uint crc) => _url = url;

		public AssetBundle assetBundle => _bundle ??= OpenBundle(_url);

		internal static AssetBundle OpenBundle(string url)
		{
			// For an http or https URL this gives null, so assetBundle stays null even after the
			// bytes arrive; Unity would build the bundle from the download.
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) && url.Contains("://"))
				return null;
			return AssetBundle.LoadFromFile(url);
		}

		public static AssetBundle GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerAssetBundle)?.assetBundle;
	}

	public class UploadHandler : IDisposable
	{
		internal byte[] _data;

		public byte[] data => _data;

		public void Dispose() { }
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) => _data = data;
	}

	public class UnityWebRequest : IDisposable
	{
		public const string kHttpVerbGET = "GET";
		public const string kHttpVerbPOST = "POST";

		readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
		HttpResult _result;
		HttpOperation _operation;

		public UnityWebRequest() { }

		public UnityWebRequest(string url) : this(url, kHttpVerbGET) { }

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
		{
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public string url { get; set; }
		public string method { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }

		public bool isDone => _operation != null && _operation.isDone;
		public long responseCode => _result?.Code ?? 0;
		public string error => _result?.Error;

		public static UnityWebRequest GetAssetBundle(string uri) => GetAssetBundle(uri, 0u);

		public static UnityWebRequest GetAssetBundle(string uri, uint crc) =>
			new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerAssetBundle(uri, crc), null);

		/// <summary>
		/// The hash is dropped, so no caching by version takes place as it does in Unity.
		/// </summary>
		public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc) => GetAssetBundle(uri, crc);

		public void SetRequestHeader(string name, string value) => _headers[name] = value;

		public AsyncOperation Send() => SendWebRequest();

		public AsyncOperation SendWebRequest()
		{
			if (_operation != null)
				throw new InvalidOperationException("UnityWebRequest has already been sent; its field cannot be altered");
			var task = Http.Send(url, method, uploadHandler?._data, _headers);
			_operation = new HttpOperation(task, r =>
			{
				_result = r;
				if (downloadHandler != null)
				{
					downloadHandler._data = r.Body;
					downloadHandler.isDone = true;
				}
			});
			return _operation;
		}

		public void Dispose()
		{
			downloadHandler?.Dispose();
			uploadHandler?.Dispose();
		}
	}
}

// Engine stand-in: UnityEngine.WWW and WWWForm, the older HTTP interface: a WWW is a wait a
// coroutine can yield; it runs through the same HTTP code as UnityWebRequest.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<string> _fields = new List<string>();

		public void AddField(string fieldName, string value) =>
			_fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));

		public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", _fields));

		public Dictionary<string, string> headers =>
			new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
	}

	public sealed class WWW : CustomYieldInstruction, IDisposable
	{
		readonly UnityWebRequest _request;
		readonly AsyncOperation _operation;
		AssetBundle _bundle;

		public WWW(string url) : this(url, null, new Dictionary<string, string>()) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData) : this(url, postData, new Dictionary<string, string>()) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			_request = new UnityWebRequest(url, postData == null ? UnityWebRequest.kHttpVerbGET : UnityWebRequest.kHttpVerbPOST,
				new DownloadHandlerBuffer(), postData == null ? null : new UploadHandlerRaw(postData));
			foreach (var h in headers)
				_request.SetRequestHeader(h.Key, h.Value);
			_operation = _request.SendWebRequest();
		}

		/// <summary>A bundle from a URL; bundles are local folders here, so nothing is cached.</summary>
		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc) => new WWW(url);

		public string url { get; }

		public bool isDone => _operation.isDone;

		public override bool keepWaiting => !isDone;

		public string error => isDone ? (string.IsNullOrEmpty(_request.error) ? null : _request.error) : null;

		public string text => isDone ? _request.downloadHandler.text : "";

		/// <summary>A placeholder texture (there is no image decoder), named after the URL.</summary>
		public Texture2D texture => new Texture2D(2, 2) { name = url };

		public AssetBundle assetBundle => _bundle ??= isDone && error == null ? DownloadHandlerAssetBundle.OpenBundle(url) : null;

		public void Dispose() => _request.Dispose();
	}
}

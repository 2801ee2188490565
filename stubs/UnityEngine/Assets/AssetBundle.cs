// Engine stand-in: UnityEngine.AssetBundle: a bundle is a folder of asset files (read by
// AssetLoader). The async calls finish at once; a coroutine yielding them resumes next frame.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public sealed partial class AssetBundle : Object
	{
		static readonly Dictionary<string, AssetBundle> _loaded = new Dictionary<string, AssetBundle>();
		internal string _folder;

		/// <summary>The folder a path or file:// URL points to.</summary>
		internal static string LocalPath(string pathOrUrl)
		{
			if (pathOrUrl.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				pathOrUrl = Uri.UnescapeDataString(pathOrUrl.Substring(7));
			return Path.GetFullPath(pathOrUrl);
		}

		public static AssetBundle LoadFromFile(string path)
		{
			string folder = LocalPath(path);
			if (!Directory.Exists(folder))
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			lock (_loaded)
			{
				if (_loaded.ContainsKey(folder))
				{
					Debug.LogError("The AssetBundle '" + path + "' can't be loaded because another AssetBundle with the same files is already loaded.");
					return null;
				}
				var bundle = new AssetBundle { _folder = folder, name = Path.GetFileName(folder.TrimEnd('/', '\\')) };
				_loaded[folder] = bundle;
				return bundle;
			}
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			var request = new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
			request.Complete();
			return request;
		}

		public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));

		public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));

		public Object LoadAsset(string name, Type type) => AssetLoader.Load(_folder, name, type);

		public AssetBundleRequest LoadAssetAsync(string name) => LoadAssetAsync(name, typeof(Object));

		public AssetBundleRequest LoadAssetAsync<T>(string name) => LoadAssetAsync(name, typeof(T));

		public AssetBundleRequest LoadAssetAsync(string name, Type type) => AssetBundleRequest.Done(new[] { LoadAsset(name, type) });

		public Object[] LoadAllAssets() => LoadAllAssets(typeof(Object));

		public T[] LoadAllAssets<T>() where T : Object => Array.ConvertAll(LoadAllAssets(typeof(T)), o => (T)o);

		public Object[] LoadAllAssets(Type type) => AssetLoader.LoadAll(_folder, type);

		public AssetBundleRequest LoadAllAssetsAsync() => LoadAllAssetsAsync(typeof(Object));

		public AssetBundleRequest LoadAllAssetsAsync<T>() => LoadAllAssetsAsync(typeof(T));

		public AssetBundleRequest LoadAllAssetsAsync(Type type) => AssetBundleRequest.Done(LoadAllAssets(type));

		public void Unload(bool unloadAllLoadedObjects)
		{
			// The argument is ignored. Assets already loaded from this bundle stay usable either
			// way, while Unity destroys them when it is true.
			lock (_loaded)
				_loaded.Remove(_folder);
			_destroyed = true;
		}

		internal static void UnloadAll()
		{
			lock (_loaded)
				_loaded.Clear();
		}
	}

	public class AssetBundleRequest : AsyncOperation
	{
		Object[] _assets = new Object[0];

		public Object asset => _assets.Length > 0 ? _assets[0] : null;

		public Object[] allAssets => _assets;

		internal static AssetBundleRequest Done(Object[] assets)
		{
			var r = new AssetBundleRequest { _assets = assets[0] == null && assets.Length == 1 ? new Object[0] : assets };
			r.Complete();
			return r;
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	/// <summary>Which bundles exist, their versions and what each needs loaded first.</summary>
	public sealed class AssetBundleManifest : Object
	{
		[Serializable]
		internal class Entry
		{
			public string name;
			public string hash;
			public string[] dependencies = new string[0];
		}

		[SerializeField] Entry[] bundles = new Entry[0];

		Entry Find(string bundle) => Array.Find(bundles, b => b.name == bundle);

		public string[] GetAllAssetBundles() => Array.ConvertAll(bundles, b => b.name);

		/// <summary>The bundles that are variants: named "name.variant".</summary>
		public string[] GetAllAssetBundlesWithVariant() => Array.FindAll(GetAllAssetBundles(), n => n.Contains("."));

		public string[] GetDirectDependencies(string assetBundleName) => (string[])(Find(assetBundleName)?.dependencies ?? new string[0]).Clone();

		/// <summary>The dependencies of a bundle, and theirs, each once.</summary>
		public string[] GetAllDependencies(string assetBundleName)
		{
			var all = new List<string>();
			var todo = new Queue<string>(GetDirectDependencies(assetBundleName));
			while (todo.Count > 0)
			{
				var d = todo.Dequeue();
				if (d == assetBundleName || all.Contains(d))
					continue;
				all.Add(d);
				foreach (var dd in GetDirectDependencies(d))
					todo.Enqueue(dd);
			}
			return all.ToArray();
		}

		public Hash128 GetAssetBundleHash(string assetBundleName) => Hash128.Parse(Find(assetBundleName)?.hash ?? "");
	}

	/// <summary>The version of a bundle, as the manifest gives it.</summary>
	public struct Hash128 : IEquatable<Hash128>
	{
		/// <summary>
		/// Holds the trimmed, lowercased text rather than a parsed 128-bit value. Any non-empty
		/// string counts as valid, and hashes compare as text; Unity parses hexadecimal digits into
		/// 128 bits.
		/// </summary>
		readonly string _value;

		Hash128(string value) => _value = value;

		public bool isValid => !string.IsNullOrEmpty(_value);

		public static Hash128 Parse(string hashString) => new Hash128(hashString?.Trim().ToLowerInvariant() ?? "");

		public override string ToString() => _value ?? "";

		public bool Equals(Hash128 other) => ToString() == other.ToString();
		public override bool Equals(object obj) => obj is Hash128 h && Equals(h);
		public override int GetHashCode() => ToString().GetHashCode();
		public static bool operator ==(Hash128 a, Hash128 b) => a.Equals(b);
		public static bool operator !=(Hash128 a, Hash128 b) => !a.Equals(b);
	}
}

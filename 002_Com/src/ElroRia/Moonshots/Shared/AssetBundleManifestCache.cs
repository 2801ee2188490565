using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// The loaded asset bundle manifest, looked up by bundle name with or without the hash that a
	/// build may append to the names ("name_&lt;32 hex digits&gt;", before the variant).
	/// </summary>
	public class AssetBundleManifestCache
	{
		private static readonly Regex HashSuffix = new Regex("_[0-9a-fA-F]{32}(?=\\.|$)");

		private readonly AssetBundleManifest _manifest;
		private readonly Dictionary<string, string> _fullNames = new Dictionary<string, string>();

		public AssetBundleManifestCache(AssetBundleManifest manifest)
		{
			_manifest = manifest;

			var allBundles = manifest.GetAllAssetBundles();
			var withVariant = new List<string>();
			for (int i = 0; i < allBundles.Length; i++)
			{
				_fullNames[GetAssetBundleNameNoHash(allBundles[i])] = allBundles[i];
				// A variant is the extension of the name: "ui.hd" is bundle "ui" in variant "hd".
				if (allBundles[i].IndexOf('.') >= 0)
				{
					withVariant.Add(allBundles[i]);
				}
			}
			AllBundlesWithVariant = withVariant.ToArray();
		}

		public string[] AllBundlesWithVariant { get; private set; }

		public string GetAssetBundleNameNoHash(string assetBundleName)
		{
			return HashSuffix.Replace(assetBundleName, string.Empty, 1);
		}

		/// <summary>
		/// The name as the manifest lists it; a name it does not list comes back unchanged.
		/// </summary>
		public string GetFullAssetBundleName(string assetBundleName)
		{
			string fullName;
			return _fullNames.TryGetValue(GetAssetBundleNameNoHash(assetBundleName), out fullName) ? fullName : assetBundleName;
		}

		public string[] GetAllDependencies(string assetBundleName)
		{
			return _manifest.GetAllDependencies(GetFullAssetBundleName(assetBundleName));
		}

		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			return _manifest.GetAssetBundleHash(GetFullAssetBundleName(assetBundleName));
		}
	}
}

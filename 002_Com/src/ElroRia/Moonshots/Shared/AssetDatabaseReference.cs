using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// The list of the assets in the bundles, loaded from the essential files bundle: it maps an
	/// asset's guid to its name and bundle, and an asset's name to its bundle. Init builds the
	/// lookups.
	/// </summary>
	public class AssetDatabaseReference : ScriptableObject, IProvideBundleName
	{
		[Serializable]
		public class Entry
		{
			public string Guid;
			public AssetInformation Information;
		}

		[SerializeField]
		private string _version;

		[SerializeField]
		private List<Entry> _assets = new List<Entry>();

		private Dictionary<string, AssetInformation> _byGuid;
		private Dictionary<string, string> _bundleByName;

		public string Version
		{
			get { return _version; }
		}

		public void Init()
		{
			_byGuid = new Dictionary<string, AssetInformation>();
			_bundleByName = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < _assets.Count; i++)
			{
				_byGuid[_assets[i].Guid] = _assets[i].Information;
				_bundleByName[_assets[i].Information.Name] = _assets[i].Information.AssetBundle;
			}
		}

		/// <summary>
		/// Null for an unknown guid.
		/// </summary>
		public AssetInformation GetAssetInformation(string guid)
		{
			AssetInformation information;
			return guid != null && _byGuid.TryGetValue(guid, out information) ? information : null;
		}

		/// <summary>
		/// The bundle of the asset with this name (any case); null for an unknown name.
		/// </summary>
		public string GetAssetBundleName(string assetName)
		{
			string bundle;
			return assetName != null && _bundleByName.TryGetValue(assetName, out bundle) ? bundle : null;
		}
	}
}

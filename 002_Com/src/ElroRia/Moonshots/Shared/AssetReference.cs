using System;
using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// A serialized link to an asset by its guid. Its name and bundle are looked up in the loaded
	/// asset database, so they read null before the database has loaded or for an unknown guid.
	/// </summary>
	[Serializable]
	public class AssetReference
	{
		[SerializeField]
		private string _guid;

		public string Guid
		{
			get { return _guid; }
		}

		public bool HasReference
		{
			get { return !string.IsNullOrEmpty(_guid); }
		}

		public string AssetName
		{
			get
			{
				var information = AssetProvider.GetAssetInformation(_guid);
				return information == null ? null : information.Name;
			}
		}

		public string AssetBundleName
		{
			get
			{
				var information = AssetProvider.GetAssetInformation(_guid);
				return information == null ? null : information.AssetBundle;
			}
		}

		public override string ToString()
		{
			return string.Format("{0} ({1})", AssetName, _guid);
		}
	}
}

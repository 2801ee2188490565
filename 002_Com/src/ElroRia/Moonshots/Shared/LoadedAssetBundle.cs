using UnityEngine;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// A downloaded asset bundle and how many loads use it; the AssetBundleManager unloads it when
	/// the count falls to zero.
	/// </summary>
	public class LoadedAssetBundle
	{
		public AssetBundle m_AssetBundle;
		public int m_ReferencedCount;

		public LoadedAssetBundle(AssetBundle assetBundle)
		{
			m_AssetBundle = assetBundle;
			m_ReferencedCount = 1;
		}
	}
}

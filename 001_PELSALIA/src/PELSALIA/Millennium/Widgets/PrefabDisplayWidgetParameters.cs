/*
 * Serializable asset list and starting index for PrefabDisplayWidget.
 */
using ElroRia.Moonshots.Shared;

namespace PELSALIA.Millennium.Widgets
{
	[System.Serializable]
	public class PrefabDisplayWidgetParameters : WidgetParameters
	{
		public AssetReference[] AssetsToSpawn;
		public int CurrentAssetIndex;
	}
}

using System.Collections.Generic;

namespace ElroRia.Moonshots.Shared
{
	/// <summary>
	/// The bundles shipped with the application (read from the streaming assets manifest JSON);
	/// these are loaded from the local folder instead of the server.
	/// </summary>
	public class StreamingAssetsManifestCache
	{
		public List<string> Bundles = new List<string>();

		public bool Contains(string assetBundleName)
		{
			return Bundles.Contains(assetBundleName);
		}
	}
}

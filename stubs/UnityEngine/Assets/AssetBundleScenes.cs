// Engine stand-in: UnityEngine.AssetBundle: the scenes a loaded bundle holds (built from its "<Scene>.prefab").
using System.IO;

namespace UnityEngine
{
	public sealed partial class AssetBundle
	{
		/// <summary>The loaded bundle holding the named scene; null if none.</summary>
		internal static AssetBundle WithScene(string scene)
		{
			lock (_loaded)
			{
				foreach (AssetBundle bundle in _loaded.Values)
				{
					if (File.Exists(Path.Combine(bundle._folder, scene + ".prefab")))
						return bundle;
				}
			}
			return null;
		}
	}
}

// Engine stand-in: UnityEngine.AssetBundle: the scenes a loaded bundle holds (built from its "<Scene>.prefab").
using System.IO;

namespace UnityEngine
{
	public sealed partial class AssetBundle
	{
		/// <summary>The folder of the loaded bundle holding the named scene, and the scene's file; null if none.</summary>
		internal static string FolderWithScene(string scene, out string file)
		{
			lock (_loaded)
			{
				foreach (string folder in _loaded.Keys)
				{
					file = Path.Combine(folder, scene + ".prefab");
					if (File.Exists(file))
						return folder;
				}
			}
			file = null;
			return null;
		}
	}
}

// Engine stand-in: UnityEngine.SceneManagement: the scenes of loaded asset bundles. No scene file is
// written: a scene the game loads by name from a bundle is built from that bundle's prefab of the
// scene's name (see PrefabReader; "@name" fields name assets of that bundle), the scene's objects
// that the code needs.
using System.IO;

namespace UnityEngine.SceneManagement
{
	public static partial class SceneManager
	{
		/// <summary>The build index of a loaded bundle's scene of that name, registered now; -1 if none.</summary>
		static int FromLoadedBundles(string name)
		{
			string folder = AssetBundle.FolderWithScene(name, out string file);
			if (folder == null)
				return -1;
			Register(name, () =>
			{
				GameObject scene = PrefabReader.Read(File.ReadAllText(file), name, folder);
				Object.Instantiate(scene).name = scene.name;
			});
			return _scenes.Count - 1;
		}
	}
}

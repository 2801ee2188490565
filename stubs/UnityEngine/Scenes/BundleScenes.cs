// Engine stand-in: UnityEngine.SceneManagement: the scenes of loaded asset bundles. A bundle folder's
// "<Scene>.unity" file is a scene: its root object in the prefab format (see PrefabReader), "@name"
// fields naming assets of that bundle. Loading the scene by name builds that object in the world.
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

// Engine stand-in: UnityEngine.SceneManagement: the scenes of loaded asset bundles. No scene file is
// written: a scene the game loads by name from a bundle is built from that bundle's prefab of the
// scene's name (see PrefabReader; "@name" fields name assets of that bundle), the scene's objects
// that the code needs.
namespace UnityEngine.SceneManagement
{
	public static partial class SceneManager
	{
		/// <summary>The build index of a loaded bundle's scene of that name, registered now; -1 if none.</summary>
		static int FromLoadedBundles(string name)
		{
			AssetBundle bundle = AssetBundle.WithScene(name);
			if (bundle == null)
				return -1;
			Register(name, () => Object.Instantiate(bundle.LoadAsset<GameObject>(name)).name = name);
			return _scenes.Count - 1;
		}
	}
}

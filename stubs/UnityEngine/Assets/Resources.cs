// Engine stand-in: UnityEngine.Resources: assets of the folder <Application.dataPath>/Resources,
// named by their path there without extension (read by AssetLoader).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static string Folder => Path.Combine(Engine.DataPath, "Resources");

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

		public static Object Load(string path, Type systemTypeInstance) => AssetLoader.Load(Folder, path, systemTypeInstance);
	}
}

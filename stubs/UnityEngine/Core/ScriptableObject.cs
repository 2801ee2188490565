// Engine stand-in: UnityEngine.ScriptableObject: a data object outside the scene tree; created by
// CreateInstance or read from a data file (Assets/AssetReader), then Awake and OnEnable.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			Loaded(so);
			return so;
		}

		public static ScriptableObject CreateInstance(string className)
		{
			var type = TypeFinder.Find(className);
			return type == null ? null : CreateInstance(type);
		}

		/// <summary>The messages an object gets once its data is in place.</summary>
		internal static void Loaded(ScriptableObject so)
		{
			Messages.Send(so, "Awake", null);
			Messages.Send(so, "OnEnable", null);
		}
	}
}

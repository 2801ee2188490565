// Engine stand-in: UnityEngine.SceneManagement: scenes are registered by the host
// (Engine.RegisterScene) as code that builds their objects; loading one runs that code.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Scenes here are registered build actions. LoadScene runs one at once, after clearing every
	/// root in Single mode, while Unity does the load in the next frame.
	/// </summary>
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		internal int _index;

		public string name => SceneManager.NameOf(_index);
	}

	public static partial class SceneManager
	{
		static readonly List<(string name, Action build)> _scenes = new List<(string, Action)>();
		static readonly List<(int index, LoadSceneMode mode, AsyncOperation op)> _pending = new List<(int, LoadSceneMode, AsyncOperation)>();

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(int sceneBuildIndex) => Load(sceneBuildIndex, LoadSceneMode.Single);

		public static void LoadScene(string sceneName, LoadSceneMode mode) => Load(Require(sceneName), mode);

		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

		/// <summary>The scene is loaded at the start of the next frame.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			_pending.Add((Require(sceneName), mode, op));
			return op;
		}

		internal static void Register(string name, Action build) => _scenes.Add((name, build));

		internal static string NameOf(int index) => index >= 0 && index < _scenes.Count ? _scenes[index].name : "";

		/// <summary>
		/// An unknown scene throws here, where Unity logs an error.
		/// </summary>
		static int Require(string name)
		{
			int index = _scenes.FindIndex(s => s.name == name);
			if (index < 0)
				index = FromLoadedBundles(name);
			if (index < 0)
				throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return index;
		}

		/// <summary>A single load first destroys every object of the scenes loaded before.</summary>
		static void Load(int index, LoadSceneMode mode)
		{
			if (index < 0 || index >= _scenes.Count)
				throw new ArgumentException("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
			if (mode == LoadSceneMode.Single)
				World.Clear();
			_scenes[index].build?.Invoke();
			sceneLoaded?.Invoke(new Scene { _index = index }, mode);
		}

		internal static void RunPendingLoads()
		{
			var due = _pending.ToArray();
			_pending.Clear();
			foreach (var p in due)
			{
				Load(p.index, p.mode);
				p.op.Complete();
			}
		}

		internal static void Reset()
		{
			_scenes.Clear();
			_pending.Clear();
			sceneLoaded = null;
		}
	}
}

// Engine stand-in: UnityEngine.SceneManagement: scenes are registered by the host
// (Engine.RegisterScene) as code that builds their objects; loading one runs that code.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		internal int _index;

		public string name => SceneManager.NameOf(_index);
		public int buildIndex => _index;
		public bool isLoaded => _index >= 0 && SceneManager.IsLoaded(_index);
		public bool IsValid() => _index >= 0 && _index < SceneManager.sceneCountInBuildSettings;
		public string path => name;
	}

	public static class SceneManager
	{
		static readonly List<(string name, Action build)> _scenes = new List<(string, Action)>();
		static readonly List<int> _loaded = new List<int>();
		static readonly List<(int index, LoadSceneMode mode, AsyncOperation op)> _pending = new List<(int, LoadSceneMode, AsyncOperation)>();
		static int _active = -1;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;

		public static int sceneCount => _loaded.Count;
		public static int sceneCountInBuildSettings => _scenes.Count;

		public static Scene GetActiveScene() => new Scene { _index = _active };

		public static Scene GetSceneAt(int index) => new Scene { _index = _loaded[index] };

		public static Scene GetSceneByName(string name) => new Scene { _index = IndexOf(name) };

		public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

		public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(Require(sceneName), mode);

		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Load(sceneBuildIndex, mode);

		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(Require(sceneName), mode);

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);

		/// <summary>The scene is loaded at the start of the next frame.</summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			_pending.Add((sceneBuildIndex, mode, op));
			return op;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			int index = IndexOf(sceneName);
			_loaded.Remove(index);
			sceneUnloaded?.Invoke(new Scene { _index = index });
			var op = new AsyncOperation();
			op.Complete();
			return op;
		}

		internal static void Register(string name, Action build) => _scenes.Add((name, build));

		internal static string NameOf(int index) => index >= 0 && index < _scenes.Count ? _scenes[index].name : "";

		internal static bool IsLoaded(int index) => _loaded.Contains(index);

		static int IndexOf(string name) => _scenes.FindIndex(s => s.name == name || s.name.EndsWith("/" + name));

		static int Require(string name)
		{
			int index = IndexOf(name);
			if (index < 0)
				throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return index;
		}

		static void Load(int index, LoadSceneMode mode)
		{
			if (index < 0 || index >= _scenes.Count)
				throw new ArgumentException("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
			if (mode == LoadSceneMode.Single)
			{
				World.Clear(true);
				foreach (var old in _loaded.ToArray())
					sceneUnloaded?.Invoke(new Scene { _index = old });
				_loaded.Clear();
				_active = index;
				Time._levelLoadTime = Time.time;
			}
			if (_active < 0)
				_active = index;
			_loaded.Add(index);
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
			_loaded.Clear();
			_pending.Clear();
			_active = -1;
			sceneLoaded = null;
			sceneUnloaded = null;
		}
	}
}

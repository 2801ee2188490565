// Engine stand-in: the host's side of the engine, for the console program (Start/) and tests.
//
//   Engine.SetFolders(dataPath, persistentDataPath, streamingAssetsPath)
//       The app's folders. Resources.Load reads <dataPath>/Resources; bundles are folders.
//   Engine.Version / Identifier / IsMobilePlatform / InternetReachability
//       What Application reports (player settings and device state).
//   Engine.RegisterScene(name, build)
//       A scene, by name; its build index is the order of registration. `build` creates the
//       scene's objects (new GameObject, Instantiate of loaded prefabs...). SceneManager.LoadScene
//       runs it, after clearing the old scene for LoadSceneMode.Single.
//   Engine.RunFrame(deltaTime)
//       One frame: Time advances, then Start, FixedUpdate, Update, due Invokes, coroutines,
//       end-of-frame coroutines and deferred Destroy calls, with scene loads asked for async.
//   Engine.Pause(bool) / Engine.Quit()
//       Send OnApplicationPause(bool) / OnApplicationQuit to every active script.
//   Engine.QuitRequested, Engine.OpenedUrls
//       What the app asked of the device (Application.Quit, Application.OpenURL).
//   Engine.Reset()
//       Destroys every object and clears scenes, clocks and records (between tests).
// The engine is single-threaded: call these from one thread.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public static string DataPath { get; private set; } = Environment.CurrentDirectory;
		public static string PersistentDataPath { get; private set; } = Environment.CurrentDirectory;
		public static string StreamingAssetsPath { get; private set; } = Environment.CurrentDirectory;

		public static string Version { get; set; } = "1.0";
		public static string Identifier { get; set; } = "";
		public static bool IsMobilePlatform { get; set; }
		public static NetworkReachability InternetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static bool IsPlaying { get; private set; } = true;
		public static bool QuitRequested { get; private set; }
		public static readonly List<string> OpenedUrls = new List<string>();

		public static void SetFolders(string dataPath, string persistentDataPath, string streamingAssetsPath)
		{
			DataPath = dataPath;
			PersistentDataPath = persistentDataPath;
			StreamingAssetsPath = streamingAssetsPath;
		}

		public static void RegisterScene(string name, Action build) => SceneManager.Register(name, build);

		public static void RunFrame(float deltaTime)
		{
			Time.Advance(deltaTime);
			SceneManager.RunPendingLoads();
			World.RunFrame();
		}

		public static void Pause(bool paused) => World.Broadcast("OnApplicationPause", paused);

		public static void Quit()
		{
			World.Broadcast("OnApplicationQuit", null);
			IsPlaying = false;
		}

		internal static void RequestQuit() => QuitRequested = true;

		public static void Reset()
		{
			World.Clear();
			Coroutines.Clear();
			Invokes.Clear();
			SceneManager.Reset();
			AssetLoader.Reset();
			AssetBundle.UnloadAll();
			Time.Reset();
			QuitRequested = false;
			IsPlaying = true;
			lock (OpenedUrls)
				OpenedUrls.Clear();
		}
	}
}
